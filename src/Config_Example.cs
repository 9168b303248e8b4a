/*
 * A config row type plus a manager that loads every row through ConfigLoadManager into a
 * dictionary by id; GetData returns null for an unknown id.
 */
using LFramework;
using System.Collections.Generic;

public class Config_Example //get config item
{
	public int id;
	public string name;
	public int level;
}
public class Config_ExampleManager //class配置表，用以解析配置表
{
	public Dictionary<int, Config_Example> dict = new Dictionary<int, Config_Example>();
	public void LoadData() 
	{ 
		List<Config_Example> list = ConfigLoadManager.Load<Config_Example>();
		for (int i = 0; i < list.Count; i++)
		{
			// Dictionary.Add throws on a duplicate id, so a second LoadData call throws too.
			this.dict.Add(list[i].id, list[i]);
		}
	}

	public bool JudgeHasData(int id)
	{
		return dict.ContainsKey(id);
	}

	public Config_Example GetData(int id)
	{
		if (dict.ContainsKey(id))
			return dict[id];
		return null;
	}
}
