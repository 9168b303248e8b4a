/*
 * Plays each job the player starts from the main view: the first launch, upgrades, weapons and
 * boxes, earnings, the calendar, the lottery, a whole level, props, settings, saving, the
 * tutorial, sound, effects, videos and the scrolling backgrounds. Every test starts from a new
 * save, so the opening values it checks (500 gold, 100 tickets, level 1) come from that save.
 * Tests read state two ways, from the text of named scene objects and from the saved data. Several
 * call Start again to prove a value reached the disk and was not only shown. Restart edits the
 * save first, so a test that needs a later level or more gold seeds it there.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, from where the player starts it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_builds_the_world_and_shows_the_opening_main_view()
    {
        // A new save shows 500 gold, 100 tickets and no diamonds. At level 1 there is no
        // previous-level label, only the current and next ones.
        Assert.Equal("500", Text("view_main/text_gold_count"));
        Assert.Equal("100", Text("text_tickets_count"));
        Assert.Equal("0", Text("text_dimond_count"));
        Assert.Equal("1", Text("text_level_current"));
        Assert.Equal("2", Text("text_level_next"));
        Assert.False(Shown("text_level_last"));
        Assert.True(Shown("borderUp") && Shown("borderLeft"));
        // The arms table loads 10 rows. String id 5 reads Attack under the invariant culture, and
        // God's own AudioSource is already playing bgmusic.
        Assert.Equal(10, LFramework.ConfigLoadManager.armsConfigM.dict.Count);
        Assert.Equal("Attack", God.Instance.GetString(5));
        AudioSource music = God.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "bgmusic");
        Assert.Equal("PlayerWithShot", PlayerManager.Instance.player.name);
        Assert.True(PlayerManager.Instance.wuQi.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Main_view_shows_short_currencies_level_tags_red_points_and_the_system_language()
    {
        // The culture is switched before Restart, so the restarted game is expected to show the
        // Chinese title. The base class sets invariant for every other test.
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
        Restart(d => { d.GOLD_COUNT = "1234567"; d.UNLOCK_LEVEL_COUNT = 5; d.BOX_COUNT = 2; });
        // 1234567 gold is cut to one decimal with the million suffix, giving 1.2M. With 5 levels
        // unlocked the previous-level label reads 4.
        Assert.Equal("1.2M", Text("view_main/text_gold_count"));
        Assert.Equal("4", Text("text_level_last"));
        Assert.True(Shown("bossTag"));
        Assert.True(Shown("redPoint_box") && Shown("redPoint_wuQi") && Shown("tag_up_plane"));
        Assert.Equal("收益", Text("riChangShouYi/title"));
    }

    [Fact]
    public void Ship_upgrade_spends_gold_and_saves_and_short_of_gold_a_video_pays_for_it()
    {
        Tap("bt_plane");
        // Attack level 2 costs 100 of the 500 gold, leaving 400.
        Tap("bt_atk_up/Button_price");
        Assert.Equal("400", Data.GOLD_COUNT);
        Assert.Equal("Attack（Lv.2）", Text("text_atk_lv"));
        // Starting again on the same folder proves the new level was saved.
        Start();
        Assert.Equal(2, Data.PLAYER_ATK_LV);

        Restart(d => d.GOLD_COUNT = "50");
        Tap("bt_plane");
        // With 50 gold the paid shot-speed button is hidden and the video button stands in for it.
        // The upgrade still lands while gold stays at 50.
        Assert.False(Shown("bt_shot_up/Button_price"));
        Tap("bt_shot_up/Button_free");
        Assert.Equal(2, Data.PLAYER_SHOTSPEED_LV);
        Assert.Equal("50", Data.GOLD_COUNT);
    }

    [Fact]
    public void Weapon_list_picks_upgrades_and_sells_a_weapon()
    {
        // A second weapon of type 2 is added, so the list has a Cell 1 to pick.
        Restart(d => d.FUWUQI_POOL.Add(new FuWuQiProperty(2, new[] { 0, 1 })));
        Tap("bt_wuQi");
        Tap("Cell 1/toggle");
        Assert.Equal(1, Data.FUWUQI_ID);
        Assert.Equal("WuQi003(Clone)", PlayerManager.Instance.wuQi.name);
        // Strength goes to level 2. Selling then adds its 575 price, and 500 − cost + 575 = 925
        // puts the upgrade cost at 150.
        Tap("bt_property_up1/Button_price");
        Assert.Equal(2, Data.FUWUQI_POOL[1].PROPERTY_STRENGTH_LV);
        Assert.Equal("575", Data.FUWUQI_POOL[1].PROPERTY_SELL_PRICE);
        Tap("bt_sell");
        Assert.Single(Data.FUWUQI_POOL);
        Assert.Equal("925", Data.GOLD_COUNT);
        // After the sale one weapon is left and the sell button is gone.
        Assert.False(Shown("bt_sell"));
    }

    [Fact]
    public void A_box_opens_after_a_video_into_a_new_weapon_and_no_3_star_box_shows_a_locked_preview()
    {
        // One stored box. Tapping it spends the box and adds the weapon at once, but the weapon
        // object appears only after the 2.5 s box animation.
        Restart(d => d.BOX_COUNT = 1);
        Tap("bt_wuQi");
        Tap("bt_box");
        Assert.Equal(0, Data.BOX_COUNT);
        Assert.Equal(2, Data.FUWUQI_POOL.Count);
        Assert.True(Shown("obj_box") && !Shown("obj_wuQi"));
        Scene.Wait(2.5f);
        Assert.True(Shown("obj_wuQi"));
        Tap("view_geWuQi");
        Assert.False(Shown("view_geWuQi"));

        // With no 3-star box owned, the 3-star preview hides the second property's level behind
        // question marks and offers no upgrade button.
        Tap("bt_box_level");
        Assert.Equal("？？？？？？", Text("text_property_lv2"));
        Assert.False(Shown("bt_property_up0"));
    }

    [Fact]
    public void Daily_earnings_stop_at_24_hours_and_fly_to_the_counter_when_collected()
    {
        // The last collection was 30 hours ago, but the 9140 − 500 = 8640 paid equals 24 hours at
        // 360 an hour, shown as 8.6K.
        Restart(d => d.TIME_GET_GOLD_LAST = DateTime.Now.AddHours(-30));
        Assert.Equal("8.6K", Text("riChangShouYi_gold"));
        Tap("riChangShouYi");
        Assert.Equal("Earnings ready: 8.6K", Text("text_shoyi_gold"));
        // Collecting leaves gold at 500 at first; the sum is added only after the coins fly to the
        // counter, within 2 s.
        Tap("bt_shouYi_get");
        Assert.Equal("500", Data.GOLD_COUNT);
        Scene.Wait(2);
        Assert.Equal("9140", Data.GOLD_COUNT);
        Assert.Equal("9.1K", Text("view_main/text_gold_count"));
        // After a restart the sum is still saved and the earnings clock has reset to 0.
        Start();
        Assert.Equal("9140", Data.GOLD_COUNT);
        Assert.Equal("0", Text("riChangShouYi_gold"));
    }

    [Fact]
    public void Login_calendar_opens_once_a_day_and_pays_the_days_reward()
    {
        // A new save opens the calendar on day 1. Its reward of 4320 (shown as x4.3K) takes 500 to
        // 4820.
        Assert.True(Shown("view_loginReward"));
        Tap("bt_get");
        Assert.Equal("4820", Data.GOLD_COUNT);
        Assert.Equal("x4.3K", Text("count_goods"));
        // Once claimed today, a restart does not open the calendar again.
        Start();
        Assert.False(Shown("view_loginReward"));

        // A login dated yesterday moves the calendar to day 2, which pays 8640 more: 4820 becomes
        // 13460.
        Restart(d => d.TIME_DAY_LOGIN = DateTime.Now.AddDays(-1));
        Assert.True(Shown("view_loginReward"));
        Assert.Equal(2, Data.DAY_LOGIN);
        Tap("bt_get");
        Assert.Equal("13460", Data.GOLD_COUNT);
    }

    [Fact]
    public void Lottery_opens_after_level_5_and_the_wheel_pays_when_it_stops()
    {
        // At level 1 the main lottery button is hidden; with 6 levels unlocked it shows.
        Assert.False(Shown("view_main/bt_lottery"));
        Restart(d => d.UNLOCK_LEVEL_COUNT = 6);
        Tap("view_main/bt_lottery");
        // The free spin stamps LOTTERY_TIME_FREE with the current time. After 6 s the wheel has
        // stopped and shows its prize.
        Tap("view_lottery/bt_lottery");
        Assert.True((DateTime.Now - Data.LOTTERY_TIME_FREE).TotalMinutes < 1);
        Scene.Wait(6);
        Assert.True(Shown("view_geWuQi"));
        // The prize is random, so the test accepts either gold or a box.
        Assert.True(Data.GOLD_COUNT != "500" || Data.BOX_COUNT > 0);
    }

    [Fact]
    public void A_level_is_played_through_to_a_win_and_the_main_view_comes_back()
    {
        Tap("bt_close");
        Enter();
        Assert.Equal("Enemies incoming!", Text("text_prompt_wave"));
        // Waits in 1 s steps while the level runs, for at most 120 s. A level that never ends then
        // fails on the settle check instead of hanging.
        for (int i = 0; i < 120 && LevelManager.Instance.leveling; i++) Scene.Wait(1);
        Assert.Equal(SettleType.Win, LevelManager.Instance.levelSettle);
        Assert.Equal(100, LevelManager.Instance.levelProgress);
        // The main view comes back 3.5 s after the win, and only then are the gold, the boxes and
        // the next level written to the save.
        Scene.Wait(3.5f);
        Assert.True(Shown("view_main") && !Shown("view_game"));
        Assert.Equal(2, Data.UNLOCK_LEVEL_COUNT);
        Assert.Equal((500 + LevelManager.Instance.get_gold_count).ToString(), Data.GOLD_COUNT);
        Assert.Equal(LevelManager.Instance.get_box_count, Data.BOX_COUNT);
    }

    [Fact]
    public void A_prop_touched_by_the_ship_gives_a_timed_buff_with_its_bar()
    {
        Tap("bt_close");
        // With level 1's enemy count set to 0, the level holds only what the test creates.
        LFramework.ConfigLoadManager.levelConfig.dict[1].Number = 0;
        Enter();
        // A prop created on the ship is picked up within 0.1 s, and its buff bar appears in slot
        // pos0.
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, PlayerManager.Instance.player.transform.position);
        Scene.Wait(0.1f);
        Assert.True(PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua));
        Assert.True(Shown("pos0/HuoLi_QiangHua"));
        PropType[] more = { PropType.ShotSpeed_FanBei, PropType.EnemySpeed_XueRuo, PropType.DianShiChengJin, PropType.DongLiSuoJian };
        // Four more buffs are granted directly. After 10.5 s the first buff has run out and its
        // bar is gone, while the DongLiSuoJian bar still hangs under the buff timer view.
        foreach (PropType type in more) PropManager.Instance.GetProp(type);
        Scene.Wait(10.5f);
        Assert.False(PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua));
        Assert.False(Shown("HuoLi_QiangHua"));
        Assert.Same(View_buffTimer.Instance.transform, View_buffTimer.Instance.buffBar[(int)PropType.DongLiSuoJian].transform.parent);

        // The picked-up prop's own expiry is over: both drops fall and stay.
        Vector3 away = new Vector3(0, 4, 0);
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, away);
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, away);
        Prop[] drops = Scene.Drawn().Select(o => o.GetComponent<Prop>()).Where(p => p != null).ToArray();
        Assert.Equal(2, drops.Length);
        // Touched while it blinks out, it comes back from the pool shown.
        drops[0].Recycle_auto();
        drops[0].transform.position = PlayerManager.Instance.player.transform.position;
        // After one frame the touched drop is recycled. The next Create takes it from the pool,
        // and it must come back active with its aniP child at scale one.
        Scene.Wait(Scene.FRAME);
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, away);
        Assert.True(drops[0].gameObject.activeSelf);
        Assert.Equal(Vector3.one, drops[0].transform.Find("aniP").localScale);
    }

    [Fact]
    public void Settings_stop_time_and_lifting_the_finger_in_a_level_slows_it()
    {
        Tap("bt_close");
        Enter();
        for (int i = 0; i < 2; i++)
        {
            // Each cycle is one touch frame and one release frame. After a release the black
            // overlay shows and time runs at 0.15.
            Input.Touch(new Vector3(540, 600));
            Scene.Wait(Scene.FRAME);
            Input.Release();
            Scene.Wait(Scene.FRAME);
        }
        Assert.True(Shown("view_gameBlack"));
        Assert.Equal(0.15f, Time.timeScale);
        // Touching again hides the overlay.
        Input.Touch(new Vector3(540, 600));
        Scene.Wait(Scene.FRAME);
        Assert.False(Shown("view_gameBlack"));
        // Opening settings stops time at 0, and closing them restores 1.
        Tap("view_game/bt_set");
        Assert.True(Shown("view_set"));
        Assert.Equal(0, Time.timeScale);
        Tap("view_set/bt_close");
        Assert.False(Shown("view_set"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Progress_is_read_back_at_the_next_start_and_a_save_from_another_device_is_refused()
    {
        Restart(d => { d.GOLD_COUNT = "777"; d.UNLOCK_LEVEL_COUNT = 4; });
        Assert.Equal("777", Text("view_main/text_gold_count"));
        Assert.Equal(4, Data.UNLOCK_LEVEL_COUNT);
        // PlaneData8.dat is the save. Once its key is replaced with another string, the next start
        // discards it and begins a new save: 500 gold, level 1.
        string file = Path.Combine(folder, "PlaneData8.dat");
        File.WriteAllText(file, File.ReadAllText(file).Replace(Data.key, "another-device"));
        Start();
        Assert.Equal("500", Data.GOLD_COUNT);
        Assert.Equal(1, Data.UNLOCK_LEVEL_COUNT);
    }

    [Fact]
    public void A_tutorial_step_shows_once_at_its_level()
    {
        // At level 3 the first tutorial step shows. Tapping closes it, and a restart does not show
        // it again, so it was recorded as seen.
        Restart(d => d.UNLOCK_LEVEL_COUNT = 3);
        Assert.True(Shown("view_teach/step0"));
        Tap("view_teach");
        Assert.False(Shown("view_teach"));
        Start();
        Assert.False(Shown("view_teach"));
    }

    [Fact]
    public void Sounds_are_pooled_and_the_switches_are_kept()
    {
        // Two plays 1 s apart leave a single Sound_money object under God, so the second play
        // reused the first.
        AudioManager.Instance.Play("Sound_money");
        Scene.Wait(1);
        AudioManager.Instance.Play("Sound_money");
        Assert.Single(God.Instance.transform.Cast<Transform>(), t => t.name == "Sound_money");
        Tap("bt_close");
        Tap("view_main/bt_set");
        // All three switches are turned off. Music stops and stays off after a restart, a sound
        // played then creates no object, and the shake switch saves as 1.
        Tap("toggle_music");
        Tap("toggle_sound");
        Tap("toggle_shake");
        Assert.False(God.Instance.GetComponent<AudioSource>().isPlaying);
        Start();
        Assert.False(God.Instance.GetComponent<AudioSource>().isPlaying);
        AudioManager.Instance.Play("Sound_open");
        Assert.Null(Scene.Find("God/Sound_open"));
        Assert.Equal(1, Data.SWITCH_SHOT_SHAKE);
        Tap("view_main/bt_set");
        Assert.False(Scene.Find("toggle_music").GetComponent<UnityEngine.UI.Toggle>().isOn);
    }

    [Fact]
    public void Effects_and_prompts_are_pooled_and_gold_bullets_reach_the_counter()
    {
        // The bomb effect hides itself within 1.1 s, and a second play reuses the same object at
        // the new spot.
        EffectManager.Instance.Play("bombLv1", Vector3.zero);
        GameObject effect = Scene.Find("God/bombLv1");
        Scene.Wait(1.1f);
        Assert.False(effect.activeSelf);
        EffectManager.Instance.Play("bombLv1", new Vector3(1, 1, 0));
        Assert.True(effect.activeSelf && effect.transform.position == new Vector3(1, 1, 0));

        // The score prompt shows +5. After 2 s it is hidden with its alpha at 0.
        ScorePromptMgr.Instance.Play(Vector3.zero, 5);
        TMPro.TextMeshPro prompt = ScorePromptMgr.Instance.GetComponentInChildren<TMPro.TextMeshPro>();
        Assert.Equal("+5", prompt.text);
        Scene.Wait(2);
        Assert.False(prompt.gameObject.activeSelf);
        Assert.Equal(0, prompt.alpha);

        Tap("bt_close");
        LFramework.ConfigLoadManager.levelConfig.dict[1].Number = 0;
        Enter();
        // 10 gold created at (2, 0, 0) reaches the level's own counter within 2 s.
        GoldAnimation.Instance.CreateGold(new Vector3(2, 0, 0), 10);
        Scene.Wait(2);
        Assert.Equal("10", Text("view_game/text_gold_count"));
    }

    [Fact]
    public void Reward_videos_pay_their_reward_and_a_missing_one_shows_a_toast()
    {
        // The banner shows at start and is gone once startObj is tapped.
        Assert.True(ADHelper.bannerShown);
        Restart(d => d.TIME_GET_GOLD_LAST = DateTime.Now.AddHours(-1));
        Tap("riChangShouYi");
        // With no video available, the double button prints a toast line to the console. The test
        // captures it by swapping Console.Out for a StringWriter.
        ADHelper.filled = false;
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Tap("bt_shouYi_get_double");
        Console.SetOut(console);
        Assert.Contains("[toast] 暂无广告", output.ToString());
        // With a video, one hour's earnings through this button add 1080 to the 500, giving 1580
        // once the coins arrive.
        ADHelper.filled = true;
        Tap("bt_shouYi_get_double");
        Scene.Wait(2);
        Assert.Equal("1580", Data.GOLD_COUNT);
        Tap("startObj");
        Assert.False(ADHelper.bannerShown);
    }

    [Fact]
    public void Backgrounds_and_chips_scroll_down_and_wrap()
    {
        // bg0 moves down within a second. After 30 s more, bg0 and the front layer are still
        // inside fixed ranges, so both have wrapped back up instead of leaving.
        Transform bg = Scene.Find("BgManager/bg0").transform;
        Transform layer = Scene.Find("BgFront/bgLayer0").transform;
        float y = bg.position.y;
        Scene.Wait(1);
        Assert.True(bg.position.y < y);
        Scene.Wait(30);
        Assert.InRange(bg.position.y, -15.6f, 15.5f);
        Assert.InRange(layer.position.y, -17.8f, 24.3f);
        // Five chips sit at or above y = -12.1, and the scene's BgManager component is the
        // Instance singleton.
        Assert.Equal(5, Scene.Drawn().Count(o => o.name == "bgChip(Clone)" && o.transform.position.y >= -12.1f));
        Assert.Same(Scene.Find("BgManager").GetComponent<BgManager>(), BgManager.Instance);
    }
}
