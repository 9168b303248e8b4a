/*
 * Controls a player plane in a Unity scene: a lead plane steered by touch drag or arrow-key axes,
 * or a plane of another PlayerType that follows the lead while the ZhaoHuanDuiYou prop is held.
 * Shooting goes through a UbhShotCtrl and a child UbhNwayShot, both looked up in Start. SetShot
 * resets the move target and, when enabling, re-reads bullet count and delay before starting the
 * routine. Update acts only while LevelManager reports leveling, and collisions pass through
 * HitCheck to release enemy bullets, collect props and report hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : UbhMonoBehaviour
{
    public static Player Instance;

    #region NAME
    public const string NAME_ENEMY_BULLET = "EnemyBullet";
    #endregion

    #region Common
    // 入力（キーボードの矢印キー）
    private const string AXIS_HORIZONTAL = "Horizontal";
    private const string AXIS_VERTICAL = "Vertical";
    private Vector2 m_tempVector2 = Vector2.zero;

    #endregion

    /// <summary>
    /// Backing value for the read-only hp property; nothing in this class changes it.
    /// </summary>
    public int _hp = 1;
    #region 飛行
    public PlayerType type;
    public PlayerUIAnimation uiAnimation;

    //生命次数
    public int hp
    {
        get
        {
            return _hp;
        }
    }
    public GameObject bulletType_normal;
    public GameObject bulletType_qiangHua;
    public GameObject bulletType_gold;
    public GameObject bulletType_double;

    //三角飛機死亡动画
    public GameObject sanJiao_death;
    //三角飞机存活
    public GameObject sanJiao_alive;
    //无敌动画
    public GameObject wuAnimation;
    //生命值值
    public GameObject hpBody;


    /// <summary>
    /// _moveSpeed is the live speed in world units per second used by MoveTowards; it switches
    /// between the normal 40 and the limited 5.
    /// </summary>
    private float _moveSpeed = 40;
    private float _moveSpeed_normal = 40;
    private float _moveSpeed_limit = 5;

    public bool firstTouch = true;

    /// <summary>
    /// Enemies currently slowing the plane; the speed stays limited while this holds at least one
    /// entry.
    /// </summary>
    private List<Enemy> _limitEnemys = new List<Enemy>();
    public void AddSpeedLimit(Enemy p_enemy)
    {
        // The check runs before the add, so the speed drops only when the first enemy arrives;
        // adding an enemy already in the list changes nothing.
        if (_limitEnemys.Count <= 0)
        {
            _moveSpeed = _moveSpeed_limit;
        }
        if (!_limitEnemys.Contains(p_enemy))
        {
            _limitEnemys.Add(p_enemy);
        }
    }
    public void RemoveSpeedLimit(Enemy p_enemy)
    {
        if (_limitEnemys.Contains(p_enemy))
        {
            _limitEnemys.Remove(p_enemy);
        }
        // Restores normal speed once the last limiter is gone; this also runs when the removed
        // enemy was never in the list and the list is empty.
        if (_limitEnemys.Count <= 0)
        {
            _moveSpeed = _moveSpeed_normal;
        }
    }
    public void Init()
    {
        RefreshBulletColor();
    }

    private UbhShotCtrl _shotCtrl = null;
    private UbhNwayShot _shot = null;
    //子弹的颜色
    public void SetShot(bool p_active)
    {
        if (_shotCtrl != null)
        {
            // Resetting the target to the current position stops the plane sliding toward a stale
            // drag target when shooting restarts.
            _targetPos = transform.position;
            RefreshBulletColor();
            firstTouch = true;
            if (p_active)
            {
                RefreshShotSpeed();
                _shotCtrl.StartShotRoutine();
            }
            else
            {
                _shotCtrl.StopShotRoutine();
            }
        }
    }

    public void RefreshBulletColor()
    {
        if (_shot != null)
        {
            // Both props give the double prefab; otherwise HuoLi_QiangHua is checked before
            // DianShiChengJin, and with neither the normal prefab is used.
            if (PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua)&& PropManager.Instance.ContainProp(PropType.DianShiChengJin))
            {
                _shot.m_bulletPrefab = bulletType_double;
            }
            else if (PropManager.Instance.ContainProp(PropType.HuoLi_QiangHua))
            {
                _shot.m_bulletPrefab = bulletType_qiangHua;
            }
            else if (PropManager.Instance.ContainProp(PropType.DianShiChengJin))
            {
                _shot.m_bulletPrefab = bulletType_gold;
            }
            else
            {
                _shot.m_bulletPrefab = bulletType_normal;
            }
        }
    }
    //子弹的速度
    public void RefreshShotSpeed()
    {
        PlayerConfig data = LFramework.ConfigLoadManager.playerConfig.GetData(GameDataManager.Instance.gameData.PLAYER_SHOTSPEED_LV);
        // 飓风加成 攻速提升
         int bulletNum = data.bulletCount * (!PropManager.Instance.ContainProp(PropType.ShotSpeed_FanBei) ? 1 : 2 + PropManager.Instance.fanBei_count_shotSpeed);
        _shot.m_bulletNum = bulletNum;
        _shot.m_wayNum = bulletNum;
        // The delay after each volley is the reciprocal of shotSpeed, so a shotSpeed of 4 gives
        // 0.25 seconds between volleys.
        _shotCtrl.m_shotList[0].m_afterDelay = 1f / data.shotSpeed;
    }
    #endregion
    void Start()
    {
        Instance = this;

        // The shot component sits on a child object looked up by name, while the controller is on
        // this object; both must exist before SetShot or RefreshShotSpeed does anything useful.
        _shot = transform.Find("5WayShot").GetComponent<UbhNwayShot>();
        _shotCtrl = transform.GetComponent<UbhShotCtrl>();
        SetHitAnimation(false);
    }


    //死亡动画
    public void SetHitAnimation(bool p_play)
    {
        if (type == PlayerType.Player1)
        {
            if (p_play == false)
            {
                sanJiao_alive.SetActive(true);
                sanJiao_death.SetActive(false);
            }
            else
            {
                sanJiao_alive.SetActive(false);
                sanJiao_death.SetActive(true);
            }
        }
    }

    void Update()
    {
        if (LevelManager.Instance.leveling)
        {
            // For the lead plane, movement is frozen whenever its shot controller exists and is
            // not shooting.
            if(_shotCtrl != null)if (!_shotCtrl.shooting && type == PlayerType.Player1)return;
            if (type == PlayerType.Player1)
            {
                if (UbhUtil.IsMobilePlatform())
                {
                    TouchMove();
                }
                else
                {
                    KeyMove();
                }
                // Eases toward _targetPos, which only touch dragging and SetShot assign; key input
                // moves the transform directly in Move before this runs.
                transform.position = Vector3.MoveTowards(transform.position, _targetPos, _moveSpeed * Time.deltaTime);
            }
            else
            {
                // A plane of any other type stays idle unless the prop is held; it then makes sure
                // it is shooting and chases the lead plane.
                if (PropManager.Instance.ContainProp(PropType.ZhaoHuanDuiYou))
                {
                    if (_shotCtrl != null)
                    {
                        if (!_shotCtrl.shooting) 
                           SetShot(true);
                    }
                    _targetPos = PlayerManager.Instance.player.transform.position;
                    float d = Vector3.Distance(transform.position, _targetPos);
                    // Beyond 4 units it moves at full speed; between 2 and 4 it moves at twice the
                    // distance per second, so at 3 units it moves 6 units per second; within 2
                    // units it holds still.
                    if (d > 4)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, _targetPos, _moveSpeed * Time.deltaTime);
                    }
                    else if (d > 2)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, _targetPos, d * 2 * Time.deltaTime);
                    }
                }
            }
        }
    }
    private void KeyMove()
    {
        m_tempVector2.x = Input.GetAxisRaw(AXIS_HORIZONTAL);
        m_tempVector2.y = Input.GetAxisRaw(AXIS_VERTICAL);
        // Normalizing keeps diagonal input from moving faster than a single axis.
        Move(m_tempVector2.normalized);
    }

    private float m_lastXpos = 0;
    private float m_lastYpos = 0;

    private bool m_isTouch = false;

    private void TouchMove()
    {
        float k_X = 0;
        float k_Y = 0;
        if (Input.GetMouseButtonDown(0))
        {
            //当点击螢幕的时候,点击开始界面的“测试按钮”UI会消失不见
            if(UIMananger.Instance.view_gameBlack.activeSelf)
                UIMananger.Instance.view_gameBlack.SetActive(false);
            m_isTouch = true;
            Vector3 k_TouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Stores the offset from plane to finger at press time so dragging keeps that offset
            // instead of snapping the plane under the finger; since the camera depth cancels in
            // the subtraction, the target's z stays at the plane's z.
            _recordPlanePos = k_TouchPos - transform.position;
            k_X = k_TouchPos.x;
            k_Y = k_TouchPos.y;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 k_TouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            k_X = k_TouchPos.x;
            k_Y = k_TouchPos.y;
            if (m_isTouch)
            {
                m_tempVector2.x = (k_X - m_lastXpos) * 10;
                m_tempVector2.y = (k_Y - m_lastYpos) * 10;
                // The target is clamped to the world bounds held by God, so dragging past an edge
                // leaves the plane on the border.
                _targetPos = k_TouchPos - _recordPlanePos;
                _targetPos.x = Mathf.Clamp(_targetPos.x, God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x);
                _targetPos.y = Mathf.Clamp(_targetPos.y, God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The game-black view appears on release only during a level, not on the first release
            // after SetShot, and not while time is paused.
            if (LevelManager.Instance.leveling && !firstTouch && Time.timeScale != 0)
            {
                UIMananger.Instance.view_gameBlack.SetActive(true);
            }
            firstTouch = false;
            m_isTouch = false;
        }
        // These hold 0 on frames with no button activity, since k_X and k_Y start at 0.
        m_lastXpos = k_X;
        m_lastYpos = k_Y;
    }


    private Vector3 _recordPlanePos = Vector3.zero;

    private void Move(Vector2 direction)
    {
        Vector2 vector2 = transform.position;

        // Fixed key speed of 8 units per second, independent of _moveSpeed and of any speed limit.
        vector2 += direction * 8 * Time.deltaTime;

        vector2.x = Mathf.Clamp(vector2.x, God.Instance.MIN_WORLD.x, God.Instance.MAX_WORLD.x);
        vector2.y = Mathf.Clamp(vector2.y, God.Instance.MIN_WORLD.y, God.Instance.MAX_WORLD.y);
        transform.position = vector2;
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        HitCheck(c.transform);
    }
    private void OnTriggerEnter(Collider c)
    {
        HitCheck(c.transform);
    }

    private void HitCheck(Transform colTrans)
    {
        string k_Name = colTrans.name;
        // Outside a level only prop pickups are handled; every other collision is ignored.
        if (!LevelManager.Instance.leveling)
            if (!k_Name.Contains("Prop"))
                return;
        if (k_Name.Contains(NAME_ENEMY_BULLET))
        {
            // The colliding object's parent carries the UbhBullet, which is handed back to the
            // shared pool.
            UbhBullet k_Bullet = colTrans.parent.GetComponent<UbhBullet>();
            UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(k_Bullet, false);
        }
        else if (k_Name.Contains("Prop"))
        {
            AudioManager.Instance.Play("Prop", null);
            EffectManager.Instance.Play("MagicNovaBlue", transform.position);
            _tempProp = colTrans.GetComponent<Prop>();
            _tempProp.Recycle();
            if (_tempProp.type == PropType.Box)
            {
                // A box counts only while no box has been taken yet in the level.
                if (LevelManager.Instance.get_box_count < 1)
                {
                    LevelManager.Instance.AddBox();
                }
            }
            else
            {
                // Non-box props are recycled on contact but only granted during a level.
                if (LevelManager.Instance.leveling)
                {
                    PropManager.Instance.GetProp(_tempProp.type);
                }
            }
            _tempProp = null;
        }

        // Every name containing NAME_ENEMY_BULLET also contains "Enemy", so an enemy bullet hit
        // both releases the bullet above and reaches this check.
        if (k_Name.Contains("Enemy"))
        {
            // An active wuAnimation object acts as invulnerability: hits are ignored while it is
            // shown.
            if(wuAnimation.activeSelf==false)
            LevelManager.Instance.HitPlayer();
        }
    }
    private Vector3 _targetPos = Vector3.zero;

    //复活无敌
    public void Revive()
    {
        wuAnimation.SetActive(true);
        // Invulnerability lasts 5 seconds before EndReviveEffect hides it.
        Invoke("EndReviveEffect", 5);
    }

    public void EndReviveEffect()
    {
        wuAnimation.SetActive(false);
        // Resets the sprite to opaque white so the next revive starts from full color.
        wuAnimation.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }
    private Prop _tempProp = null;

}
