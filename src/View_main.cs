/*
 * Drives the main menu screen. It shows gold, diamonds, tickets and the level strip from the
 * shared `GameDataManager.Instance.gameData`, and keeps them current through that manager's change
 * events. It also runs the player-upgrade panel and the side-weapon panel. The side-weapon panel
 * covers the `FUWUQI_POOL` list, selection by the `FUWUQI_ID` index, property upgrades, selling
 * and box opening after a reward video. A timed earnings counter refreshes every 10 seconds and
 * pays out through a popup. `Start` wires every listener once and computes the level-strip tween
 * targets, while `OnEnable` re-syncs the screen and restarts the timer each time the view is
 * shown. Almost every method assumes the pool is non-empty and that `FUWUQI_ID` is a valid index
 * into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LFramework;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.EventSystems;

/// <summary>
/// Implements `IEnhancedScrollerDelegate`, so the weapon list's scroller asks this class for its
/// cell count, cell size and cell views.
/// </summary>
public class View_main : MonoBehaviourBase, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Clicking this object first closes whichever sub-panel is open; only when both panels are
    /// closed does it start the level (see `TouCallback`).
    /// </summary>
    public GameObject startObj;
    public GameObject logo, day_gold;
    public GameObject bt_timeLevel;

    public Text text_level_last, text_level_current, text_level_next;
    public Image bossTag;
    public Image boxTag;
    public Text text_gold_count, text_tickets_count, text_dimond_count;
    public GameObject bt_set, bt_loginReward, bt_rank, bt_lottery;
    public GameObject redPoint_lottery, redPoint_wuQi, redPoint_box, redPoint_box_3Star;

    /// <summary>
    /// The weapon panel and the plane panel are opened by separate toggles, and `BtWuQiCallback`
    /// hides the plane panel whenever the weapon toggle changes.
    /// </summary>
    public GameObject viewFuWuQi, viewPlane;
    public Toggle bt_plane, bt_wuQi;
    public GameObject tag_up_plane, tag_up_wuQi;
    public WuQiIcon icon_wuQi;

    public GameObject view_MeiRiShouYi;
    public GameObject bt_shouYi_get, bt_shouYi_get_double;
    public Text text_shoyi_gold;

    public GameObject riChangShouYi;
    public Text riChangShouYi_time, riChangShouYi_gold;
    public Image riChangShouYi_bar01;
    public gold_bar_animation riChangShouYi_bar02;

    public GameObject bt_box, bt_box_level;
    public Text text_box;
    public Text text_box_level;
    public GameObject text_box_level_lock;
    public Text text_shot_lv, text_atk_lv;
    public Text text_shot_count, text_atk_count;
    public Button_upgrade bt_shot_up, bt_atk_up;
    /// <summary>
    /// These arrays are indexed by property slot 0..2, in parallel with the current weapon's
    /// `hasProperty` entries, so each needs at least three elements.
    /// </summary>
    public Text[] text_property_lv, text_property_count;
    public Text text_box_levelAbount;
    public Button_upgrade[] bt_property_up;
    public Text text_wuqi_price;
    public GameObject bt_sell;
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public ToggleGroup group;
    public GameObject arrow;
    public RectTransform view_bg_wuqi;
    /// <summary>
    /// One background bar per property slot; `RefreshWuQiProperty` shows as many as the weapon has
    /// properties.
    /// </summary>
    public GameObject[] bg_tiao_wuqi;
    public GameObject sellObj, box_level_abount;
    /// <summary>
    /// Local-space targets for the iTween move of the level strip, filled in `Start` from the
    /// strip's starting position.
    /// </summary>
    Vector3 _level_pos_up, _level_pos_down;
    /// <summary>
    /// Runs as a coroutine. Refresh and listener wiring happen on the first frame, and the earnings
    /// timer, banner and tutorial run after a 0.1-second wait.
    /// </summary>
    IEnumerator Start()
    {
        // Unlike `OnEnable`, this call has no null check, so `GameDataManager.Instance` must exist
        // by the time `Start` runs.
        RefreshMainView();
        viewPlane.SetActive(false);
        viewFuWuQi.SetActive(false);
        UGUIEventListener.Get(startObj).onPointerClick += TouCallback;
        UGUIEventListener.Get(view_MeiRiShouYi).onPointerClick += ClickCloseShouYiCallback;
        UGUIEventListener.Get(bt_shouYi_get).onPointerClick += ClickGetShouYiCallback;
        UGUIEventListener.Get(bt_shouYi_get_double).onPointerClick += ClicGetDoubleShouYiCallback;
        UGUIEventListener.Get(riChangShouYi).onPointerClick += ClickGetRiChangCallback;
        UGUIEventListener.Get(bt_set).onPointerClick += ClickSetCallback;
        UGUIEventListener.Get(bt_loginReward).onPointerClick += ClickLoginRewardCallback;
        UGUIEventListener.Get(bt_rank).onPointerClick += ClickRankCallback;
        UGUIEventListener.Get(bt_lottery).onPointerClick += ClickLotteryCallback;
        UGUIEventListener.Get(bt_timeLevel).onPointerClick += ClickTimeLevelCallback;
        // Toggle listeners receive the new on/off state. They also fire when code sets `isOn`,
        // which `TouCallback` relies on.
        bt_plane.onValueChanged.AddListener(BtPlaneCallback);
        bt_wuQi.onValueChanged.AddListener(BtWuQiCallback);
        GameDataManager.Instance.event_gold_count.AddListener(EventGoldCallback);
        GameDataManager.Instance.event_diamond_count.AddListener(EventDiamondCallback);
        GameDataManager.Instance.event_tickets_count.AddListener(EventTicketsCallback);
        GameDataManager.Instance.event_box_count.AddListener(EventBoxCallback);
        // `Button_upgrade` invokes these callbacks. Slot buttons 0..2 map directly to
        // `Property_up(0..2)`.
        bt_shot_up.SetCallback(Bt_shot_up_callback);
        bt_atk_up.SetCallback(Bt_atk_up_callback);
        bt_property_up[0].SetCallback(Bt_property01_up_callback);
        bt_property_up[1].SetCallback(Bt_property02_up_callback);
        bt_property_up[2].SetCallback(Bt_property03_up_callback);
        UGUIEventListener.Get(bt_sell).onPointerClick += ClickSellCallback;
        UGUIEventListener.Get(bt_box).onPointerClick += BtBoxCallback;
        UGUIEventListener.Get(bt_box_level).onPointerClick += BtBoxLevelCallback;
        // The strip's parent supplies the base y. For example, a local y of -300 gives an up
        // target of (540, 180, 0) and a down target of (540, -300, 0), always centred at x 540.
        Vector3 pos = text_level_current.transform.parent.localPosition;
        _level_pos_up = new Vector3(540, pos.y + 480, 0);
        _level_pos_down = new Vector3(540, pos.y , 0);
        yield return new WaitForSeconds(0.1f);
        RefreshRiChangShouYi();
        ShowBanner();
        ShowTeach();
    }
	
   
    /// <summary>
    /// Runs every time the view becomes active, including the first activation before `Start`. The
    /// null check lets that early call skip the refresh when the data manager does not exist yet.
    /// </summary>
    void OnEnable()
    {
        if (PlayerManager.Instance && PlayerManager.Instance.player)
        {
            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        }
        // Starts the 10-second earnings loop; each enable starts a new instance.
        StartCoroutine(RiChangAI());
        if (GameDataManager.Instance != null)
        {
            RefreshMainView();
        }
        ShowBanner();
        ShowTeach();

    }
    /// <summary>
    /// Shows the lottery button once more than five levels are unlocked. It then plays at most one
    /// tutorial per unlocked-level count. It stops early if the tutorial button view is missing, if
    /// that count's `PlayerPrefs` key already exists, or if the login-reward view is open.
    /// </summary>
    void ShowTeach()
    {
        if (GameDataManager.Instance != null)
        {
            bt_lottery.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 5);
        }
        if (!View_teach_bt.Instance || PlayerPrefs.HasKey("teachbt" + GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT) || UIMananger.Instance.view_loginReward.activeSelf)
        {
            return;
        }
        // The key is written before the switch, so any level count is marked as done even when no
        // case matches. A later visit at the same count shows nothing.
        PlayerPrefs.SetInt("teachbt" + GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT, 0);
        switch (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT)
        {
            case 3:
                View_teach.Instance.SetTeach(0);
                break;
            case 5:
                // Level 5's tutorial is about the box, so the count is raised to one if the player
                // has none.
                if (GameDataManager.Instance.gameData.BOX_COUNT < 1)
                {
                    GameDataManager.Instance.gameData.BOX_COUNT = 1;
                }
                View_teach.Instance.SetTeach(4);
                break;
            case 6:
                View_teach_bt.Instance.SetTeach(4);
                break;
            case 10:
                View_teach.Instance.SetTeach(5);
                break;
        }
    }
    /// <summary>
    /// Requests the main-view banner only when the ad manager exists; `OnDisable` destroys the same
    /// banner scene.
    /// </summary>
    void ShowBanner()
    {
        if (ironSourceMgr.Instance)
        {
            ironSourceMgr.Instance.LoadBanner(ADScene.banner_mainView);
        }
    }
    
	void OnDisable()
    {
        StopCoroutine(RiChangAI());
        if (ironSourceMgr.Instance)
        {
            ironSourceMgr.Instance.DestroyBanner(ADScene.banner_mainView);
        }
    }
    #region ACCOUNT
    /// <summary>
    /// Gold is stored as a decimal string. This writes it and then rebuilds the whole main view,
    /// upgrade badges included, rather than only the gold label.
    /// </summary>
    void SetAccountGold(string p_goldCount)
    {
        GameDataManager.Instance.gameData.GOLD_COUNT = p_goldCount;
        RefreshMainView();
    }
    #endregion

    #region VIEW_MAIN

    /// <summary>
    /// Rebuilds the main screen from saved data: currency labels, the three-number level strip, the
    /// boss and box markers, the current weapon icon, and the two "can upgrade" badges.
    /// </summary>
    void RefreshMainView()
    {
        text_gold_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT));
        text_dimond_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(GameDataManager.Instance.gameData.DIAMOND_COUNT));
        text_tickets_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(GameDataManager.Instance.gameData.TICKETS_COUNT));
        text_level_current.text = GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT.ToString();
        text_level_last.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1).ToString();
        text_level_next.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT + 1).ToString();
        // Level 1 has no previous level, so that label's container is hidden.
        text_level_last.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT != 1);
        // The next-level label hides once the current level reaches the number of level config
        // entries. For example, with 200 entries it hides at level 200.
        text_level_next.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT < ConfigLoadManager.levelConfig.dict.Count);
        // The boss marker depends only on the current level's `bossid` being non-zero.
        bossTag.gameObject.SetActive(ConfigLoadManager.levelConfig.GetData(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT).bossid != 0);
        // Box milestones fall every 50 levels. Level 100 (100 % 50 == 0) puts the tag on the
        // current label, and level 149 (remainder 49) puts it on the next label, which reads 150.
        // Level 0 is excluded by the > 0 test.
        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 0)
        {
            boxTag.transform.position = text_level_current.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 49)
        {
            boxTag.transform.position = text_level_next.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else
        {
            boxTag.gameObject.SetActive(false);
        }
        
        // Requires a non-empty pool with `FUWUQI_ID` in range, or the index throws.
        icon_wuQi.SetIcon((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
        BigNumber.BigInteger _gold = new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);
        PlayerConfig config1 = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);
        PlayerConfig config2 = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV);
        // Prices come from the config entry at each stat's current level, so the badge means the
        // gold covers at least one next purchase.
        if (_gold >= new BigNumber.BigInteger(config2.atkPrice) || _gold >= new BigNumber.BigInteger(config1.shotPrice))
        {
            tag_up_plane.SetActive(true);
        }
        else
        {
            tag_up_plane.SetActive(false);
        }

        // The weapon badge starts hidden and turns on at the first affordable property. The early
        // return skips checking the rest.
        tag_up_wuQi.SetActive(false);
        FuWuQiProperty wuqi = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        GoldConfig gconfig = null;
        ConfigFuWuQi wuqiconfig = null;
        BigNumber.BigInteger cost = 0;
        
        // Each `hasProperty` value is a property kind. Kind 0 is attack, priced from the weapon
        // config's `price_atk`. Kind 1 is the `STRENGTH` level, priced from `price_shotSpeed`.
        // Kind 2 is the cost level and kind 3 the earnings level, both priced from the gold
        // config.
        for (int i = 0; i < wuqi.hasProperty.Length; i++)
        {
            switch (wuqi.hasProperty[i])
            {
                case 0:
                    wuqiconfig = PlayerManager.Instance.GetConfigWuQi(wuqi.PROPERTY_TYPE, wuqi.PROPERTY_ATK_LV);
                    cost = new BigNumber.BigInteger(wuqiconfig.price_atk);
                    break;
                case 1:
                    wuqiconfig = PlayerManager.Instance.GetConfigWuQi(wuqi.PROPERTY_TYPE, wuqi.PROPERTY_STRENGTH_LV);
                    cost = new BigNumber.BigInteger(wuqiconfig.price_shotSpeed);
                    break;
                case 2:
                    gconfig = ConfigLoadManager.goldConfig.GetData(wuqi.PROPERTY_COST_LV);
                    cost = new BigNumber.BigInteger(gconfig.value_expend);
                    break;
                case 3:
                    gconfig = ConfigLoadManager.goldConfig.GetData(wuqi.PROPERTY_EARNINGS_LV);
                    cost = new BigNumber.BigInteger(gconfig.gain_expend);
                    break;

            }
            if (_gold >= cost)
            {
                tag_up_wuQi.SetActive(true);
                return;
            }
        }
    }
	
    /// <summary>
    /// The lottery red dot shows while fewer than 3 free-ad uses are recorded, or when more than 6
    /// hours have passed since `LOTTERY_TIME_FREE` on the local clock. For example, 3 uses at 7
    /// hours shows it, and 3 uses at 2 hours hides it.
    /// </summary>
    void EventLotteryCallback()
    {
        if (GameDataManager.Instance.gameData.LOTTERY_TIMES_FREE_ADS < 3 ||  ( DateTime.Now-GameDataManager.Instance.gameData.LOTTERY_TIME_FREE).TotalHours>6)
        {
            redPoint_lottery.SetActive(true);
        }
        else
        {
            redPoint_lottery.SetActive(false);
        }
    }
    /// <summary>
    /// Reacts to box count changes. It writes both counts, shows the 3-star lock when that count is
    /// zero or below, and refreshes the lottery dot and the three box-related red dots.
    /// </summary>
    void EventBoxCallback()
    {
        text_box.text = GameDataManager.Instance.gameData.BOX_COUNT.ToString();
        text_box_level.text = GameDataManager.Instance.gameData.BOX_COUNT_3STAR.ToString();
		
        text_box_level_lock.SetActive(GameDataManager.Instance.gameData.BOX_COUNT_3STAR <= 0);
        text_box_level.gameObject.SetActive(GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0);
		EventLotteryCallback();
		

        // The weapon tab dot shows while either kind of box is available.
        if (GameDataManager.Instance.gameData.BOX_COUNT > 0 || GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0)
        {
            redPoint_wuQi.SetActive(true);
        }
        else
        {
            redPoint_wuQi.SetActive(false);
        }
        redPoint_box.SetActive(GameDataManager.Instance.gameData.BOX_COUNT > 0);
        redPoint_box_3Star.SetActive(GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0);
    }
    /// <summary>
    /// Only the gold label and lottery dot update here. The upgrade badges change only on a full
    /// `RefreshMainView`.
    /// </summary>
    void EventGoldCallback()
    {
        text_gold_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT));
	  EventLotteryCallback();
    }
    void EventDiamondCallback()
    {
        text_dimond_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(GameDataManager.Instance.gameData.DIAMOND_COUNT));
    }
    void EventTicketsCallback()
    {
        text_tickets_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(GameDataManager.Instance.gameData.TICKETS_COUNT));
    }
    /// <summary>
    /// Acts in priority order. An open weapon panel is closed first, then an open plane panel. Only
    /// when neither is open does it swap to the game view and enter the highest unlocked level.
    /// </summary>
    void TouCallback(PointerEventData p_eventData)
    {
        if (viewFuWuQi.activeSelf)
        {
            ShowWuQiView(false);
            // Setting `isOn` fires `BtWuQiCallback(false)`, which calls `ShowWuQiView(false)`
            // again. That second call does nothing because the panel is already inactive.
            bt_wuQi.isOn = false;
        }
        else if (viewPlane.activeSelf)
        {
            ShowPlane(false);
            // This likewise fires `BtPlaneCallback(false)`, which repeats the animation reset and
            // `ShowPlane(false)`.
            bt_plane.isOn = false;
            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        }
        else
        {
            UIMananger.Instance.view_main.SetActive(false);
            UIMananger.Instance.view_game.SetActive(true);
            LevelManager.Instance.EnterLevel(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT);
        }

    }
    /// <summary>
    /// Values are refreshed before the panel opens, and the player model switches to its `ui01`
    /// pose while the panel is open.
    /// </summary>
    void BtPlaneCallback(bool p_on)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (p_on)
        {
            RefreshPlaneView();
            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui01);
        }
        else
        {
            PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        }
        ShowPlane(p_on);
    }
    /// <summary>
    /// The earnings button is hidden while the plane panel covers the screen and shown again when
    /// it closes.
    /// </summary>
    void ShowPlane(bool p_on)
    {
        viewPlane.SetActive(p_on);
        riChangShouYi.SetActive(!p_on);
    }
    /// <summary>
    /// The plane panel is hidden through `ShowPlane` directly, without changing the `bt_plane`
    /// toggle state.
    /// </summary>
    void BtWuQiCallback(bool p_on)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        ShowWuQiView(p_on);
        if(viewPlane.activeSelf)
        {
            ShowPlane(false);
        }
    }
    /// <summary>
    /// Both branches check the current state first, so repeated calls with the same value do
    /// nothing. The logo swap and the one-second level-strip tween therefore run only on a real
    /// open or close.
    /// </summary>
    void ShowWuQiView(bool p_active)
    {
        if (p_active)
        {
            if (!viewFuWuQi.activeSelf)
            {
                day_gold.SetActive(false);
                logo.SetActive(false);
                // The panel is activated before `RefreshWuQiView` reloads the scroller and lays
                // out the property slots inside it.
                viewFuWuQi.SetActive(p_active);
                RefreshWuQiView();
                iTween.MoveTo(text_level_current.transform.parent.gameObject, iTween.Hash("position", _level_pos_up, "time", 1, "islocal", true));
            }
        }
        else
        {
            if (viewFuWuQi.activeSelf)
            {
                logo.SetActive(true);
                day_gold.SetActive(true);
                viewFuWuQi.SetActive(p_active);
                iTween.MoveTo(text_level_current.transform.parent.gameObject, iTween.Hash("position", _level_pos_down, "time", 1, "islocal", true));
                // Closing the weapon panel also restores the normal player pose that
                // `RefreshWuQiProperty` changed.
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
            }
        }
    }
    void ClickSetCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_set.gameObject.SetActive(true);
    }
    void ClickLoginRewardCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_loginReward.gameObject.SetActive(true);
    }
    void ClickRankCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
    }
    void ClickLotteryCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_lottery.gameObject.SetActive(true);
    }
    void ClickTimeLevelCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        UIMananger.Instance.view_timeLevel.SetActive(true);
    }
    /// <summary>
    /// Opens the earnings popup with the current claimable amount. The claim and triple-claim
    /// buttons appear only when that amount is above zero.
    /// </summary>
    void ClickGetRiChangCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        text_shoyi_gold.text = God.Instance.GetString(18) + " " + God.Instance.BigIntToString(CalcShouYiCount());
        view_MeiRiShouYi.SetActive(true);
        if (CalcShouYiCount() > 0)
        {
            bt_shouYi_get.SetActive(true);
            bt_shouYi_get_double.SetActive(true);
        }
        else
        {
            bt_shouYi_get.SetActive(false);
            bt_shouYi_get_double.SetActive(false);
        }
    }
    /// <summary>
    /// Updates the earnings button. Elapsed time since the last claim is capped at 24 hours and
    /// drives the countdown text, the fill bar and the amount. For example, 6 hours elapsed shows
    /// "18:00" and a fill of 360/1440 = 0.25.
    /// </summary>
    void RefreshRiChangShouYi()
    {
        if (GameDataManager.Instance == null)
            return;

        TimeSpan time = DateTime.Now - GameDataManager.Instance.gameData.TIME_GET_GOLD_LAST;
        if (time.TotalHours >= 24)
        {
            // Past one day the elapsed time is pinned at 24 hours. The countdown then stays at
            // zero, the bar stays full and the amount stops growing.
            time = new TimeSpan(24, 0, 0);
        }
        TimeSpan t2 = new TimeSpan(24, 0, 0) - time;
        riChangShouYi_time.text = string.Format("{0}:{1}", t2.Hours.ToString("00"), t2.Minutes.ToString("00"));
        riChangShouYi_bar01.fillAmount = (float)time.TotalMinutes / 1440;
        GoldConfig config = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        // Pay accrues in whole 10-second steps at `glod_gain / 6` per step, which is about
        // `glod_gain` per minute. The 24-hour cap is 8640 steps, about 1440 × `glod_gain`.
        BigNumber.BigInteger count = config.glod_gain / 6 * (int)(time.TotalSeconds / 10f);
        riChangShouYi_gold.text = God.Instance.BigIntToString(count);
        // The bar animation restarts on every refresh, once per 10-second tick.
        riChangShouYi_bar02.Reset();
    }
	
    /// <summary>
    /// Loops forever while the object is active, refreshing once per 10 seconds to match the
    /// 10-second earning step.
    /// </summary>
    IEnumerator RiChangAI()
    {
        while (true)
        {
            RefreshRiChangShouYi();
            yield return new WaitForSeconds(10);
        }
    }
    /// <summary>
    /// Uses the same capped formula as `RefreshRiChangShouYi`, but computes it at call time, so a
    /// claim pays for time up to the moment of the click.
    /// </summary>
    BigNumber.BigInteger CalcShouYiCount()
    {
        TimeSpan time = DateTime.Now - GameDataManager.Instance.gameData.TIME_GET_GOLD_LAST;
        if (time.TotalHours >= 24)
        {
            time = new TimeSpan(24, 0, 0);
        }
        GoldConfig config = ConfigLoadManager.goldConfig.GetData(GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_EARNINGS_LV);
        return config.glod_gain / 6 * (int)(time.TotalSeconds / 10f);
    }
    /// <summary>
    /// `p_bei` is the payout multiplier: 1 for the plain claim and 3 after a reward video. The
    /// amount is passed to `GoldAnimation.CreatedGold_MainView`; this method does not write
    /// `GOLD_COUNT` itself.
    /// </summary>
    void GetShouYiGold(int p_bei)
    {
        BigNumber.BigInteger count = CalcShouYiCount() * p_bei;
        GoldAnimation.Instance.CreatedGold_MainView(count);
        RefreshMainView();
        // The claim clock is reset only after the amount has been computed above, so the next
        // payout starts from zero. Saving here persists the reset.
        GameDataManager.Instance.gameData.TIME_GET_GOLD_LAST = DateTime.Now;
        GameDataManager.Instance.Save();
        view_MeiRiShouYi.SetActive(false);
        RefreshRiChangShouYi();
    }
    void ClickCloseShouYiCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        view_MeiRiShouYi.SetActive(false);
    }
    void ClickGetShouYiCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        GetShouYiGold(1);
    }
    void ClicGetDoubleShouYiCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        // The multiplied payout happens only through the finish callback, not on this click.
        ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_mainView, ADfinishCallback);
    }
    void ADfinishCallback()
    {
        AdCloseCallback(string.Empty, string.Empty, true);
    }
    /// <summary>
    /// The reward is granted only when `award` is true. The finish path always passes true, with
    /// empty scene and name strings.
    /// </summary>
    void AdCloseCallback(string scene, string name, bool award)
    {
        if (award)
        {
            GetShouYiGold(3);
        }

    }

    #region BT_PLANE

    /// <summary>
    /// Fills the plane panel from the player config entries at the current attack and shot-speed
    /// levels. Shot speed is displayed ×10, so a config value of 0.5 shows as 5.
    /// </summary>
    void RefreshPlaneView()
    {


        PlayerConfig config1 = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);
        PlayerConfig config2 = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV);

        text_atk_lv.text = string.Format(God.Instance.GetString(5) + "（Lv.{0}）", GameDataManager.Instance.gameData.PLAYER_ATK_LV.ToString());
        text_atk_count.text = God.Instance.BigIntToString(new BigNumber.BigInteger(config2.atk));
        text_shot_lv.text = string.Format(God.Instance.GetString(4) + "（Lv.{0}）", GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV.ToString());
        text_shot_count.text = (config1.shotSpeed * 10).ToString();

        int value = 1;
        // A value of 2 tells a button that its own level has reached the last entry in the config
        // table.
        if (GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV >= ConfigLoadManager.playerConfig.dict.Count)
        {
            value = 2;
        }
        // Attack uses the same rule as shot speed, inline: state 2 once its level reaches the
        // config table size, otherwise state 1 with the next price.
        bt_atk_up.Set(GameDataManager.Instance.gameData.PLAYER_ATK_LV >= ConfigLoadManager.playerConfig.dict.Count ? 2 : 1, new BigNumber.BigInteger(config2.atkPrice));
        bt_shot_up.Set(value, new BigNumber.BigInteger(config1.shotPrice));

    }
	
    /// <summary>
    /// Buys one shot-speed level at the price from the current level's config entry. If gold is
    /// short, only the click sound plays and nothing changes.
    /// </summary>
    void Bt_shot_up_callback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        PlayerConfig config1 = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);
        BigNumber.BigInteger _gold = new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);
        BigNumber.BigInteger cost = new BigNumber.BigInteger(config1.shotPrice);
        if (_gold >= cost)
        {
            EffectManager.Instance.Play("MagicSoftmuzzleFire", text_shot_count.transform.position);
            AudioManager.Instance.Play("Prop");
            // BigInteger arithmetic keeps large gold values exact. The result is stored back as a
            // string through `SetAccountGold`, which also refreshes the main view.
            _gold -= cost;
            SetAccountGold(_gold.ToString());
            // The level rises only after the gold is deducted, so the next refresh shows the
            // following level's price.
            GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV++;
            RefreshPlaneView();
            GameDataManager.Instance.Save();
        }
    }
    void Bt_atk_up_callback()
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        PlayerConfig config2 = ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_ATK_LV);
        BigNumber.BigInteger _gold = new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);
        BigNumber.BigInteger cost = new BigNumber.BigInteger(config2.atkPrice);
        if (_gold >= cost)
        {
            EffectManager.Instance.Play("MagicSoftmuzzleFire", text_atk_count.transform.position);
            AudioManager.Instance.Play("Prop");
            _gold -= cost;
            SetAccountGold(_gold.ToString());
            GameDataManager.Instance.gameData.PLAYER_ATK_LV++;
            RefreshPlaneView();
            GameDataManager.Instance.Save();
        }
    }
    #endregion

    #region BT_WUQI
    /// <summary>
    /// The delegate is assigned before `ReloadData`, since the reload queries it for cell count and
    /// views. The list then jumps to the selected weapon.
    /// </summary>
    void RefreshWuQiView()
    {
        scroller.Delegate = this;
        scroller.ReloadData();
        JumpIndex();
        RefreshWuQiProperty();
        // The sell button shows only when more than one weapon is owned. Because selling is only
        // reachable through it, the pool cannot be sold down to empty.
        bt_sell.gameObject.SetActive(GameDataManager.Instance.gameData.FUWUQI_POOL.Count > 1);
        arrow.SetActive(GameDataManager.Instance.gameData.FUWUQI_POOL.Count > 5);
    }

    /// <summary>
    /// Lays out the property area for the selected weapon. It shows one slot per `hasProperty`
    /// entry, up to 3, and resizes the background, moves the box button and sets the player pose
    /// for 1, 2 or 3 properties. Then it fills each slot's level, value and upgrade button.
    /// </summary>
    void RefreshWuQiProperty()
    {

        PlayerManager.Instance.SetShot_wuQi(true);
        bt_box.SetActive(GameDataManager.Instance.gameData.BOX_COUNT > 0);
        sellObj.SetActive(true);
        box_level_abount.SetActive(false);
        FuWuQiProperty property = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        text_wuqi_price.text = God.Instance.BigIntToString(new BigNumber.BigInteger(property.PROPERTY_SELL_PRICE));
        for (int i = 0; i < 3; i++)
        {
            text_property_lv[i].gameObject.SetActive(i < property.hasProperty.Length);
            bt_property_up[i].gameObject.SetActive(i < property.hasProperty.Length);
        }
        // This is the next 50-level milestone: integer division drops the remainder. Level 73
        // gives 73 / 50 * 50 + 50 = 100, and level 100 gives 150.
        text_box_levelAbount.text = string.Format(God.Instance.GetString(62), GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT / 50 * 50 + 50);
        for (int i = 0; i < bg_tiao_wuqi.Length; i++)
        {
            bg_tiao_wuqi[i].SetActive(i < property.hasProperty.Length);
        }
        // The layout is chosen by property count minus one. One property gives height 280, two
        // give 415 and three give 580. Any other count matches no case and leaves the previous
        // layout in place.
        switch (property.hasProperty.Length - 1)
        {
            case 0:
                view_bg_wuqi.sizeDelta = new Vector2(1007, 280);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui04);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 54);
                break;
            case 1:
                view_bg_wuqi.sizeDelta = new Vector2(1007, 415);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 186);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui03);
                break;
            case 2:
                view_bg_wuqi.sizeDelta = new Vector2(1007, 580);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 349);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui02);
                break;
        }


        GoldConfig gconfig = null;
        ConfigFuWuQi wuqiconfig = null;
        // A button gets state 2 once its property is at its cap. Attack and strength caps come
        // from `limitConfigM` for the weapon type, while cost and earnings are capped at the gold
        // config's entry count.
        for (int i = 0; i < property.hasProperty.Length; i++)
        {
            // Reset for each slot, so one capped property does not mark the next slot as capped.
            int value = 1;
            switch (property.hasProperty[i])
            {
                case 0:
                    wuqiconfig = PlayerManager.Instance.GetConfigWuQi(property.PROPERTY_TYPE, property.PROPERTY_ATK_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(5) + "(Lv.{0})", property.PROPERTY_ATK_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigNumber.BigInteger(wuqiconfig.atk));
                    if (property.PROPERTY_ATK_LV >= ConfigLoadManager.limitConfigM.GetData(property.PROPERTY_TYPE).firepower_highest)
                    {
                        value = 2;
                    }
                    bt_property_up[i].Set(value, new BigNumber.BigInteger(wuqiconfig.price_atk));
                    break;
                case 1:
                    wuqiconfig = PlayerManager.Instance.GetConfigWuQi(property.PROPERTY_TYPE, property.PROPERTY_STRENGTH_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(7) + "(Lv.{0})", property.PROPERTY_STRENGTH_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigNumber.BigInteger(wuqiconfig.shotSpeed));
                    if (property.PROPERTY_STRENGTH_LV >= ConfigLoadManager.limitConfigM.GetData(property.PROPERTY_TYPE).strength_highest)
                    {
                        value = 2;
                    }
                    bt_property_up[i].Set(value, new BigNumber.BigInteger(wuqiconfig.price_shotSpeed));
                    break;
                case 2:
                    gconfig = ConfigLoadManager.goldConfig.GetData(property.PROPERTY_COST_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(11) + "(Lv.{0})", property.PROPERTY_COST_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigNumber.BigInteger(gconfig.glod_value));
                    if (property.PROPERTY_COST_LV >= ConfigLoadManager.goldConfig.dict.Count)
                    {
                        value = 2;
                    }
                    bt_property_up[i].Set(value, new BigNumber.BigInteger(gconfig.value_expend));
                    break;
                case 3:
                    gconfig = ConfigLoadManager.goldConfig.GetData(property.PROPERTY_EARNINGS_LV);
                    text_property_lv[i].text = string.Format(God.Instance.GetString(13) + "(Lv.{0})", property.PROPERTY_EARNINGS_LV);
                    text_property_count[i].text = God.Instance.BigIntToString(new BigNumber.BigInteger(gconfig.glod_gain));
                    if (property.PROPERTY_EARNINGS_LV >= ConfigLoadManager.goldConfig.dict.Count)
                    {
                        value = 2;
                    }
                    bt_property_up[i].Set(value, new BigNumber.BigInteger(gconfig.gain_expend));
                    break;

            }
        }
    }

    /// <summary>
    /// `p_index` is the UI slot; `hasProperty[p_index]` picks which of the four property kinds to
    /// buy. After any click, bought or not, the panel is refreshed and data saved.
    /// </summary>
    void Property_up(int p_index)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        FuWuQiProperty property = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        GoldConfig config = null;
        ConfigFuWuQi wuqiconfig = null;
        BigNumber.BigInteger _gold = new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT);
        BigNumber.BigInteger cost = 0;
        switch (property.hasProperty[p_index])
        {
            case 0:
                wuqiconfig = PlayerManager.Instance.GetConfigWuQi(property.PROPERTY_TYPE, property.PROPERTY_ATK_LV);
                cost = new BigNumber.BigInteger(wuqiconfig.price_atk);
                if (_gold >= cost)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    _gold -= cost;
                    // Each purchase adds half its cost to the weapon's sell price, using integer
                    // division. For example, a cost of 1001 adds 500.
                    property.PROPERTY_SELL_PRICE = (new BigNumber.BigInteger(property.PROPERTY_SELL_PRICE) + cost / 2).ToString();
                    SetAccountGold(_gold.ToString());
                    property.PROPERTY_ATK_LV++;
                }
                break;
            case 1:
                wuqiconfig = PlayerManager.Instance.GetConfigWuQi(property.PROPERTY_TYPE, property.PROPERTY_STRENGTH_LV);
                cost = new BigNumber.BigInteger(wuqiconfig.price_shotSpeed);
                if (_gold >= cost)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    _gold -= cost;
                    property.PROPERTY_SELL_PRICE = (new BigNumber.BigInteger(property.PROPERTY_SELL_PRICE) + cost / 2).ToString();
                    SetAccountGold(_gold.ToString());
                    property.PROPERTY_STRENGTH_LV++;
                }
                break;
            case 2:
                config = ConfigLoadManager.goldConfig.GetData(property.PROPERTY_COST_LV);
                cost = new BigNumber.BigInteger(config.value_expend);
                if (_gold >= cost)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    _gold -= cost;
                    property.PROPERTY_SELL_PRICE = (new BigNumber.BigInteger(property.PROPERTY_SELL_PRICE) + cost / 2).ToString();
                    SetAccountGold(_gold.ToString());
                    property.PROPERTY_COST_LV++;
                }
                break;
            case 3:
                config = ConfigLoadManager.goldConfig.GetData(property.PROPERTY_EARNINGS_LV);
                cost = new BigNumber.BigInteger(config.gain_expend);
                if (_gold >= cost)
                {
                    EffectManager.Instance.Play("MagicSoftmuzzleFire", text_property_count[p_index].transform.position);
                    AudioManager.Instance.Play("Prop");
                    _gold -= cost;
                    property.PROPERTY_SELL_PRICE = (new BigNumber.BigInteger(property.PROPERTY_SELL_PRICE) + cost / 2).ToString();
                    SetAccountGold(_gold.ToString());
                    property.PROPERTY_EARNINGS_LV++;
                }
                break;
        }
        RefreshWuQiProperty();
        GameDataManager.Instance.Save();
    }
    void Bt_property01_up_callback()
    {
        Property_up(0);
    }
    void Bt_property02_up_callback()
    {
        Property_up(1);
    }
    void Bt_property03_up_callback()
    {
        Property_up(2);
    }
    /// <summary>
    /// Pays the selected weapon's sell price into gold and removes it from the pool. Selection
    /// moves to the previous index, clamped at 0. For example, selling index 2 of 4 selects index
    /// 1, and selling index 0 selects the weapon that moved into index 0.
    /// </summary>
    void ClickSellCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_maichu");
        FuWuQiProperty property = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
        SetAccountGold((new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + new BigNumber.BigInteger(property.PROPERTY_SELL_PRICE)).ToString());
        GameDataManager.Instance.gameData.FUWUQI_POOL.RemoveAt(GameDataManager.Instance.gameData.FUWUQI_ID);
        GameDataManager.Instance.gameData.FUWUQI_ID--;
        if (GameDataManager.Instance.gameData.FUWUQI_ID < 0)
        {
            GameDataManager.Instance.gameData.FUWUQI_ID = 0;
        }
        // Data is saved before the views refresh, and `PlayerManager.RefreshWuQi` then applies the
        // new selection.
        GameDataManager.Instance.Save();
        RefreshWuQiView();
        PlayerManager.Instance.RefreshWuQi();
        icon_wuQi.SetIcon((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
        RefreshWuQiProperty();
    }
    void BoxAdfinish()
    {
        BoxAdCloseCallback(string.Empty, string.Empty, true);
    }
    /// <summary>
    /// Opens one normal box after its video. It consumes a box and rolls a random weapon type, then
    /// rolls 0..99 for the property count. Below 60 gives 1 property (60%), 60..94 gives 2 (35%),
    /// and 95..99 gives 3 (5%).
    /// </summary>
    void BoxAdCloseCallback(string scene, string name, bool award)
    {
        if (!award) return;
        GameDataManager.Instance.gameData.BOX_COUNT--;

        WuQiType type = PlayerManager.Instance.RandomGetWuQi();
        List<int> list = new List<int>();
        int ran0 = UnityEngine.Random.Range(0, 100);
        int value = 1;
        if (ran0 < 60)
        {
            value = 1;
        }
        else if (ran0 >= 60 && ran0 < 95)
        {
            value = 2;
        }
        else
        {
            value = 3;
        }
        List<int> rans = new List<int> { 0, 1, 2, 3 };
        if (value > 1)
        {
            // Multiple properties are drawn without replacement from kinds 0..3, so they never
            // repeat. For example, drawing position 3 then 0 gives [3, 0] and leaves {1, 2}.
            for (int i = 0; i < value; i++)
            {
                int ran = UnityEngine.Random.Range(0, rans.Count);
                list.Add(rans[ran]);
                rans.RemoveAt(ran);
            }
        }
        else
        {
            // A single-property weapon always gets kind 0, attack.
            list.Add(0);
        }
        FuWuQiProperty newwuqi = new FuWuQiProperty((int)type, list.ToArray());
        GameDataManager.Instance.gameData.FUWUQI_POOL.Add(newwuqi);
        // The new weapon's pool index is recorded in `FUWUQI_NEW_POOL`. It is added at the end, so
        // its index is `Count - 1`.
        GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Add(GameDataManager.Instance.gameData.FUWUQI_POOL.Count - 1);
        View_getWuQi.Instance.Set(newwuqi);
        GameDataManager.Instance.Save();
        RefreshWuQiView();
    }
    void BoxLevelAdfinish()
    {
        BoxLevelAdCloseCallback(string.Empty, string.Empty, true);
    }
    /// <summary>
    /// Opens a 3-star box. It consumes one 3-star box, and with `value` fixed at 3 the weapon
    /// always gets three distinct property kinds out of the four.
    /// </summary>
    void BoxLevelAdCloseCallback(string scene, string name, bool award)
    {
        if (!award) return;
        GameDataManager.Instance.gameData.BOX_COUNT_3STAR--;

        WuQiType type = PlayerManager.Instance.RandomGetWuQi();
        List<int> list = new List<int>();
        int ran0 = UnityEngine.Random.Range(0, 100);
        int value = 3;
        List<int> rans = new List<int> { 0, 1, 2, 3 };
        if (value > 1)
        {
            for (int i = 0; i < value; i++)
            {
                int ran = UnityEngine.Random.Range(0, rans.Count);
                list.Add(rans[ran]);
                rans.RemoveAt(ran);
            }
        }
        else
        {
            list.Add(0);
        }
        FuWuQiProperty newwuqi = new FuWuQiProperty((int)type, list.ToArray());
        GameDataManager.Instance.gameData.FUWUQI_POOL.Add(newwuqi);
        GameDataManager.Instance.gameData.FUWUQI_NEW_POOL.Add(GameDataManager.Instance.gameData.FUWUQI_POOL.Count - 1);
        View_getWuQi.Instance.Set(newwuqi);
        GameDataManager.Instance.Save();
        RefreshWuQiView();
    }
    /// <summary>
    /// Shows the reward video only when a normal box is owned, or always when running in the
    /// editor. The box is spent in the finish callback, not here.
    /// </summary>
    void BtBoxCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (GameDataManager.Instance.gameData.BOX_COUNT > 0 ||Application.isEditor)
        {
            ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_box, BoxAdfinish);
        }
    }
    /// <summary>
    /// With a 3-star box owned, the reward video is offered. Otherwise the panel switches to a
    /// preview: the full three-slot layout with placeholder text, no upgrade buttons, the sell area
    /// hidden and the milestone note shown. The next `RefreshWuQiProperty` restores the normal
    /// layout.
    /// </summary>
    void BtBoxLevelCallback(PointerEventData p_eventData)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        if (GameDataManager.Instance.gameData.BOX_COUNT_3STAR > 0)
        {
            ironSourceMgr.Instance.ShowRewardVideo(ADScene.rewardVideo_box, BoxLevelAdfinish);
        }
        else
        {
			
            {
			
                sellObj.SetActive(false);
				  text_property_lv[0].gameObject.SetActive(true);
				  text_property_lv[1].gameObject.SetActive(true);
				  text_property_lv[2].gameObject.SetActive(true);
				  bt_property_up[0].gameObject.SetActive(true);
				  bt_property_up[1].gameObject.SetActive(true);
				  bt_property_up[2].gameObject.SetActive(true);
                box_level_abount.SetActive(true);
                for (int i = 0; i < bg_tiao_wuqi.Length; i++)
                {
                    // The preview always shows three background bars, matching the three-property
                    // layout set just below.
                    bg_tiao_wuqi[i].SetActive(i < 3);
                }
                view_bg_wuqi.sizeDelta = new Vector2(1007, 580);
                bt_box.GetComponent<RectTransform>().anchoredPosition = new Vector2(-369, 349);
                PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.ui02);
                for (int i = 0; i < 3; i++)
                {
                    text_property_lv[i].text = "？？？？？？";
                    text_property_count[i].text = "？？？";
                    bt_property_up[i].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// The 0.5 scroller and cell offsets centre the selected weapon's cell in the visible area.
    /// </summary>
    void JumpIndex()
    {
        scroller.JumpToDataIndex(GameDataManager.Instance.gameData.FUWUQI_ID, 0.5f, 0.5f, true);
    }
    /// <summary>
    /// A cell click makes its weapon current and persists the choice at once. The icon and property
    /// area update without reloading the list.
    /// </summary>
    void CellViewSelected(int p_dataIndex)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        GameDataManager.Instance.gameData.FUWUQI_ID = p_dataIndex;
        PlayerManager.Instance.RefreshWuQi();
        icon_wuQi.SetIcon((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
        RefreshWuQiProperty();
        GameDataManager.Instance.Save();
    }
    /// <summary>
    /// There is one cell per owned weapon, so pool changes need a `ReloadData` to show.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return GameDataManager.Instance.gameData.FUWUQI_POOL.Count;
    }

    /// <summary>
    /// Every cell has the same fixed size, 170 units along the scroll axis.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 170;
    }
    /// <summary>
    /// Reuses or creates a cell from the prefab. The cast requires the prefab to carry
    /// `WuQiCellView`. Each cell gets its index, the shared toggle group, its weapon data and the
    /// selection callback.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        WuQiCellView cellView = scroller.GetCellView(cellViewPrefab) as WuQiCellView;
        cellView.name = "Cell " + dataIndex.ToString();
        cellView.SetData(dataIndex, group, GameDataManager.Instance.gameData.FUWUQI_POOL[dataIndex], CellViewSelected);
        return cellView;
    }
    #endregion
    #endregion
}
