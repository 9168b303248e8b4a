using System.Collections.Generic;

/// <summary>
/// 玩家数据
/// </summary>
public class PlayerConfig
{
    /// <summary>
    /// id
    /// /// </summary>
    public int id;
    /// <summary>
    /// 攻速
    /// /// </summary>
    public float shotSpeed;
    /// <summary>
    /// 子弹数
    /// /// </summary>
    public int bulletCount;
    /// <summary>
    /// 价格（升级需）
    ///  /// </summary>
    public string shotPrice;
    /// <summary>
    /// 攻击
    /// </summary>
    public string atk;
    /// <summary>
    /// 提升价格
    /// </summary>
    public string atkPrice;

}
/// <summary>
/// LoadData uses Dictionary.Add, so a duplicate id in the data, or calling LoadData twice, throws.
/// </summary>
public class PlayerConfigManager
{
    public Dictionary<int, PlayerConfig> dict = new Dictionary<int, PlayerConfig>();

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData()
    {
        List<PlayerConfig> list = LFramework.ConfigLoadManager.Load<PlayerConfig>();

        for (int i = 0; i < list.Count; i++)
        {
            dict.Add(list[i].id, list[i]);
        }
    }

    /// <summary>
    /// 判断是否有数据
    /// </summary>
    public bool JudgeHasData(int id)
    {
        return dict.ContainsKey(id);
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    public PlayerConfig GetData(int id)
    {
        if (dict.ContainsKey(id))
        {
            return dict[id];
        }
        // A missing id returns null, and RefreshShotSpeed uses the result without checking it.
        return null;
    }
}
