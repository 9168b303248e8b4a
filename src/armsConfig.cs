/*
 * A weapon config row holding, for levels 0 to 9, a strength value and a firepower value with
 * their costs in the matching _expend fields, all as strings. The manager loads every row by id
 * and returns null for an unknown id.
 */
using LFramework;
using System.Collections.Generic;

public class armsConfig //get config item
{
	public int id;

	public string strength0;
	public string strength_expend0;

	public string firepower0;
	public string firepower_expend0;

	public string strength1;
	public string strength_expend1;

	public string firepower1;
	public string firepower_expend1;

	public string strength2;
	public string strength_expend2;

	public string firepower2;
	public string firepower_expend2;

	public string strength3;
	public string strength_expend3;

	public string firepower3;
	public string firepower_expend3;

	public string strength4;
	public string strength_expend4;

	public string firepower4;
	public string firepower_expend4;

	public string strength5;
	public string strength_expend5;

	public string firepower5;
	public string firepower_expend5;

	public string strength6;
	public string strength_expend6;

	public string firepower6;
	public string firepower_expend6;

	/// <summary>
	/// Level 7 declares only the strength pair, with no firepower7 or firepower_expend7.
	/// </summary>
	public string strength7;
	public string strength_expend7;

	public string strength8;
	public string strength_expend8;

	public string firepower8;
	public string firepower_expend8;

	public string strength9;
	public string strength_expend9;

	public string firepower9;
	public string firepower_expend9;

}
public class armsConfigManager //class配置表，用以解析配置表
{
	public Dictionary<int, armsConfig> dict = new Dictionary<int, armsConfig>();
	public void LoadData() 
	{ 
		List<armsConfig> list = ConfigLoadManager.Load<armsConfig>();
		for (int i = 0; i < list.Count; i++)
		{
			// Dictionary.Add throws on a duplicate id, so ids must be unique and LoadData runs
			// once per manager.
			this.dict.Add(list[i].id, list[i]);
		}
	}

	public bool JudgeHasData(int id)
	{
		return dict.ContainsKey(id);
	}

	public armsConfig GetData(int id)
	{
		if (dict.ContainsKey(id))
			return dict[id];
		return null;
	}
}
