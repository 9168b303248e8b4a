/// <summary>
/// Plain data row filled by ConfigLoadManager, so field names must match the table columns.
/// </summary>
public class LevelConfig {
    public int id;//表ID
    public string blood_low;//血量参数
    public string blood_high;//血量上限参数
    public string foeid;//敌人ID
    public int bossid; //BossID
    public string blood_total;//血量公式
    public int Number;  //最大怪物数量
    public int Probability;  //补充怪物概率
}
