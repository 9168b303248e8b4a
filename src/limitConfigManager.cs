/*
 * Loads limit config rows into a dictionary keyed by id. GetData returns null for an unknown id
 * instead of throwing.
 */
using System.Collections.Generic;

using LFramework;
using UnityEngine;

public class limitConfigManager {
    public Dictionary<int, limitConfig> dict = new Dictionary<int, limitConfig>();

    public void LoadData() {

        List<limitConfig> list = ConfigLoadManager.Load<limitConfig>();

        for (int i = 0; i < list.Count; i++) {
            // Add throws on a duplicate id, including ids re-added by a second LoadData call.
            dict.Add(list[i].id, list[i]);
        }

    }

    public bool JudgeHasData(int id) {
        return dict.ContainsKey(id);
    }
    public limitConfig GetData(int id) {
        if (dict.ContainsKey(id)) {
            return dict[id];
        }
        return null;
    }
}
