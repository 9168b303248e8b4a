/*
 * Loads rows of one text in three languages into a dictionary by id, and GetData returns null for
 * an id not loaded.
 */
using System.Collections.Generic;

public class StringConfig
{
    public int id;
    public string chinese_text;
    public string traditionalchinese_text;
    public string english_text;
}

public class StringConfigManager
{
    public Dictionary<int, StringConfig> dict = new Dictionary<int, StringConfig>();

    public void LoadData()
    {
        List<StringConfig> list = LFramework.ConfigLoadManager.Load<StringConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            // Dictionary.Add throws on an id already present, including ids left from an earlier
            // LoadData.
            dict.Add(list[i].id, list[i]);
        }
    }

    public StringConfig GetData(int id)
    {
        if (dict.ContainsKey(id))
        {
            return dict[id];
        }
        return null;
    }
}
