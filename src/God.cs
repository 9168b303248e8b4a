/*
 * Sets up the game at scene start and acts as a shared service point. Awake fixes input and frame
 * settings and builds four trigger borders just outside the camera view. It then registers itself
 * as the static instance, attaches the manager components and loads local config. Last, it starts
 * background music and creates the first player. It also formats big numbers with unit suffixes
 * and picks localized text by system language.
 */
using UnityEngine;
using UnityEngine.UI;
using BigNumber;

public class God : MonoBehaviourBase
{

    public const string NAME_ENEMY_BULLET = "EnemyBullet";
    public const string NAME_PLAYER_BULLET = "PlayerBullet";
    public const string NAME_WUQI_BULLET = "WuQiBullet";

    public const string NAME_ENEMY = "Enemy";
    public const string NAME_PLAYER = "Player";

    /// <summary>
    /// Viewport corners, turned into world points in Awake to find the visible area.
    /// </summary>
    readonly Vector2 VIEW_PORT_LEFT_BOTTOM = new Vector2(0f, 0f);
    readonly Vector2 VIEW_PORT_RIGHT_TOP = new Vector2(1f, 1f);
    public readonly string BORDER_UP = "borderUp";
    public readonly string BORDER_DOWN = "borderDown";
    public readonly string BORDER_LEFT = "borderLeft";
    public readonly string BORDER_RIGHT = "borderRight";

    public Vector2 MIN_WORLD = Vector2.zero;
    /// <summary>
    /// Declared as Vector3 but only its x and y are read for the border layout.
    /// </summary>
    public Vector3 MAX_WORLD = Vector2.zero;

    static God _instance;
    public static God Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// A short-lived flag: any write also schedules ShakeEnd, so it reads true for about 0.1
    /// seconds after being set to true.
    /// </summary>
    bool _shakeing = false;
    public bool shakeing
    {
        get { return _shakeing; }
        set
        {
            _shakeing = value;
            // Invoke calls by method name, so renaming ShakeEnd silently breaks the reset.
            Invoke("ShakeEnd", 0.1f);
        }
    }
    void ShakeEnd()
    {
        _shakeing = false;
    }

    void Awake()
    {
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        Application.runInBackground = true;

        // Must run after Camera.main exists; the borders below are laid out from these two points.
        MIN_WORLD = Camera.main.ViewportToWorldPoint(VIEW_PORT_LEFT_BOTTOM);
        MAX_WORLD = Camera.main.ViewportToWorldPoint(VIEW_PORT_RIGHT_TOP);
        GameObject go = null;
        BoxCollider2D bc = null;
        // Each border is 6 units thick and centred 3 units beyond its screen edge, so its inner
        // face lies exactly on the edge. Its length is twice the MAX_WORLD coordinate, which spans
        // the screen when the camera is centred on the origin.
        for (int i = 0; i < 4; i++)
        {
            go = new GameObject();
            // Each border gets a Border component and a trigger collider so crossing objects get
            // trigger callbacks instead of bouncing.
            go.AddComponent <Border>();
            bc = go.AddComponent<BoxCollider2D>();
            bc.isTrigger = true;
            switch (i)
            {
                case 0:
                    go.name = BORDER_UP;
                    bc.size = new Vector2(MAX_WORLD.x * 2, 6f);
                    go.transform.SetPositionY(MAX_WORLD.y + 3);
                    break;
                case 1:
                    go.name = BORDER_DOWN;
                    bc.size = new Vector2(MAX_WORLD.x * 2, 6f);
                    go.transform.SetPositionY(MIN_WORLD.y - 3);
                    break;
                case 2:
                    go.name = BORDER_LEFT;
                    bc.size = new Vector2(6f, MAX_WORLD.y * 2);
                    go.transform.SetPositionX(MIN_WORLD.x - 3);
                    break;
                case 3:
                    go.name = BORDER_RIGHT;
                    bc.size = new Vector2(6f, MAX_WORLD.y * 2);
                    go.transform.SetPositionX(MAX_WORLD.x + 3);
                    break;
            }
        }

        go = null;
        bc = null;

        // Set before the managers are added, so anything they do on creation can already reach
        // God.Instance.
        _instance = this;
        gameObject.AddComponent<AudioManager>();
        gameObject.AddComponent<EffectManager>();
        gameObject.AddComponent<PropManager>();
        gameObject.AddComponent<EnemyManager>();
        gameObject.AddComponent<PlayerManager>();
        gameObject.AddComponent<GameDataManager>();
        gameObject.AddComponent<LevelManager>();
        gameObject.AddComponent<ScorePromptMgr>();
        
        // Config loads after the managers exist and before the player is created, so config reads
        // below find loaded data.
        LFramework.ConfigLoadManager.LoadLocalConfig();
        
        //bgmusic
        AudioManager.Instance.PlayBG("bgmusic");
        // Needs the player and audio managers added above; reordering these calls would reach
        // managers that are not yet attached.
        PlayerManager.Instance.Create(PlayerType.Player1, PlayerUIAnimation.POSITION_PLAYER_INIT);
        PlayerManager.Instance.player.uiAnimation.SetAnimation(PlayerUIAnimationType.normal);
        PlayerManager.Instance.RefreshWuQi();
    }

