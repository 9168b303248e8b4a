/// <summary>
/// Plain data row filled by ConfigLoadManager, so field names must match the table columns.
/// </summary>
public class limitConfig {
    public int id;//表ID
    public int drop_probability;//掉落几率
    public int arealv_highest;         //等级上线
    public int frequency_highest;    //回血上限
    public int strength_highest;         //攻击力上限
    public int firepower_highest;    //射速上限
}
