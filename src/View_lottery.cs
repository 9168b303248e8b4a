/*
 * Runs a four-slot prize wheel with two ways to spin: a button with a six-hour cooldown, and an ad
 * button that hides after three spins on one date. Lottery picks the prize by chance and turns the
 * wheel with iTween. LotteryComplete then waits out the spin, highlights the slot, grants the
 * prize through View_getWuQi and saves. While _lotterying is true, new spins and closing are
 * refused. TimeCalc runs every second while the panel is active. It shows the cooldown and swaps
 * the button image's material, which ClickLotteryCallback reads as the cooldown flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LFramework;
using BigNumber;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_lottery : MonoBehaviour
{
    /// <summary>
    /// 转盘
    /// </summary>
    public GameObject zhen;

    /// <summary>
    /// 高亮标记
    /// </summary>
    public GameObject selected;

    public Text[] counts;

    public GameObject bt_lottery_free;
    public GameObject bt_lottery;
    public GameObject bt_close;
    public Text time_lottery;
    public Image image_lottery;


    private bool _lotterying;
    /// <summary>
    /// Target z rotation for the wheel: six full turns plus the prize slot's angle.
    /// </summary>
    private int _lotteryAngle;
    /// <summary>
    /// Slot index 0-3, matching counts: 0 is one box, 1 a third of the base gold, 2 half of it, 3
    /// two boxes.
    /// </summary>
    private int _rewardIndex = 0;

    /// <summary>
    /// The image's starting material. While it is on image_lottery the cooldown is running; null
    /// means the button is ready.
    /// </summary>
    private Material _material;

    private void Awake()
    {
        _material = image_lottery.material;
        UGUIEventListener listener = UGUIEventListener.Get(bt_lottery);
        listener.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickLotteryCallback);

        UGUIEventListener listenerFree = UGUIEventListener.Get(bt_lottery_free);
        listenerFree.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickLotteryFreeCallback);

        UGUIEventListener listener2 = UGUIEventListener.Get(bt_close);
        listener2.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickCloseCallback);
    }

    void OnEnable()
    {
        GoldConfig config = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);

        counts[0].text = "x1";
        // The base gold is glod_gain × 1440. Slot 1 pays a third and slot 2 a half, matching
        // LotteryComplete.
        counts[1].text = God.Instance.BigIntToString(new BigInteger((config.glod_gain * 60 * 24) / 3));
        counts[2].text = God.Instance.BigIntToString(new BigInteger((config.glod_gain * 60 * 24) / 2));
        counts[3].text = "x2";

        selected.SetActive(false);
        _lotterying = false;
        RefreshShow();
        // Deactivating the panel stops its coroutines, so each opening starts one fresh TimeCalc.
        StartCoroutine(TimeCalc());
    }

    IEnumerator TimeCalc()
    {
        while (true)
        {
            if ((System.DateTime.Now - GameDataManager.Instance.gameData.LOTTERY_TIME_FREE).TotalHours > 6)
            {
                if (image_lottery.material == _material)
                {
                    time_lottery.text =string.Empty;
                    image_lottery.material = null;
                }
            }
            else
            {
                if (image_lottery.material != _material)
                {
                    image_lottery.material = _material;
                }

                // Remaining time. For example, a last spin at 10:00 with the clock at 13:15:30
                // gives 02:44:30.
                System.TimeSpan span = GameDataManager.Instance.gameData.LOTTERY_TIME_FREE.AddHours(6) - System.DateTime.Now;
                
                time_lottery.text = System.String.Format("{0}:{1}:{2}", span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            }

            yield return new WaitForSeconds(1);
        }
    }

    void RefreshShow()
    {
        // The ad spin count resets when the last ad spin was on another date.
        if(GameDataManager.Instance.gameData.LOTTERY_TIME_FREE_ADS.Date != System.DateTime.Now.Date)
        {
            GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS = 0;
        }

        bt_lottery_free.SetActive(GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS < 3);
    }

    IEnumerator LotteryComplete()
    {
        // Ten ticks 0.15 s apart plus a 2.5 s wait put the highlight at 4 s, while the 5 s tween
        // is still easing to a stop.
        for (int i = 0; i < 10;i++)
        {
            AudioManager.Instance.Play("Sound_ui_01");
            yield return new WaitForSeconds(0.15f);
        }

        yield return new WaitForSeconds(2.5f);
        AudioManager.Instance.Play("Sound_button_04");
        // The highlight's z is 360 minus the wheel's current local z, so a wheel at 270 gives 90.
        selected.transform.SetLocalEulerAnglesZ(360 - zhen.transform.localEulerAngles.z);

        // Six blinks of 0.2 s each come before the prize is granted.
        for (int i = 0; i < 6; i++)
        {
            selected.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            selected.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        // The spin flag clears only after the blinks, so closing and new spins stay blocked for
        // about 5.2 seconds.
        _lotterying = false;
        GoldConfig config = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);

        switch (_rewardIndex)
        {
            case 0:
                View_getWuQi.Instance.Set_box(1);
                GameDataManager.Instance.gameData.BOX_COUNT++;
                break;
            case 1:
                View_getWuQi.Instance.Set_gold(new BigInteger((config.glod_gain * 60 * 24)/3));
                GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger((config.glod_gain * 60 * 24) / 3)).ToString();
                break;
            case 2:
                View_getWuQi.Instance.Set_gold(new BigInteger((config.glod_gain * 60 * 24)/2));
                GameDataManager.Instance.gameData.GOLD_COUNT = (new BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigInteger((config.glod_gain * 60 * 24) / 2)).ToString();
                break;
            case 3:
                View_getWuQi.Instance.Set_box(2);
                GameDataManager.Instance.gameData.BOX_COUNT += 2;
                break;
        }

        GameDataManager.Instance.Save();
    }

    void Lottery()
    {
        if (_lotterying) return;
        selected.SetActive(false);
        // rnd 0-79 gives slot 1, 80-89 slot 2, 90-96 slot 0 and 97-99 slot 3, which is 80, 10, 7
        // and 3 percent.
        int rnd = UnityEngine.Random.Range(0, 100);

        if (rnd < 80)
        {
            //金币1
            _lotteryAngle = 270;
            _rewardIndex = 1;
        }
        else if (rnd < 90)
        {
            //金币2
            _lotteryAngle = 90;
            _rewardIndex = 2;
        }
        else if (rnd < 97)
        {
            //箱子1
            _lotteryAngle = 0;
            _rewardIndex = 0;
        }
        else
        {
            //箱子2
            _lotteryAngle = 180;
            _rewardIndex = 3;
        }

        // Adding 2160 gives six full turns. For example, slot 2 targets 2250 degrees, which
        // localEulerAngles reports as 90.
        _lotteryAngle += 2160;
        _lotterying = true;
        iTween.RotateTo(zhen, iTween.Hash("z", _lotteryAngle, "time", 5, "easetype", iTween.EaseType.easeOutQuint, "islocal", true));
        StartCoroutine(LotteryComplete());
    }

    void ClickLotteryCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (_lotterying) return;
        // Returns while the cooldown material is on the image.
        if (image_lottery.material == _material) return;
        Lottery();

        // Spinning starts the six-hour cooldown, and TimeCalc puts the material back within a
        // second.
        GameDataManager.Instance.gameData.LOTTERY_TIME_FREE = System.DateTime.Now;
        RefreshShow();
    }

    void ClickLotteryFreeCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (_lotterying) return;
        // The spin runs only from the ad callback, not here.
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_lottery, ADfinishCallback);
    }
    void ADfinishCallback()
    {
        // Passes award as true, so each finished ad grants one spin.
        AdCloseCallback("", "",true);
    }
    void AdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            Lottery();
            // Storing the time and count lets RefreshShow hide the button after the third ad spin
            // on one date.
            GameDataManager.Instance.gameData.LOTTERY_TIME_FREE_ADS = System.DateTime.Now;
            GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS ++;
            RefreshShow();
        }
    }

    void ClickCloseCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        // Closing mid-spin is refused, so LotteryComplete is not stopped before it grants the
        // prize.
        if (_lotterying) return;
        gameObject.SetActive(false);
    }
}