    public void PauseAnimation()
    {

    }

    void PauseAnimationStop()
    {
    }

    BigInteger _bigY = new BigInteger("1000000000000000000000000");
    BigInteger _bigZ = new BigInteger("1000000000000000000000");
    BigInteger _bigE = new BigInteger("1000000000000000000");
    BigInteger _bigP = new BigInteger("1000000000000000");
    BigInteger _bigT = new BigInteger("1000000000000");
    BigInteger _bigB = new BigInteger("1000000000");
    BigInteger _bigM = new BigInteger("1000000");
    BigInteger _bigK = new BigInteger("1000");
    /// <summary>
    /// Picks the suffix from the digit count, keeps the whole part and adds one truncated decimal
    /// digit. Example: 1234 has 4 digits, giving 1234/1000 = 1 and (234)/100 = 2, so "1.2K".
    /// Numbers under 1000 are returned as plain digits.
    /// </summary>
    public string BigIntToString(BigInteger  p_num)
    {
            int len = p_num.ToString().Length;
            if (len >= 25)
        {
            // The decimal is the remainder divided by a tenth of the unit, which always yields a
            // single digit from 0 to 9.
            return string.Format("{0}.{1}Y", p_num / _bigY, (p_num % (_bigY)) / (_bigY / 10));
        }
        else if (len >= 22)
        {
            return string.Format("{0}.{1}Z", p_num / _bigZ, (p_num % (_bigZ)) / (_bigZ / 10));
        }
        else if (len >= 19)
        {
            return string.Format("{0}.{1}E", p_num / _bigE, (p_num % (_bigE)) / (_bigE / 10));
        }
        else if (len >= 16)
        {
            return string.Format("{0}.{1}P", p_num / _bigP, (p_num % (_bigP)) / (_bigP / 10));
        }
        else if (len >= 13)
        {
            return string.Format("{0}.{1}T", p_num / _bigT, (p_num % (_bigT)) / (_bigT / 10));
        }
        else if (len >= 10)
        {
            return string.Format("{0}.{1}B", p_num / _bigB, (p_num % (_bigB)) / (_bigB / 10));
        }
        else if (len >= 7)
        {
            return string.Format("{0}.{1}M", p_num / _bigM, (p_num % (_bigM)) / (_bigM / 10));
        }
        else if (len >= 4)
        {
            return string.Format("{0}.{1}K", p_num / _bigK, (p_num % (_bigK)) / (_bigK / 10));
        }
         else
         {
             return p_num.ToString();
         }
    }

    /// <summary>
    /// Chinese and ChineseSimplified share the simplified text, ChineseTraditional gets its own
    /// column, and every other language falls back to English.
    /// </summary>
    public string GetString(int p_id)
    {
        StringConfig config = LFramework.ConfigLoadManager.stringConfig.GetData(p_id);
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
                return config.chinese_text;
            case SystemLanguage.ChineseSimplified:
                return config.chinese_text;
            case SystemLanguage.ChineseTraditional:
                return config.traditionalchinese_text;
            default:
                return config.english_text;
        }
    }

    void Update()
    {
        
    }
}
