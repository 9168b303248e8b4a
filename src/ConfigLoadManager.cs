/*
 * Holds the game's config tables in static fields that LoadLocalConfig fills in a fixed order, and
 * parses a tab-separated Resources table into a list of rows with Load<T>. Load reads the header
 * line for field names and converts each later non-blank line's cells into the fields of a new T
 * by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace LFramework
{
    /// <summary>
    /// 配置表加载: each table is a text file in Resources/Config named after its row class; the
    /// header row names the fields, one tab-separated row a line.
    /// </summary>
    public class ConfigLoadManager
    {
        public static LevelConfigManager levelConfig;
        public static PlayerConfigManager playerConfig;
        public static GoldConfigManager goldConfig;
        public static limitConfigManager limitConfigM;
        public static armsConfigManager armsConfigM;
        public static StringConfigManager stringConfig;

        /// <summary>
        /// The static fields stay null until this runs, so it must come before anything reads them,
        /// such as LevelManager.EnterLevel.
        /// </summary>
        public static void LoadLocalConfig()
        {
            levelConfig = new LevelConfigManager();
            levelConfig.LoadData();
            playerConfig = new PlayerConfigManager();
            playerConfig.LoadData();
            goldConfig = new GoldConfigManager();
            goldConfig.LoadData();
            limitConfigM = new limitConfigManager();
            limitConfigM.LoadData();
            armsConfigM = new armsConfigManager();
            armsConfigM.LoadData();
            stringConfig = new StringConfigManager();
            stringConfig.LoadData();
        }

        public static List<T> Load<T>() where T : new()
        {
            TextAsset table = Resources.Load<TextAsset>("Config/" + typeof(T).Name);
            // Carriage returns are removed so that Windows line endings parse too. The empty line
            // after a trailing newline is skipped by the blank check below.
            string[] lines = table.text.Replace("\r", "").Split('\n');
            string[] header = lines[0].Split('\t');
            List<T> list = new List<T>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split('\t');
                T row = new T();
                for (int j = 0; j < header.Length; j++)
                {
                    // Each header name must be a public field of T. Cells are converted with the
                    // invariant culture, so "1.5" reads as 1.5 into a float field. A row with
                    // fewer cells than the header throws on the missing index.
                    FieldInfo field = typeof(T).GetField(header[j]);
                    field.SetValue(row, Convert.ChangeType(cells[j], field.FieldType, CultureInfo.InvariantCulture));
                }
                list.Add(row);
            }
            return list;
        }
    }
}
