/*
 * Scene-wide singleton, set in Awake, that creates and tracks the lead and second player planes
 * and the single follower weapon (WuQi). Planes are loaded from prefabs under "Player/" and pooled
 * by object name: Create names each new instance after its prefab, so Recycle files it under the
 * same key that Create later looks up. Weapons are loaded under "WuQi/", placed just below the
 * lead plane and told to follow it, replacing any existing weapon. It also picks a weapon type by
 * configured drop weights and builds weapon stats for a level from one config row.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager _instance;

    public static PlayerManager Instance
    {
        get
        {
            return _instance;
        }
    }

    #region 飞机
    public Player player;
    public Player player_2;

    private GameObject _tempPlayerObject;
    private Player _tempPlayer;

    private int _orderInLayer = 1000;
    private string _playerPath = "Player/";

    //存储费池的集合
    private Dictionary<string, List<Player>> _playerPool = new Dictionary<string, List<Player>>();
    private void Awake()
    {
        // Instance stays null until this Awake runs, so other objects must not use it earlier.
        _instance = this;
    }


    /// <summary>
    /// Toggles both the lead plane's shooting and the weapon, skipping whichever is absent; the
    /// second plane is not touched here.
    /// </summary>
    public void SetShot(bool p_active)
    {
        if (player != null)
        {
            player.SetShot(p_active);
        }
        if (wuQi != null)
        {
            wuQi.WuQiActive(p_active);
        }
    }
    /// <summary>
    /// Weapon-only toggle, used when the plane itself should not change its shot state.
    /// </summary>
    public void SetShot_wuQi(bool p_active)
    {
        if (wuQi != null)
        {
            wuQi.WuQiActive(p_active);
        }
    }

    //创建玩家的飞床实现对象池
    public void Create(PlayerType p_type, Vector3 p_pos)
    {
        string k_GameObjectName = string.Empty;
        switch (p_type)
        {
            case PlayerType.Player1:
                k_GameObjectName = "PlayerWithShot";
                break;
            case PlayerType.Player2:
                k_GameObjectName = "PlayerWithShot_player2";
                break;
        }
        // A new instance is loaded only when no pooled instance exists for this prefab name.
        if(!_playerPool.ContainsKey(k_GameObjectName)|| _playerPool[k_GameObjectName].Count <= 0)
        {
            //对象池没有，就实例化预制体
            _tempPlayerObject = Instantiate(Resources.Load(_playerPath + k_GameObjectName)) as GameObject;
            // The name must equal the prefab name because Recycle keys the pool by p_player.name.
            _tempPlayerObject.name = k_GameObjectName;
            _tempPlayerObject.transform.position = p_pos;
            _tempPlayer = _tempPlayerObject.GetComponent<Player>();
            _tempPlayerObject = null;
        }
        else
        {
            // Reuse takes the first pooled entry and reactivates it at the requested position.
            _tempPlayer = _playerPool[k_GameObjectName][0];
            _playerPool[k_GameObjectName].RemoveAt(0);
            _tempPlayer.transform.position = p_pos;
            _tempPlayer.gameObject.SetActive(true);
        }

        // The created plane replaces the stored reference for its type; any plane held there
        // before is not recycled by this method.
        if(p_type == PlayerType.Player1)
        {
           player = _tempPlayer;
            _tempPlayer = null;
        }
        if(p_type == PlayerType.Player2)
        {
            player_2 = _tempPlayer;
            _tempPlayer = null;

        }
    }

    //回收
    public void Recycle(Player p_player)
    {
        // Deactivated first so a pooled plane stops updating; the list for its name is created on
        // first use.
        p_player.gameObject.SetActive(false);
        if (!_playerPool.ContainsKey(p_player.name))
        {
            _playerPool.Add(p_player.name, new List<Player>());
        }
        _playerPool[p_player.name].Add(p_player);
    }

    #endregion

    #region 武器
    public WuQi wuQi;

    private GameObject _tempWuQiObject;
    private WuQi _tempWuQi;

    private string _wuQiPath = "WuQi/";

    /// <summary>
    /// 创建武器
    /// </summary>
    public void RefreshWuQi()
    {
        if (wuQi != null)
        {
            Destroy(wuQi.gameObject);
        }
        // Reads the equipped weapon entry from saved game data and casts its PROPERTY_TYPE to
        // WuQiType.
        Instance.CreateWuQi((WuQiType)GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_TYPE);
    }

    /// <summary>
    /// 创建武器
    /// </summary>
    public void CreateWuQi(WuQiType p_type)
    {
        // A weapon needs the lead plane as its follow target, so nothing is created without one.
        if (player == null)
        {
            Debug.LogError("没有飞机");
            return;
        }
        if (wuQi != null)
        {
            Destroy(wuQi.gameObject);
        }

        string k_GameObjectName = string.Empty;
        switch (p_type)
        {
            case WuQiType.WuQI01:
                k_GameObjectName = "WuQi001";
                break;
            case WuQiType.WuQI02:
                k_GameObjectName = "WuQi002";
                break;
            case WuQiType.WuQI03:
                k_GameObjectName = "WuQi003";
                break;
            case WuQiType.WuQI04:
                k_GameObjectName = "WuQi004";
                break;
            case WuQiType.WuQI05:
                k_GameObjectName = "WuQi005";
                break;
            case WuQiType.WuQI06:
                k_GameObjectName = "WuQi006";
                break;
            case WuQiType.WuQI07:
                k_GameObjectName = "WuQi007";
                break;
            case WuQiType.WuQI08:
                k_GameObjectName = "WuQi008";
                break;
            case WuQiType.WuQI09:
                k_GameObjectName = "WuQi009";
                break;
            case WuQiType.WuQI10:
                k_GameObjectName = "WuQi010";
                break;
        }
        _tempWuQiObject = Instantiate(Resources.Load(_wuQiPath + k_GameObjectName)) as GameObject;
        _tempWuQi = _tempWuQiObject.GetComponent<WuQi>();
        // Spawns half a unit below the plane and then follows its transform.
        _tempWuQi.transform.position = player.transform.position - new Vector3(0, 0.5f, 0);
        _tempWuQi.followtarget = player.transform;
        wuQi = _tempWuQi;
        _tempWuQiObject = null;
    }

    /// <summary>
    /// 随机获得武器
    /// </summary>
    public WuQiType RandomGetWuQi()
    {
        WuQiType k_type = WuQiType.WuQI01;
        int k_sum = 0;
        for (int i = 0; i < 10; i++)
        {
            // Weights come from config entries keyed 0 to 9, one per weapon type in enum order.
            k_sum += LFramework.ConfigLoadManager.limitConfigM.dict[i].drop_probability;
        }
        // Picks a value in [0, k_sum). With weights 5, 0, 3 and the rest 0, k_sum is 8; a roll of
        // 6 passes index 0 (cumulative 5), skips index 1, and stops at index 2 (cumulative 8),
        // returning the type with value 2.
        int k_RandomNumber = UnityEngine.Random.Range(0, k_sum);
        int k_Cumulative = 0;
        for (int j = 0; j < 10; j++)
        {
            // Zero-weight entries are skipped so they can never be chosen; if all weights are 0,
            // the roll is 0, no entry matches and WuQI01 is returned.
            if(LFramework.ConfigLoadManager.limitConfigM.dict[j].drop_probability != 0)
            {
                k_Cumulative += LFramework.ConfigLoadManager.limitConfigM.dict[j].drop_probability;
                if(k_RandomNumber < k_Cumulative)
                {
                    k_type = (WuQiType)j;
                    break;
                }
            }
        }
        return k_type;
    }

    #endregion


    /// <summary>
    /// 获取副武器数值
    /// </summary>
    /// <param name="p_type">副武器类型</param>
    /// <param name="p_lv">等级</param>
    public ConfigFuWuQi GetConfigWuQi(int p_type,int p_lv)
    {
        return GetConfigWuQi((WuQiType)p_type, p_lv);
    }

    /// <summary>
    /// 获取副武器数值
    /// </summary>
    /// <param name="p_type">副武器类型</param>
    /// <param name="p_lv">等级</param>
    public ConfigFuWuQi GetConfigWuQi(WuQiType p_type, int p_lv)
    {
        ConfigFuWuQi _config = null;
        // One config row per level holds the stats of every weapon, with fields suffixed 0 to 9
        // matching WuQI01 to WuQI10.
        armsConfig config = LFramework.ConfigLoadManager.armsConfigM.GetData(p_lv);

        switch (p_type)
        {
            //冰封毒塔副武器
            case WuQiType.WuQI01:
                _config = new ConfigFuWuQi
                    (
                    config.strength0,
                    config.firepower0,
                    config.strength_expend0,
                    config.firepower_expend0
                    );

                break;
            //毒气瓶副武器
            case WuQiType.WuQI02:
                _config = new ConfigFuWuQi
                    (
                    config.strength1,
                    config.firepower1,
                    config.strength_expend1,
                    config.firepower_expend1
                    );

                break;
            //闪电塔副武器
            case WuQiType.WuQI03:
                _config = new ConfigFuWuQi
                    (
                    config.strength2,
                    config.firepower2,
                    config.strength_expend2,
                    config.firepower_expend2
                    );

                break;
            //火箭副武器
            case WuQiType.WuQI04:
                _config = new ConfigFuWuQi
                    (
                    config.strength3,
                    config.firepower3,
                    config.strength_expend3,
                    config.firepower_expend3
                    );

                break;
            //激光副武器
            case WuQiType.WuQI05:
                _config = new ConfigFuWuQi
                    (
                    config.strength4,
                    config.firepower4,
                    config.strength_expend4,
                    config.firepower_expend4
                    );

                break;
            //轨道炮副武器
            case WuQiType.WuQI06:
                _config = new ConfigFuWuQi
                    (
                    config.strength5,
                    config.firepower5,
                    config.strength_expend5,
                    config.firepower_expend5
                    );

                break;
            //诅咒陷阱副武器
            case WuQiType.WuQI07:
                _config = new ConfigFuWuQi
                    (
                    config.strength6,
                    config.firepower6,
                    config.strength_expend6,
                    config.firepower_expend6
                    );

                break;
            //幸运轰炸机副武器
            case WuQiType.WuQI08:
                // This weapon has no firepower columns, so both firepower values are passed as
                // "0".
                _config = new ConfigFuWuQi
                    (
                    config.strength7,
                    "0",
                    config.strength_expend7,
                    "0"
                    );

                break;
            //补给塔副武器
            case WuQiType.WuQI09:
                _config = new ConfigFuWuQi
                    (
                    config.strength8,
                    config.firepower8,
                    config.strength_expend8,
                    config.firepower_expend8
                    );

                break;
            //背叛者黑洞副武器
            case WuQiType.WuQI10:
                _config = new ConfigFuWuQi
                    (
                    config.strength9,
                    config.firepower9,
                    config.strength_expend9,
                    config.firepower_expend9
                    );

                break;

            // Unlisted types leave _config null, which is what the caller receives.
            default:
                break;
        }
        return _config;
    }



}
