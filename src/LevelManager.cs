/*
 * Runs one level. EnterLevel reads the configs and save data, resets the counters and spawns the
 * enemies above the screen. Recycled enemies raise enemy_count_death, which recomputes progress
 * and raises its event. When CheckAllEnemyDeath reports the field clear, it spawns the boss once
 * or wins. HitPlayer loses. Both endings schedule BackToMain, which pays a win into the save and
 * returns to the main view.
 */
using UnityEngine;
using BigNumber;
using LFramework;

/// <summary>
/// 关卡管理器
/// 进入关卡时派出敌人，统计击杀进度、金币与宝箱，全部消灭后出Boss或结算
/// </summary>
public class LevelManager : MonoBehaviour
{
    private static LevelManager _instance;
    public static LevelManager Instance { get { return _instance; } }

    /// <summary>
    /// 关卡进行中
    /// </summary>
    public bool leveling = false;
    public SettleType levelSettle = SettleType.None;

    public LevelConfig levelConfig;
    /// <summary>
    /// 当前武器的金币配置 (glod_value 为每次击杀的金币)
    /// </summary>
    public GoldConfig cache_goldConfig;
    public BigInteger player_atk = 0;

    public BigInteger get_gold_count = 0;
    public int get_box_count = 0;
    public int levelProgress = 0;

    public FreeEventListener event_level_progress = new FreeEventListener();
    public FreeEventListener event_get_gold_count = new FreeEventListener();
    public FreeEventListener event_get_box_count = new FreeEventListener();

    private int _enemy_count_total = 0;
    private int _enemy_count_death = 0;
    private bool _bossComing = false;

    /// <summary>
    /// 死亡数量 (EnemyManager.Recycle adds one per recycled enemy)
    /// </summary>
    public int enemy_count_death
    {
        get { return _enemy_count_death; }
        set
        {
            _enemy_count_death = value;
            RefreshProgress();
        }
    }

    void Awake()
    {
        // Instance stays null until this object's Awake has run.
        _instance = this;
    }

    public void EnterLevel(int p_level)
    {
        GameData data = GameDataManager.Instance.gameData;
        levelConfig = ConfigLoadManager.levelConfig.GetData(p_level);
        // The gold config is chosen by the PROPERTY_COST_LV of the currently selected secondary
        // weapon.
        cache_goldConfig = ConfigLoadManager.goldConfig.GetData(data.FUWUQI_POOL[data.FUWUQI_ID].PROPERTY_COST_LV);
        player_atk = new BigInteger(ConfigLoadManager.playerConfig.GetData(data.PLAYER_ATK_LV).atk);

        levelSettle = SettleType.None;
        _bossComing = false;
        _enemy_count_total = 0;
        // The field is reset directly, not through the property. Progress is recomputed by
        // AddEnemyTotalCount below.
        _enemy_count_death = 0;
        get_gold_count = 0;
        get_box_count = 0;
        // These events fire so that listeners show the reset totals of zero.
        event_get_gold_count.SendEvent();
        event_get_box_count.SendEvent();

        leveling = true;
        PlayerManager.Instance.SetShot(true);

        // 敌人从屏幕上方依次进入
        string[] foeids = levelConfig.foeid.Split(',');
        BigInteger low = new BigInteger(levelConfig.blood_low);
        BigInteger high = new BigInteger(levelConfig.blood_high);
        for (int i = 0; i < levelConfig.Number; i++)
        {
            EnemyType type = (EnemyType)int.Parse(foeids[Random.Range(0, foeids.Length)]);
            // Health is interpolated by a whole percentage from 0 to 100, multiplying before
            // dividing. With low 100, high 300 and a roll of 25: 100 + 200 * 25 / 100 = 150.
            BigInteger hp = low + (high - low) * Random.Range(0, 101) / 100;
            int bigLv = Random.Range(1, 6);
            AddEnemyTotalCount(bigLv);
            // x is random across the world's width. y starts 1 above the top edge and rises 2 per
            // enemy, so enemy 3 starts at MAX_WORLD.y + 7.
            Vector3 pos = new Vector3(Random.Range(God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x), God.Instance.MAX_WORLD.y + 1 + i * 2, 0);
            EnemyManager.Instance.Create(type, pos, bigLv, hp, EnemyManager.Instance.GetRandomDirection(true));
        }
        // Boss 计入总数
        if (levelConfig.bossid != 0)
        {
            // The boss is counted as size 5 (31 kills) before it spawns, so progress cannot reach
            // 100 while the boss is still due.
            AddEnemyTotalCount(5);
        }
        UIMananger.Instance.view_game.GetComponent<View_game>().ShowPrompt(false);
    }

