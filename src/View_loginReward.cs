/*
 * Runs a seven-day login reward calendar kept in GameDataManager's game data. Each time the panel
 * opens, OnEnable rolls the day-seven weapon while on day one. It then moves the calendar forward
 * a day if the date has changed and the current day was claimed. Last, it marks the toggles and
 * collected tags and fills the reward amounts from the selected weapon's earnings level. The get
 * button grants the current day's reward through View_getWuQi, marks the day claimed with a
 * timestamp and saves. The next opening compares that timestamp against today's date.
 */
using UnityEngine;
using LFramework;
using System.Collections.Generic;
using BigNumber;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class View_loginReward : MonoBehaviour
{
    public Toggle[] days;

    private Text[] counts;

    public GameObject[] tag_get;

    public WuQiIcon icon_day7;

    public GameObject bt_get;
    public GameObject bt_close;

    void Awake()
    {
        // counts matches days one to one. Entries 0 to 5 are filled below, so days needs at least
        // six toggles, each with a child named Text_count.
        counts = new Text[days.Length];
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i] = days[i].transform.Find("Text_count").GetComponent<Text>();
        }

        UGUIEventListener listener = UGUIEventListener.Get(bt_get);
        listener.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickGetCallback);

        UGUIEventListener listener2 = UGUIEventListener.Get(bt_close);
        listener2.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickCloseCallback);
    }

    void OnEnable()
    {
        // 如果没登录过，就初始化登录相关奖励
        if (GameDataManager.Instance.gameData.DAY_LOGIN == 0)
        {
            GameDataManager.Instance.gameData.DAY_LOGIN = 1;
        }

        // 处于第一天且日期已变更时，重新生成第七天的奖励武器
        if (GameDataManager.Instance.gameData.DAY_LOGIN == 1)
        {
            // This runs before the day advance below, so it also fires on the opening that moves
            // the calendar from day 1 to day 2.
            if (GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date != System.DateTime.Now.Date)
            {
                WuQiType wuQiType = PlayerManager.Instance.RandomGetWuQi();

                List<int> hasProperty = new List<int>();

                // Property count: rnd 0-59 gives 1, 60-94 gives 2 and 95-99 gives 3, which is 60,
                // 35 and 5 percent.
                int rndCount = UnityEngine.Random.Range(0, 100);
                int count = 1;

                if (rndCount < 60)
                {
                    count = 1;
                }
                else if (rndCount < 95)
                {
                    count = 2;
                }
                else
                {
                    count = 3;
                }

                List<int> pool = new List<int>();
                pool.Add(0);
                pool.Add(1);
                pool.Add(2);
                pool.Add(3);

                // Several properties are drawn from 0-3 without replacement, so they never repeat.
                // For example, count 2 might remove 3 and then 0, giving [3, 0]. A single property
                // is always 0.
                if (count > 1)
                {
                    for (int p = 0; p < count; p++)
                    {
                        int index = UnityEngine.Random.Range(0, pool.Count);
                        hasProperty.Add(pool[index]);
                        pool.RemoveAt(index);
                    }
                }
                else
                {
                    hasProperty.Add(0);
                }

                GameDataManager.Instance.gameData.REWARD_DAY7_WUQI = new FuWuQiProperty((int)wuQiType, hasProperty.ToArray());
                // Saved right away. The day advance below calls no Save itself.
                GameDataManager.Instance.Save();
            }
        }

        // 日期已变更，并且当天奖励已领取，就进入下一天
        if (GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date != System.DateTime.Now.Date && GameDataManager.Instance.gameData.DAY_GETED)
        {
            // A day is never skipped while unclaimed, because it only moves on once DAY_GETED is
            // true. Storing Now here stops a second opening on the same date from advancing again.
            GameDataManager.Instance.gameData.DAY_GETED = false;
            GameDataManager.Instance.gameData.TIME_DAY_LOGIN = System.DateTime.Now;
            GameDataManager.Instance.gameData.DAY_LOGIN++;

            // Day 7 wraps around, so 7 + 1 = 8 becomes day 1.
            if (GameDataManager.Instance.gameData.DAY_LOGIN > 7)
            {
                GameDataManager.Instance.gameData.DAY_LOGIN = 1;
            }
        }

        for (int i = 0; i < days.Length; i++)
        {
            // With DAY_LOGIN 3, toggle index 2 is on, tags 0 and 1 show as collected, tag 2
            // follows DAY_GETED and later tags are hidden.
            days[i].isOn = (i == GameDataManager.Instance.gameData.DAY_LOGIN - 1);

            if (i < GameDataManager.Instance.gameData.DAY_LOGIN - 1)
            {
                tag_get[i].SetActive(true);
            }
            else if (i > GameDataManager.Instance.gameData.DAY_LOGIN - 1)
            {
                tag_get[i].SetActive(false);
            }
            else
            {
                tag_get[i].SetActive(GameDataManager.Instance.gameData.DAY_GETED);
            }
        }

        // Gold amounts scale with the earnings level of the weapon at FUWUQI_ID in FUWUQI_POOL.
        GoldConfig config = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);

        // These labels match ClickGetCallback. The base is glod_gain × 1440 (60 × 24). Days 1, 2,
        // 4 and 6 pay half, one, two and three times the base, and days 3 and 5 give one and two
        // boxes. With glod_gain 10, day 1 shows 7200.
        counts[0].text = God.Instance.BigIntToString(new BigInteger((config.glod_gain * 60 * 24) / 2));
        counts[1].text = God.Instance.BigIntToString(new BigInteger(config.glod_gain * 60 * 24));
        counts[2].text = "x1";
        counts[3].text = God.Instance.BigIntToString(new BigInteger((config.glod_gain * 60 * 24) * 2));
        counts[4].text = "x2";
        counts[5].text = God.Instance.BigIntToString(new BigInteger((config.glod_gain * 60 * 24) * 3));
        icon_day7.SetIcon((WuQiType)GameDataManager.Instance.gameData.REWARD_DAY7_WUQI.PROPERTY_TYPE);

        // The get button stays hidden once today's reward is claimed and comes back after the next
        // day's advance.
        bt_get.SetActive(!GameDataManager.Instance.gameData.DAY_GETED);
    }

    void ClickCloseCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);
    }

    void ClickGetCallback(PointerEventData _data)
    {
        // The calendar hides first. The result is shown through View_getWuQi, whose Instance must
        // already be set.
        this.gameObject.SetActive(false);
        AudioManager.Instance.Play("Sound_ui_dianji");
        GoldConfig config = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);

        switch (GameDataManager.Instance.gameData.DAY_LOGIN)
        {
            case 1:
                View_getWuQi.Instance.Set_gold(new BigInteger((config.glod_gain * 60 * 24) / 2));
                // GOLD_COUNT is stored as a decimal string, so it is parsed, added to and written
                // back.
                GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger((config.glod_gain * 60 * 24) / 2)).ToString();
                break;
            case 2:
                View_getWuQi.Instance.Set_gold(new BigInteger(config.glod_gain * 60 * 24));
                GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger(config.glod_gain * 60 * 24)).ToString();
                break;
            case 3:
                View_getWuQi.Instance.Set_box(1);
                GameDataManager.Instance.gameData.BOX_COUNT++;
                break;
            case 4:
                View_getWuQi.Instance.Set_gold(new BigInteger((config.glod_gain * 60 * 24) * 2));
                GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger((config.glod_gain * 60 * 24) * 2)).ToString();
                break;
            case 5:
                View_getWuQi.Instance.Set_box(2);
                GameDataManager.Instance.gameData.BOX_COUNT+=2;
                break;
            case 6:
                View_getWuQi.Instance.Set_gold(new BigInteger((config.glod_gain * 60 * 24) * 3));
                GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger((config.glod_gain * 60 * 24) * 3)).ToString();
                break;
            case 7:
                View_getWuQi.Instance.Set_fuWuQi(GameDataManager.Instance.gameData.REWARD_DAY7_WUQI);
                // The weapon is added to the pool, and its new index, Count - 1 after the Add, is
                // recorded in FUWUQI_NEW_POOL.
                GameDataManager.Instance.gameData.FUWUQI_POOL.Add(GameDataManager.Instance.gameData.REWARD_DAY7_WUQI);
                GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Add(GameDataManager.Instance.gameData.FUWUQI_POOL.Count - 1);
                break;
        }

        // The claim time is stored so that the next opening on a later date advances the day.
        GameDataManager.Instance.gameData.DAY_GETED = true;
        GameDataManager.Instance.gameData.TIME_DAY_LOGIN = System.DateTime.Now;
        GameDataManager.Instance.Save();
    }
}
