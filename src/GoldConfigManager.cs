/*
 * Loads gold config rows from local data into a dictionary keyed by id and serves lookups by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldConfig
{
    public int id;
    public int glod_value;
    public string value_expend;
    public int glod_gain;
    public string gain_expend;
}

public class GoldConfigManager
{
    public Dictionary<int, GoldConfig> dict = new Dictionary<int, GoldConfig>();
    public void LoadData()
    {
        var list = LFramework.ConfigLoadManager.Load<GoldConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            // Dictionary.Add throws on a repeated id, so duplicate rows stop the load partway.
            dict.Add(list[i].id, list[i]);
        }
    }

    public bool JudgeHasData(int id)
    {
        return dict.ContainsKey(id);
    }

    /// <summary>
    /// Returns null for an unknown id rather than throwing.
    /// </summary>
    public GoldConfig GetData(int id)
    {
        if (!dict.ContainsKey(id))
            return null;
        else return dict[id];
    }
}
