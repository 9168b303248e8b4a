/// <summary>
/// 怪物类型 (ids 1-12, as LevelConfig's foeid and bossid name them; bossid 0 is no boss)
/// </summary>
public enum EnemyType
{
    Enemy01 = 1, Enemy02, Enemy03, Enemy04, Enemy05, Enemy06, Enemy07, Enemy08, Enemy09, Enemy10, Enemy11, Enemy12
}

/// <summary>
/// 道具类型, in the order of View_buffTimer's bars
/// </summary>
public enum PropType
{
    HuoLi_QiangHua,     //火力强化
    ShotSpeed_FanBei,   //射速翻倍
    EnemySpeed_XueRuo,  //敌人减速
    ZhaoHuanDuiYou,     //召唤队友
    DianShiChengJin,    //点石成金
    DongLiSuoJian,      //动力缩减
    DiRenJiaSu,         //敌人加速
    EnemyBodyx2,        //敌人变大
    Box                 //宝箱
}

/// <summary>
/// 副武器类型, the index into limitConfig and the armsConfig columns
/// </summary>
public enum WuQiType
{
    WuQI01, WuQI02, WuQI03, WuQI04, WuQI05, WuQI06, WuQI07, WuQI08, WuQI09, WuQI10
}

public enum WU_QI_TYPE
{
    WQT001, WQT002, WQT003, WQT004, WQT005, WQT006, WQT007, WQT008, WQT009, WQT010
}

/// <summary>
/// 装备属性颜色
/// </summary>
public enum W_ATT
{
    ATT_null = 0, ATT_Red = 1, ATT_Bul = 2, ATT_Yel = 3
}

public enum PlayerType
{
    Player1, Player2
}

public enum PlayerUIAnimationType
{
    normal, ui01, ui02, ui03, ui04, end, init
}

/// <summary>
/// 关卡结算
/// </summary>
public enum SettleType
{
    None, Win, Lose
}

public enum GoldPoolView
{
    GameView, MainView
}

public enum ADScene
{
    banner_mainView, rewardVideo_box, rewardVideo_mainView, rewardVideo_lottery, rewardVideo_upgrade
}

public enum BannerType
{
    Bottom
}
