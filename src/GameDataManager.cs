/*
 * Owns the single GameData, loads it from an XML file at startup and writes it back on Save. Awake
 * sets Instance before building GameData because GameData's setters reach back through Instance.
 * It then stamps the device key, loads, and seeds the weapon pool with one random weapon when the
 * pool is empty. GameData's setters fire the four event fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 数据管理 模块化
/// </summary>
public class GameDataManager : MonoBehaviour
{
    private static GameDataManager _instance;
    public static GameDataManager Instance { get { return _instance; } }
    public GameData gameData;


    private string dataFileName = "PlaneData8.dat";

    private XmlSaver xs = new XmlSaver();

    public FreeEventListener event_box_count = new FreeEventListener();
    public FreeEventListener event_gold_count = new FreeEventListener();
    public FreeEventListener event_diamond_count = new FreeEventListener();
    public FreeEventListener event_tickets_count = new FreeEventListener();


    public void Awake()
    {
        _instance = this;
        gameData = new GameData();
        gameData.key = SystemInfo.deviceUniqueIdentifier;
        Load();


        if (gameData.FUWUQI_POOL == null || gameData.FUWUQI_POOL.Count <= 0)
        {
            int[] temp_unlock_weapon_type = new int[] { 0, 1, 2, 4, 5, 7, 8 };
            // Picks one type from the listed values; for example, Range(0, 7) returning 3 gives
            // type 4. The new weapon has a single attribute entry of 0.
            gameData.FUWUQI_POOL = new List<FuWuQiProperty>() { new FuWuQiProperty(temp_unlock_weapon_type[UnityEngine.Random.Range(0, temp_unlock_weapon_type.Length)], new int[]{0 }) };
        }
    }

    public void Save()
    {
        string filePath = GetDataPath() + "/" + dataFileName;
        string Values_XML = xs.SerializeObject(gameData, typeof(GameData));
        xs.CreateXML(filePath, Values_XML);
    }

    public void Load()
    {
        string filePath = GetDataPath() + "/" + dataFileName;
        if (xs.hasFile(filePath))
        {
            string Values_XML = xs.LoadXML(filePath);
            var savedData = xs.DeserializeObject(Values_XML, typeof(GameData)) as GameData;
            // An unreadable file or one with a foreign key leaves the fresh defaults in place;
            // only a missing file triggers an immediate Save.
            if (savedData != null && savedData.key == gameData.key)
            {
                gameData = savedData;
            }
        }
        else
        {
            if (gameData != null)
            {
                Save();
            }
        }
    }

    private static string GetDataPath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return (Application.persistentDataPath);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return Application.persistentDataPath;
        }
        else
        {
            // Platforms other than iOS and Android use Application.dataPath.
            return Application.dataPath;
        }
    }

}
