/*
 * Save-game state that GameDataManager writes and reads as XML through XmlSerializer, which
 * handles public fields and public read/write properties. Currency and box counts are properties
 * whose setters raise the matching FreeEventListener on GameDataManager.Instance. Listeners
 * therefore hear every change, including assignments made by the constructor and during
 * deserialization.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameData
{
    /// <summary>
    /// Compared with the device identifier on load; a saved file whose key differs is ignored.
    /// </summary>
    public String key;
    public DateTime TIME_GET_GOLD_LAST;
    public int FUWUQI_ID;
    public List<FuWuQiProperty> FUWUQI_POOL;
    public List<int> FUWUQI_NEW_POOL;
    public int PLAYER_SHOTSPEED_LV;//战机射速等级
    public int PLAYER_ATK_LV;//战机攻击力等级

    public int REMOVE_ADS;//是否成功去除广告
    public int SWITCH_SHOT_SHAKE;

    /// <summary>
    /// The private backing fields are not serialized themselves; their values travel through the
    /// public properties.
    /// </summary>
    private int _BOX_COUNT_3STAR;

    public int BOX_COUNT//抽奖次数
    {
        get { return _BOX_COUNT; }
        set
        {
            _BOX_COUNT = value;
            // Both box counters share event_box_count, so a listener cannot tell which counter
            // changed.
            GameDataManager.Instance.event_box_count.SendEvent();
        }
    }

    public int BOX_COUNT_3STAR//开宝箱次数(3星通过关卡获取)
    {
        get { return _BOX_COUNT_3STAR; }
        set
        {
            _BOX_COUNT_3STAR = value;
            GameDataManager.Instance.event_box_count.SendEvent();
        }
    }

    private int _BOX_COUNT;

    private string _GOLD_COUNT;
    public string GOLD_COUNT//金币数量 (数字大于2^32 或者16位数 则要用字符串类型)
    {
        get { return _GOLD_COUNT; }
        set
        {
            _GOLD_COUNT = value;
            GameDataManager.Instance.event_gold_count.SendEvent();
        }
    }

    private string _TICKETS_COUNT;
    public string TICKETS_COUNT//门票
    {
        get { return _TICKETS_COUNT; }
        set
        {
            _TICKETS_COUNT = value;
            GameDataManager.Instance.event_tickets_count.SendEvent();
        }
    }

    private string _DIAMOND_COUNT;
    public string DIAMOND_COUNT//钻石数量
    {
        get { return _DIAMOND_COUNT; }
        set
        {
            _DIAMOND_COUNT = value;
            GameDataManager.Instance.event_diamond_count.SendEvent();
        }
    }

    public DateTime LOTTERY_TIME_FREE_ADS;  //免费抽奖时间每次抽奖1次 免费源自广告
    public DateTime LOTTERY_TIME_FREE;  //免费抽奖时间每次抽奖1次 免费源自游戏

    public int LOTTERY_TIMES_FREE_ADS;  //免费抽奖1次 免费源自广告

    public int CURRENT_LEVEL_COUNT; //当前关卡数
    public int UNLOCK_LEVEL_COUNT; //开启关卡数(解锁关卡数)
    public int[] teach = new int[8];//引导

    public FuWuQiProperty REWARD_DAY7_WUQI;//每日签到，第7天奖励的武器
    public DateTime TIME_DAY_LOGIN;
    public int DAY_LOGIN;
    public bool DAY_GETED;

    /// <summary>
    /// Goes through the property setters, so GameDataManager.Instance must already be set when a
    /// GameData is built; GameDataManager.Awake assigns it first. BOX_COUNT is left at 0 without
    /// raising an event.
    /// </summary>
    public GameData()
    {//初始数据
        TIME_GET_GOLD_LAST = System.DateTime.Now;

        REMOVE_ADS = 0;
        SWITCH_SHOT_SHAKE = 0;

        BOX_COUNT_3STAR = 0;

        GOLD_COUNT = "500";
        TICKETS_COUNT = "100";
        DIAMOND_COUNT = "0";

        CURRENT_LEVEL_COUNT = 1;
        UNLOCK_LEVEL_COUNT = 1;

        PLAYER_SHOTSPEED_LV = 1;
        PLAYER_ATK_LV = 1;
        FUWUQI_ID = 0;

        FUWUQI_NEW_POOL = new List<int>();

        REWARD_DAY7_WUQI = null;
        DAY_LOGIN = 0;
        DAY_GETED = false;
    }


}