    /// <summary>
    /// A size-L enemy splits into two of size L-1 down to size 1, so it takes 2^L - 1 kills.
    /// </summary>
    public void AddEnemyTotalCount(int p_bigLv)
    {
        // For example, bigLv 3 adds 8 - 1 = 7.
        _enemy_count_total += (1 << p_bigLv) - 1;
        RefreshProgress();
    }

    private void RefreshProgress()
    {
        // The result is an integer percentage capped at 100, with an empty total giving 0: 10
        // deaths of 31 gives 32.
        levelProgress = _enemy_count_total <= 0 ? 0 : System.Math.Min(100, _enemy_count_death * 100 / _enemy_count_total);
        event_level_progress.SendEvent();
    }

    public void AddGold(BigInteger p_gold)
    {
        get_gold_count += p_gold;
        event_get_gold_count.SendEvent();
    }

    public void AddBox()
    {
        get_box_count++;
        event_get_box_count.SendEvent();
    }

    /// <summary>
    /// The last enemy on screen is gone: the boss comes next if the level has one, else the level is won.
    /// </summary>
    public void CheckAllEnemyDeath()
    {
        if (!leveling)
        {
            return;
        }
        // _bossComing lets the boss spawn only once. The next call, made after the boss is gone,
        // reaches Win.
        if (levelConfig.bossid != 0 && !_bossComing)
        {
            _bossComing = true;
            EnemyManager.Instance.Create((EnemyType)levelConfig.bossid, new Vector3(0, God.Instance.MAX_WORLD.y + 1, 0), 5, new BigInteger(levelConfig.blood_total), EnemyManager.Instance.GetRandomDirection(true));
            UIMananger.Instance.view_game.GetComponent<View_game>().ShowPrompt(true);
            return;
        }
        Win();
    }

    private void Win()
    {
        leveling = false;
        levelSettle = SettleType.Win;
        PlayerManager.Instance.SetShot(false);
        PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.end);
        UIMananger.Instance.view_gameBlack.SetActive(false);
        // Invoke looks the method up by name, so the string must stay equal to BackToMain. A win
        // waits 3 seconds and a loss 2.
        Invoke("BackToMain", 3);
    }

    /// <summary>
    /// 被敌人撞到: the level is lost and nothing is gained.
    /// </summary>
    public void HitPlayer()
    {
        if (!leveling)
        {
            return;
        }
        leveling = false;
        levelSettle = SettleType.Lose;
        PlayerManager.Instance.SetShot(false);
        PlayerManager.Instance.player.SetHitAnimation(true);
        EnemyManager.Instance.ClearAllEnemy();
        PropManager.Instance.ClearAllProp();
        UIMananger.Instance.view_gameBlack.SetActive(false);
        Invoke("BackToMain", 2);
    }

    /// <summary>
    /// A win is paid here, once the last gold and the props pulled to the ship have been counted.
    /// </summary>
    private void BackToMain()
    {
        if (levelSettle == SettleType.Win)
        {
            GameData data = GameDataManager.Instance.gameData;
            // Gold is stored in the save as a decimal string and added as a BigInteger, so it can
            // grow past any built-in integer.
            data.GOLD_COUNT = (new BigInteger(data.GOLD_COUNT) + get_gold_count).ToString();
            data.BOX_COUNT += get_box_count;
            // 每50关奖励一个3星宝箱
            if (levelConfig.id % 50 == 0)
            {
                data.BOX_COUNT_3STAR++;
            }
            // The unlock count only advances when a next level exists, so finishing the last level
            // leaves it unchanged.
            if (ConfigLoadManager.levelConfig.JudgeHasData(levelConfig.id + 1))
            {
                data.UNLOCK_LEVEL_COUNT = levelConfig.id + 1;
            }
            GameDataManager.Instance.Save();
        }
        PropManager.Instance.ClearAllProp();
        PlayerManager.Instance.player.SetHitAnimation(false);
        PlayerManager.Instance.player.uiAnimation.SetInitPosition();
        UIMananger.Instance.view_game.SetActive(false);
        UIMananger.Instance.view_main.SetActive(true);
    }
}
