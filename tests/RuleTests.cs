/*
 * Checks the rules the jobs depend on, mostly by setting state directly rather than through menus.
 * It covers number formatting, table loading, enemy splitting and kill counting, enemy boosts,
 * settling a level, buff timing, upgrade caps, the login calendar and lottery limits. EnterEmpty
 * enters level 1 with its enemy count at 0, so the enemies a test sends are the only ones. Send
 * both raises the level's expected total and creates the enemy, and progress only reaches 100 when
 * each creation was counted. Progress is read as kills over that total, as a truncated percentage.
 */
using System;
using System.Linq;
using LFramework;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Every drawn object with an Enemy component. Callers query again after each kill because
    /// split children join the scene.
    /// </summary>
    static Enemy[] Enemies()
    {
        return Scene.Drawn().Select(o => o.GetComponent<Enemy>()).Where(e => e != null).ToArray();
    }

    /// <summary>Enters level 1 with no enemies of its own; the test sends them.</summary>
    static void EnterEmpty()
    {
        Tap("bt_close");
        ConfigLoadManager.levelConfig.dict[1].Number = 0;
        Enter();
    }

    static void Send(EnemyType p_type, int p_bigLv, BigNumber.BigInteger p_hp)
    {
        // The total is raised by the enemy's size before it is created at (3, 7, 0).
        LevelManager.Instance.AddEnemyTotalCount(p_bigLv);
        EnemyManager.Instance.Create(p_type, new Vector3(3, 7, 0), p_bigLv, p_hp, Vector3.zero);
    }

    [Fact]
    public void Big_numbers_get_a_suffix_for_every_three_digits_and_one_decimal()
    {
        God god = God.Instance;
        // Values are truncated, not rounded: 12345 gives 12.3K and 9999999999 gives 9.9B, not
        // 10.0B. Past Y there is no further suffix, so 10^27 reads 1000.0Y.
        Assert.Equal("999", god.BigIntToString(999));
        Assert.Equal("1.0K", god.BigIntToString(1000));
        Assert.Equal("12.3K", god.BigIntToString(12345));
        Assert.Equal("1.2M", god.BigIntToString(1234567));
        Assert.Equal("9.9B", god.BigIntToString(9999999999));
        Assert.Equal("1.0T", god.BigIntToString(new BigNumber.BigInteger("1000000000000")));
        Assert.Equal("1.5P", god.BigIntToString(new BigNumber.BigInteger("1500000000000000")));
        Assert.Equal("1.0E", god.BigIntToString(new BigNumber.BigInteger("1000000000000000000")));
        Assert.Equal("2.0Z", god.BigIntToString(new BigNumber.BigInteger("2000000000000000000000")));
        Assert.Equal("1000.0Y", god.BigIntToString(new BigNumber.BigInteger("1000000000000000000000000000")));
    }

    public class Row
    {
        public int id;
        public float speed;
        public string label;
    }

    [Fact]
    public void A_config_table_is_read_by_its_header_whatever_the_column_order()
    {
        // The columns arrive as label, id, speed under Config/Row, the row type's name. Load maps
        // them by header name onto Row's fields and skips the blank line, leaving 2 rows.
        Resources.Register("Config/Row", new TextAsset("label\tid\tspeed\r\nfirst\t3\t1.5\r\n\r\nsecond\t4\t2\r\n"));
        var rows = ConfigLoadManager.Load<Row>();
        Assert.Equal(2, rows.Count);
        Assert.Equal(3, rows[0].id);
        Assert.Equal(1.5f, rows[0].speed);
        Assert.Equal("second", rows[1].label);
    }

    [Fact]
    public void A_size_L_enemy_counts_2L_minus_1_kills_and_Enemy12s_third_copy_is_counted()
    {
        EnterEmpty();
        // A size-3 enemy counts as 7 (1 + 2 + 4). Its first death splits it into two, and 1/7
        // truncates to 14.
        Send(EnemyType.Enemy01, 3, 40);
        Enemies()[0].Hurt(1000);
        Assert.Equal(2, Enemies().Length);
        Assert.Equal(14, LevelManager.Instance.levelProgress);
        while (Enemies().Length > 1) Enemies()[0].Hurt(1000);
        // Six of 7 kills gives 85 (85.7 truncated), with one enemy left.
        Assert.Equal(85, LevelManager.Instance.levelProgress);

        // A size-2 Enemy12 dies into three copies, not two. The total becomes 7 + 3 + 1 for the
        // third copy = 11, so 7 of 11 kills reads 63, with four enemies up.
        Send(EnemyType.Enemy12, 2, 40);
        Enemies().First(e => e.type == EnemyType.Enemy12).Hurt(1000);
        Assert.Equal(4, Enemies().Length);
        Assert.Equal(63, LevelManager.Instance.levelProgress);
        while (Enemies().Length > 0) Enemies()[0].Hurt(1000);
        // Killing the rest gives 100 and a win.
        Assert.Equal(100, LevelManager.Instance.levelProgress);
        Assert.Equal(SettleType.Win, LevelManager.Instance.levelSettle);
    }

    [Fact]
    public void A_dying_enemy_splits_into_two_with_half_its_max_hp_and_a_size_5_one_drops_a_box()
    {
        EnterEmpty();
        Send(EnemyType.Enemy01, 5, 100);
        Enemy enemy = Enemies()[0];
        // Damage subtracts: 100 − 30 = 70.
        enemy.Hurt(30);
        Assert.Equal("70", enemy.hp.ToString());
        enemy.Hurt(70);
        // Each child gets half the max hp of 100, so 50, not half the 70 left. A size-5 enemy also
        // drops a PropBox.
        Assert.Equal(new[] { "50", "50" }, Enemies().Select(e => e.hp.ToString()));
        Assert.True(Shown("PropBox"));
    }

    [Fact]
    public void An_Enemy03_hit_keeps_its_boost_and_a_hit_before_the_boost_does_not_slow_it_for_good()
    {
        EnterEmpty();
        // A 100000-hp Enemy03 that hits never kill. Speed is the distance moved over one frame,
        // divided by the frame time.
        EnemyManager.Instance.Create(EnemyType.Enemy03, new Vector3(4, 0, 0), 1, 100000, Vector3.up);
        Transform enemy = Enemies()[0].transform;
        Func<float> speed = () => { Vector3 at = enemy.position; Scene.Wait(Scene.FRAME); return (enemy.position - at).magnitude / Scene.FRAME; };
        // A normal player bullet placed on the enemy hits it in the next frame.
        Action hit = () => { ((GameObject)UnityEngine.Object.Instantiate(PlayerManager.Instance.player.bulletType_normal)).transform.position = enemy.position; Scene.Wait(Scene.FRAME); };
        // It spawns boosted (0-3 s, then 5-8 s); one hit at 1 s, one just before 5 s.
        Scene.Wait(1);
        hit();
        Scene.Wait(0.5f);
        // Half a second after the hit at about 1 s it is still boosted, at about 6 units per
        // second.
        Assert.Equal(6, speed(), 1);
        Scene.Wait(3.4f);
        hit();
        Scene.Wait(3.5f);
        // At about 8.4 s, after the second boost, speed is back to 3. The hit at about 4.9 s did
        // not leave it slower.
        Assert.Equal(3, speed(), 1);
    }

    [Fact]
    public void A_win_pays_gold_and_boxes_unlocks_the_next_level_and_every_50th_gives_a_3_star_box()
    {
        var levels = ConfigLoadManager.levelConfig.dict;
        // Rows for levels 50 and 51 with 10-hp enemies. Level 50 is won with one kill, and 51
        // exists to be unlocked.
        levels[50] = new LevelConfig { id = 50, blood_low = "10", blood_high = "10", foeid = "1", blood_total = "0" };
        levels[51] = new LevelConfig { id = 51, blood_low = "10", blood_high = "10", foeid = "1", blood_total = "0" };
        Tap("bt_close");
        Data.UNLOCK_LEVEL_COUNT = 50;
        Enter();
        // Gold and a box collected in the level are held by LevelManager. The save still shows 500
        // right after the kill and is paid 3.5 s later at settlement.
        LevelManager.Instance.AddGold(30);
        LevelManager.Instance.AddBox();
        Send(EnemyType.Enemy01, 1, 10);
        Enemies()[0].Hurt(10);
        Assert.Equal("500", Data.GOLD_COUNT);
        Scene.Wait(3.5f);
        Assert.Equal((500 + LevelManager.Instance.get_gold_count).ToString(), Data.GOLD_COUNT);
        Assert.Equal(1, Data.BOX_COUNT);
        // Level 50 is a 50th level, so the win also gives one 3-star box.
        Assert.Equal(1, Data.BOX_COUNT_3STAR);
        Assert.Equal(51, Data.UNLOCK_LEVEL_COUNT);
        // The file on disk holds the new count, so the unlock was written out, not only kept in
        // memory.
        Assert.Contains("<UNLOCK_LEVEL_COUNT>51<", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "PlaneData8.dat")));
    }

    [Fact]
    public void A_hit_loses_the_level_for_nothing_and_recycling_outside_a_level_settles_nothing()
    {
        EnterEmpty();
        LevelManager.Instance.AddGold(30);
        // Two 100000-hp enemies. Moving one onto the ship loses the level within 0.1 s and clears
        // both.
        Send(EnemyType.Enemy01, 1, 100000);
        Send(EnemyType.Enemy01, 1, 100000);
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, new Vector3(0, 4, 0));
        Enemies()[0].transform.position = PlayerManager.Instance.player.transform.position;
        Scene.Wait(0.1f);
        Assert.Equal(SettleType.Lose, LevelManager.Instance.levelSettle);
        Assert.Empty(Enemies());
        Scene.Wait(2.5f);
        Assert.True(Shown("view_main"));
        // The 30 gold collected in the level is not paid on a loss.
        Assert.Equal("500", Data.GOLD_COUNT);
        // The prop cleared with the level does not expire again in the pool.
        Scene.Wait(8);
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, Vector3.zero);
        PropManager.Instance.Create(PropType.HuoLi_QiangHua, Vector3.zero);
        // Both created props are drawn, so the pooled one was not hidden later.
        Assert.Equal(2, Scene.Drawn().Count(o => o.GetComponent<Prop>() != null));

        // Outside a level, a kill settles nothing: the result stays Lose and level 1 stays the
        // last unlocked.
        Send(EnemyType.Enemy01, 1, 10);
        Enemies()[0].Hurt(10);
        Assert.Equal(SettleType.Lose, LevelManager.Instance.levelSettle);
        Assert.Equal(1, Data.UNLOCK_LEVEL_COUNT);
    }

    [Fact]
    public void A_repeat_pick_up_restarts_the_ten_seconds_and_double_shot_speed_ends_at_half_time()
    {
        EnterEmpty();
        PropManager props = PropManager.Instance;
        // Picked at 0 s and again at 6 s, the ten seconds restart at 6. The buff holds at 12 s and
        // is gone by 16.5 s.
        props.GetProp(PropType.HuoLi_QiangHua);
        Scene.Wait(6);
        props.GetProp(PropType.HuoLi_QiangHua);
        Scene.Wait(6);
        Assert.True(props.ContainProp(PropType.HuoLi_QiangHua));
        Scene.Wait(4.5f);
        Assert.False(props.ContainProp(PropType.HuoLi_QiangHua));

        UbhNwayShot shot = PlayerManager.Instance.player.GetComponentInChildren<UbhNwayShot>();
        // Double shot speed raises the bullet count to 3, lowers it to 2 after 5.5 s, and back to
        // 1 after 10.5 s.
        props.GetProp(PropType.ShotSpeed_FanBei);
        Assert.Equal(3, shot.m_bulletNum);
        Scene.Wait(5.5f);
        Assert.Equal(2, shot.m_bulletNum);
        Scene.Wait(5);
        Assert.Equal(1, shot.m_bulletNum);
    }

    [Fact]
    public void Each_upgrade_button_stops_at_its_own_last_level()
    {
        // Attack at 10 and the weapon's attack at 10 show max buttons. Shot speed and weapon
        // strength, below their caps, still take gold from the 100000 in hand.
        Restart(d => { d.GOLD_COUNT = "100000"; d.PLAYER_ATK_LV = 10; d.FUWUQI_POOL[0] = new FuWuQiProperty(2, new[] { 0, 1 }) { PROPERTY_ATK_LV = 10 }; });
        Tap("bt_plane");
        Assert.True(Shown("bt_atk_up/Button_max"));
        Assert.True(Shown("bt_shot_up/Button_price"));
        Tap("bt_wuQi");
        Assert.True(Shown("bt_property_up0/Button_max"));
        Tap("bt_property_up1/Button_price");
        Assert.Equal(2, Data.FUWUQI_POOL[0].PROPERTY_STRENGTH_LV);

        // With only 500 gold after a restart, attack still shows its max button.
        Restart(d => d.GOLD_COUNT = "500");
        Tap("bt_plane");
        Assert.True(Shown("bt_atk_up/Button_max"));
    }

    [Fact]
    public void The_calendar_advances_only_on_a_new_date_after_a_claim_and_wraps_after_day_7()
    {
        // Restart marks today claimed, and DAY_GETED false overrides that here. An unclaimed day 3
        // with a login dated yesterday stays on day 3, and claiming it pays a box.
        Restart(d => { d.DAY_LOGIN = 3; d.DAY_GETED = false; d.TIME_DAY_LOGIN = DateTime.Now.AddDays(-1); });
        Assert.Equal(3, Data.DAY_LOGIN);
        Tap("bt_get");
        Assert.Equal(1, Data.BOX_COUNT);

        // Day 7, claimed by Restart, with a login yesterday wraps to day 1, unclaimed.
        Restart(d => { d.DAY_LOGIN = 7; d.TIME_DAY_LOGIN = DateTime.Now.AddDays(-1); });
        Assert.Equal(1, Data.DAY_LOGIN);
        Assert.False(Data.DAY_GETED);

        FuWuQiProperty weapon = new FuWuQiProperty(4, new[] { 0 });
        // Claiming day 7 adds the stored REWARD_DAY7_WUQI, type 4, as the second weapon.
        Restart(d => { d.DAY_LOGIN = 7; d.DAY_GETED = false; d.REWARD_DAY7_WUQI = weapon; });
        Tap("bt_get");
        Assert.Equal(2, Data.FUWUQI_POOL.Count);
        Assert.Equal(4, Data.FUWUQI_POOL[1].PROPERTY_TYPE);
    }

    [Fact]
    public void The_timed_spin_waits_six_hours_and_ad_spins_stop_at_three_a_day()
    {
        DateTime last = DateTime.Now.AddHours(-5);
        // The free spin was used 5 h ago, so the tap leaves the stamp unchanged. The countdown
        // shows under an hour of the six left.
        Restart(d => { d.UNLOCK_LEVEL_COUNT = 6; d.LOTTERY_TIME_FREE = last; });
        Tap("view_main/bt_lottery");
        Tap("view_lottery/bt_lottery");
        Assert.Equal(last, Data.LOTTERY_TIME_FREE);
        Assert.StartsWith("00:59:", Text("time_lottery"));
        // Three ad spins, each 6 s to stop and a tap to close the prize, use up the day, and the
        // button then hides.
        for (int i = 0; i < 3; i++)
        {
            Tap("bt_lottery_free");
            Scene.Wait(6);
            Tap("view_geWuQi");
        }
        Assert.Equal(3, Data.LOTTERY_TIMES_FREE_ADS);
        Assert.False(Shown("bt_lottery_free"));

        // An ad-spin stamp from yesterday resets the count to 0 and brings the button back.
        Restart(d => { d.UNLOCK_LEVEL_COUNT = 6; d.LOTTERY_TIME_FREE_ADS = DateTime.Now.AddDays(-1); });
        Tap("view_main/bt_lottery");
        Assert.True(Shown("bt_lottery_free"));
        Assert.Equal(0, Data.LOTTERY_TIMES_FREE_ADS);
    }
}
