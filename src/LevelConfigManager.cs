/*
 * Loads level config rows into a dictionary keyed by id. The dictionary starts empty, so lookups
 * miss until LoadData fills it.
 */
using System.Collections.Generic;

using LFramework;
using UnityEngine;

public class LevelConfigManager {
    public Dictionary<int, LevelConfig> dict = new Dictionary<int, LevelConfig>();

    public void LoadData() {

        List<LevelConfig> list = ConfigLoadManager.Load<LevelConfig>();

        for (int i = 0; i < list.Count; i++) {
            // Add throws on a duplicate id, including ids re-added by a second LoadData call.
            dict.Add(list[i].id, list[i]);
        }

    }

    public bool JudgeHasData(int id) {
        return dict.ContainsKey(id);
    }



    public LevelConfig GetData(int id) {
        if (dict.ContainsKey(id)) {
            return dict[id];
        }
        return null;
    }
}
