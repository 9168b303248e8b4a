/*
 * Runs one pooled enemy in a 2D scene. Set configures type, size level, hit points and direction,
 * and the first time it also calls Init to cache child transforms and hook trigger listeners.
 * Update moves, bounces and spins a free enemy each frame, while the trigger callbacks apply
 * bullet damage, track nearby enemies and the player, and attach other enemies to star points.
 * Hurt lowers hit points through SetHp; at zero it splits the enemy or drops gold, may drop a
 * random prop and hands the object back to EnemyManager. Coroutines started in Set add
 * type-specific behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BigNumber;
using UnityEngine.UI;

/// <summary>
/// Set calls Init only while _bodyP is null, so the same object can be configured again after
/// EnemyManager.Recycle. Any state not reset by Set or OnDisable carries over between lives.
/// </summary>
public class Enemy : MonoBehaviourBase
{
    /// <summary>
    /// 玩家子弹标签 ( GameObject.name 包含值 )
    /// </summary>
    public const string NAME_PLAYER_BULLET = "PlayerBullet";

    /// <summary>
    /// These are child names that Init looks up. Body, ornament and text sit under the "p" child,
    /// while warning sits directly under the root.
    /// </summary>
    private readonly string NAME_BODY = "body";
    private readonly string NAME_ORNAMENT = "ornament";
    private readonly string NAME_TEXT = "text";
    private readonly string NAME_WARNING = "warning";

    private EnemyType _type;
    /// <summary>
    /// SetHp is the only writer of this field, which keeps the label and the visible body sprite in
    /// step with it.
    /// </summary>
    private BigInteger _hp;
    /// <summary>
    /// This holds the starting hit points given to Set, raised to 1 if not positive. It scales
    /// healing in HPRecycle and the hit points of enemies spawned on death.
    /// </summary>
    private BigInteger _maxHp;
    /// <summary>
    /// Set gives scales for size levels 1 to 5, and each death above level 1 spawns copies one
    /// level lower.
    /// </summary>
    private int _bigLv;
    /// <summary>
    /// This is the 1-based index into _bodys of the visible body. Set zeroes it so that the next
    /// SetHp always selects a body, because CheckColorLv never returns 0.
    /// </summary>
    private int _colorLv = 0;
    /// <summary>
    /// This is the speed Set computed for the size level. Hits drop _moveSpeed below it and
    /// DisAnimator restores _moveSpeed from it.
    /// </summary>
    private float _moveSpeedRecord;
    private float _moveSpeed = 7f;
    /// <summary>
    /// Set overwrites these public values on every call, and Update reads only the private copies
    /// below.
    /// </summary>
    public float rotSpeedA = 50f;
    public float rotSpeedB = 50f;
    private float _rotSpeedA;
    private float _rotSpeedB;
    /// <summary>
    /// Translate moves the object in its own space by this vector, so its length scales the speed
    /// too.
    /// </summary>
    Vector3 _direction = Vector3.zero;
    /// <summary>
    /// This is the amplitude of the camera shake on a kill.
    /// </summary>
    Vector3 _shakeValue = new Vector3(0.05f, 0.05f, 0.05f);

    /// <summary>
    /// This animator on "p" is switched on for 0.1 s after each bullet hit.
    /// </summary>
    Animator _animator = null;

    /// <summary>
    /// This animator on the body is enabled only during Enemy07Split's 3 s pause.
    /// </summary>
    Animator _animator_skill = null;

    Text _text = null;

    Transform _bodyP = null;

    Transform _ornament = null;

    Transform _warning = null;
    /// <summary>
    /// This is the warning circle's radius in collider units, passed as the length of the lines
    /// drawn to neighbours or the player.
    /// </summary>
    float _warningDistance = 0;

    /// <summary>
    /// This body child is named "Enemy", which is the name other enemies' triggers test for.
    /// WarningTriggerEnter reads the Enemy component from that collider's direct parent.
    /// </summary>
    Transform _bodyCollider = null;


    Transform _objP = null;
    Transform _bomb_self = null;
    /// <summary>
    /// Star points live under the ornament, so they turn with it. Init hooks them only when
    /// startPoint01 exists.
    /// </summary>
    Transform _startPoint01 = null;
    Transform _startPoint02 = null;
    Transform _startPoint03 = null;
    Transform _startPoint04 = null;
    Transform _startPoint05 = null;

    /// <summary>
    /// While this enemy is parented, Update places it on this point instead of moving it.
    /// </summary>
    public Transform followTarget = null;
    /// <summary>
    /// When this is set, Update steers toward it every frame. Set clears it.
    /// </summary>
    public Transform blackHole = null;

    /// <summary>
    /// This list holds one child per colour level. SetColor indexes it with _colorLv - 1, so it
    /// needs a child for every level CheckColorLv can return.
    /// </summary>
    private List<Transform> _bodys = new List<Transform>();

    /// <summary>
    /// This list holds enemies currently inside the warning circle, which Enemy02 heals.
    /// </summary>
    private List<Enemy> _warningEnemy = new List<Enemy>();

    /// <summary>
    /// This list holds enemies attached to star points. Hurt releases them when this enemy dies.
    /// </summary>
    private List<Enemy> _enemys_connect = new List<Enemy>();

    /// <summary>
    /// Enemy09Star sets this 2 s after Set, and OnDisable clears it.
    /// </summary>
    private bool _starEnable = false;

    /// <summary>
    /// 怪物类型
    /// </summary>
    public EnemyType type { get { return _type; } }

    /// <summary>
    /// 怪物当前血量
    /// </summary>
    public BigInteger hp { get { return _hp; } }

    /// <summary>
    /// This is cached when the player enters the warning circle and cleared when it exits.
    /// </summary>
    private Player _player = null;

    /// <summary>
    /// This holds the size-level scale before any prop scaling.
    /// </summary>
    private float _bigRecord = 0;

    /// <summary>
    /// Init runs once per object and caches child transforms, so the child layout it looks up must
    /// exist. It reads _type to order the ornament, which is why Set assigns the type first. Body
    /// sprites get p_layer, the ornament one below or one above depending on type, and the label
    /// canvas two above.
    /// </summary>
    void Init(int p_layer)
    {
        Transform objP = _objP = transform.Find("p");
        _animator = objP.GetComponent<Animator>();
        // The animator starts disabled, and hits enable it briefly.
        _animator.enabled = false;

        _bodyP = objP.Find(NAME_BODY);
        _animator_skill = _bodyP.GetComponent<Animator>();

        _text = objP.Find(NAME_TEXT).GetComponentInChildren<Text>();

        _ornament = objP.Find(NAME_ORNAMENT);




        _warning = transform.Find(NAME_WARNING);
        _warningDistance = _warning.GetComponent<CircleCollider2D>().radius;

        _bodyCollider = transform.Find("Enemy");

        _bomb_self = transform.Find("enemy08_bomb_effect");

        _startPoint01 = _ornament.Find("startPoint01");
        _startPoint02 = _ornament.Find("startPoint02");
        _startPoint03 = _ornament.Find("startPoint03");
        _startPoint04 = _ornament.Find("startPoint04");
        _startPoint05 = _ornament.Find("startPoint05");

        // The colliders live on children, so a listener on each child forwards its trigger
        // callbacks to this object.
        Trigger2DEventListener warning = Trigger2DEventListener.Get(_warning.gameObject);
        warning.mTriggerEnter += WarningTriggerEnter;
        warning.mTriggerExit += WarningTriggerExit;

        Trigger2DEventListener body = Trigger2DEventListener.Get(_bodyCollider.gameObject);
        body.mTriggerEnter += BodyOnTriggerEnter2D;

        // Only the first star point is checked; when it exists, the other four are used without
        // checks.
        if (_startPoint01 != null)
        {
            Trigger2DEventListener startPoint01 = Trigger2DEventListener.Get(_startPoint01.gameObject);
            startPoint01.mTriggerEnter += StarPoint01TrigggerEnter;

            Trigger2DEventListener point02 = Trigger2DEventListener.Get(_startPoint02.gameObject);
            point02.mTriggerEnter += StarPoint02TrigggerEnter;

            Trigger2DEventListener point03 = Trigger2DEventListener.Get(_startPoint03.gameObject);
            point03.mTriggerEnter += StarPoint03TrigggerEnter;

            Trigger2DEventListener point04 = Trigger2DEventListener.Get(_startPoint04.gameObject);
            point04.mTriggerEnter += StarPoint04TrigggerEnter;

            Trigger2DEventListener point05 = Trigger2DEventListener.Get(_startPoint05.gameObject);
            point05.mTriggerEnter += StarPoint05TrigggerEnter;
        }


        // Body children are added in child order, so child i is the sprite for colour level i + 1.
        for (int i = 0; i < _bodyP.childCount; i++)
        {
            _bodys.Add(_bodyP.GetChild(i));
            _bodys[i].GetComponent<SpriteRenderer>().sortingOrder = p_layer;
        }

        // For these types the ornament draws behind the body; for all others it draws in front.
        if (_type == EnemyType.Enemy03 || _type == EnemyType.Enemy11 || _type == EnemyType.Enemy04 || _type == EnemyType.Enemy05 || _type == EnemyType.Enemy08)
        {
            _ornament.GetComponent<SpriteRenderer>().sortingOrder = p_layer - 1;
        }
        else
        {
            _ornament.GetComponent<SpriteRenderer>().sortingOrder = p_layer + 1;
        }

        _text.GetComponentInParent<Canvas>().sortingOrder = p_layer + 2;
        // Because Init runs once, this subscription is made once per object, and the scale is
        // reapplied whenever PropManager raises the event.
        PropManager.Instance.event_prop_direnBianDa += CheckProp_big;
    }

   
    /// <summary>
    /// This applies the size prop on top of _bigRecord. For example, at level 2 _bigRecord is 0.5,
    /// so the enemy becomes 0.75 with EnemyBodyx2 held and 0.5 without.
    /// </summary>
    void CheckProp_big()
    {
        if (PropManager.Instance.ContainProp(PropType.EnemyBodyx2))
        {
            transform.localScale = new Vector3(_bigRecord * 1.5f, _bigRecord * 1.5f, _bigRecord * 1.5f);
        }
        else
        {
            transform.localScale = new Vector3(_bigRecord, _bigRecord, _bigRecord);
        }
    }
    /// <summary>
    /// Zeroing _direction lets the next Set take its new direction. StopAllCoroutines ends the
    /// per-type loops, which otherwise never finish.
    /// </summary>
    void OnDisable()
    {   
        _direction = Vector3.zero;
        _enemys_connect.Clear();
        _starEnable = false;
        StopAllCoroutines();
    }
    /// <summary>
    /// A free enemy (one with no parent) bounces, moves and spins. An enemy attached to a star
    /// point is carried by that point instead.
    /// </summary>
    void Update()
    {
        if (transform.parent == null)
        {
            // The cached follow collider is dropped once the enemy is free, so the next attachment
            // fetches it again.
            if (_followCollider != null)
            {
                _followCollider = null;
            }
            //左右反弹
            if (transform.position.x < God.Instance.MIN_WORLD.x)
            {
                // Forcing the sign instead of negating keeps the enemy from flipping back and
                // forth while it is still past the edge.
                _direction.x = Mathf.Abs(_direction.x);
            }
            if (transform.position.x > God.Instance.MAX_WORLD.x)
            {
                _direction.x = -Mathf.Abs(_direction.x);
            }
            // Only the top edge bounces; leaving through the bottom is handled by the wrap below.
            if (transform.position.y > God.Instance.MAX_WORLD.y)
            {
                _direction.y = -Mathf.Abs(_direction.y);
            }

            // Hits from 009 bullets set _moveStop for 0.5 s.
            if (!_moveStop)
            {
                // Hits from 008 bullets set _moveTemptation for 1 s. While it is set, y is forced
                // upward and movement halts once the enemy reaches MAX_WORLD.y.
                if (_moveTemptation)
                {
                    //只往上走
                    if (transform.position.y < God.Instance.MAX_WORLD.y)
                    {
                        _direction.Set(_direction.x, Mathf.Abs(_direction.y), _direction.z);
                        // Holding DiRenJiaSu multiplies speed by 1.4; for example, a speed of 3
                        // becomes 4.2 per unit length of _direction.
                        transform.Translate(_direction * _moveSpeed * (PropManager.Instance.ContainProp(PropType.DiRenJiaSu) ? 1.4f : 1f) * Time.deltaTime);
                    }
                }
                else
                {
                    //直走
                    transform.Translate(_direction * _moveSpeed * (PropManager.Instance.ContainProp(PropType.DiRenJiaSu) ? 1.4f : 1f) * Time.deltaTime);
                }
            }

            //超出设定范围则回到上方
            if (transform.position.y < God.Instance.MIN_WORLD.y - 2)
            {
                // The wrap puts the enemy 2 above the top, so on the next frame the top bounce
                // turns y downward and it falls back in.
                transform.SetPositionY(God.Instance.MAX_WORLD.y + 2);
            }

            // The ornament always spins, and the body spins only for types given a non-zero
            // _rotSpeedB.
            _ornament.Rotate(Vector3.forward * _rotSpeedA * Time.deltaTime);
            if (_rotSpeedB != 0)
            {
                _bodyP.Rotate(Vector3.forward * _rotSpeedB * Time.deltaTime);
            }

            // Steering runs after the move, so the new direction takes effect next frame. It is
            // normalised, so the speed becomes exactly _moveSpeed. The black hole takes priority
            // over Enemy10's homing, and homing works only while _player is cached.
            if (blackHole != null)
            {
                _direction = Vector3.Normalize(blackHole.position - transform.position);
            }
            else if (_type == EnemyType.Enemy10 && _player != null)
            {
                _direction = Vector3.Normalize(_player.transform.position - transform.position);
            }

        }
        else
        {
            if (followTarget != null)
            {   
                if (_followCollider == null)
                {
                    _followCollider = _bodyCollider.GetComponent<CircleCollider2D>();
                }
                // The enemy sits on the point's up axis, one body radius out, scaled by its world
                // x scale. For example, radius 0.5 at lossy scale 0.6 puts it 0.3 units out.
                transform.position = followTarget.position + followTarget.up  * _followCollider.radius* transform.lossyScale.x;
            }
        }
    }

    /// <summary>
    /// This ends the hit reaction and restores speed from _moveSpeedRecord rather than a saved
    /// copy, so whatever that record holds at this moment wins.
    /// </summary>
    void DisAnimator()
    {
        _animator.enabled = false;
        _moveSpeed = _moveSpeedRecord;
    }

    /// <summary>
    /// Invoke calls this by name after a 009 hit.
    /// </summary>
    void ResetMoveStop()
    {
        _moveStop = false;
    }

    /// <summary>
    /// Invoke calls this by name after an 008 hit.
    /// </summary>
    void ResetMoveTemptation()
    {
        _moveTemptation = false;
    }

    /// <summary>
    /// Player bullets deal damage and briefly slow the enemy, and border colliders flip its
    /// direction. A dead enemy, with hit points at 0 or below, ignores all contacts, so a bullet
    /// touching an Enemy08 during its blast is neither counted nor released.
    /// </summary>
    void BodyOnTriggerEnter2D(Collider2D c)
    {
        if (_hp <= 0)
        {
            return;
        }

        if (c.name.Contains(NAME_PLAYER_BULLET))
        {
            // When recycle is true, the bullet goes back to the pool after the hit. Branches that
            // let it pass through or linger set it to false.
            bool recycle = true;

            if (c.name.Contains("WuQiBullet"))
            {
                // Damage for WuQiBullet comes from the ConfigFuWuQi for the selected FUWUQI_POOL
                // entry's type and atk level, not from player_atk. The number in the bullet's name
                // picks the branch.
                FuWuQiProperty t_property = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID];
                ConfigFuWuQi t_config = PlayerManager.Instance.GetConfigWuQi(t_property.PROPERTY_TYPE, t_property.PROPERTY_ATK_LV);
                BigInteger t_atk = new BigInteger(t_config.atk);
                // A 001 bullet passes through and turns the enemy's direction upward.
                if (c.name.Contains("001"))
                {
                    recycle = false;
                    Hurt(t_atk);
                    _direction.y = Mathf.Abs(_direction.y);
                }
                else if (c.name.Contains("002"))
                {
                    //播放特效与声音
                    EffectManager.Instance.Play("WuQi002Bomb", c.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(0f, 0.4f), 0f));
                    AudioManager.Instance.Play("WuQi002Bomb");

                    Hurt(t_atk);
                }
                else if (c.name.Contains("003"))
                {
                    AudioManager.Instance.Play("Sound_biubiulaser", null, 0.1f);
                    Hurt(t_atk);
                }
                else if (c.name.Contains("004"))
                {
                    Hurt(t_atk);
                }
                else if (c.name.Contains("005"))
                {
                    recycle = false;
                    // The 005, 008 and 009 branches give the bullet to DelayBulletRecyle and widen
                    // its collider, so it hits an area. recycle is false, so the bullet is not
                    // released here.
                    UbhBullet bullet = c.transform.GetComponentInParent<UbhBullet>();
                    DelayBulletRecyle.Get(bullet);
                    (c as CircleCollider2D).radius = 1.5f;
                    Hurt(t_atk);
                }
                else if (c.name.Contains("006"))
                {
                    // A 006 bullet only plays a sound: it deals no damage and is kept.
                    AudioManager.Instance.Play("Sound_spinportal");
                    recycle = false;
                }
                else if (c.name.Contains("008"))
                {
                    recycle = false;
                    UbhBullet bullet = c.transform.GetComponentInParent<UbhBullet>();
                    DelayBulletRecyle.Get(bullet);
                    (c as CircleCollider2D).radius = 2f;
                    Hurt(t_atk);

                    _moveTemptation = true;
                    // Restarting the timer means the effect ends one second after the latest 008
                    // hit, not after the first one.
                    if (IsInvoking("ResetMoveTemptation"))
                    {
                        CancelInvoke("ResetMoveTemptation");
                    }
                    Invoke("ResetMoveTemptation", 1);
                }
                else if (c.name.Contains("009"))
                {
                    recycle = false;
                    UbhBullet bullet = c.transform.GetComponentInParent<UbhBullet>();
                    DelayBulletRecyle.Get(bullet);
                    (c as CircleCollider2D).radius = 2f;
                    Hurt(t_atk);

                    // The 009 branch works the same way with _moveStop, which ends 0.5 s after the
                    // latest hit.
                    _moveStop = true;
                    if (IsInvoking("ResetMoveStop"))
                    {
                        CancelInvoke("ResetMoveStop");
                    }
                    Invoke("ResetMoveStop", 0.5f);
                }
            }
            else
            {
                // Ordinary player bullets hit for player_atk.
                Hurt(LevelManager.Instance.player_atk);
                // For a bullet positioned exactly at the origin, the hit effect and the
                // DianShiChengJin gold drop are skipped.
                if (c.transform.position != Vector3.zero)
                {
                    EffectManager.Instance.Play("MagicSwordHitBlue", c.transform.position + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(0f, 0.2f), 0f));

                    if (PropManager.Instance.ContainProp(PropType.DianShiChengJin))
                    {
                        GoldAnimation.Instance.CreateGold(c.transform.position, 1, 1);
                    }
                }
            }

            // GetComponentInParent finds the UbhBullet even when the collider sits on a child
            // object.
            UbhBullet outBullet = c.transform.GetComponentInParent<UbhBullet>();
            if (outBullet != null && recycle)
            {
                UbhObjectPool.instance.ReleaseBullet(outBullet);
            }

            AudioManager.Instance.Play("Laser_Shoot2_", null, 0.1f);
            if (!_animator.enabled)
            {
                _animator.enabled = true;
            }
            // Each hit sets speed to 70% of the record, for example 3 becomes 2.1. Cancelling the
            // pending restore first means steady fire keeps the enemy slowed until 0.1 s after the
            // last hit.
            _moveSpeed = _moveSpeedRecord * 0.7f;
            if (IsInvoking("DisAnimator"))
            {
                CancelInvoke("DisAnimator");
            }
            Invoke("DisAnimator", 0.1f);
        }

        // Borders are checked for every collider, bullet or not. Like Update, these checks force a
        // sign, so repeated contacts cannot undo the bounce.
        if (c.name.Contains(God.Instance.BORDER_LEFT))
        {
            _direction.Set(Mathf.Abs(_direction.x), _direction.y, _direction.z);
        }
        else if (c.name.Contains(God.Instance.BORDER_RIGHT))
        {
            _direction.Set(-Mathf.Abs(_direction.x), _direction.y, _direction.z);
        }
        else if (c.name.Contains(God.Instance.BORDER_UP))
        {
            _direction.Set(_direction.x, -Mathf.Abs(_direction.y), _direction.z);
        }

    }

    /// <summary>
    /// Only Enemy09 links enemies, and only once _starEnable is set. A free enemy touching a star
    /// point becomes a child, follows that point and is listed for release on death. The checks
    /// skip enemies already attached elsewhere, this enemy's own parent, itself and enemies already
    /// linked.
    /// </summary>
    void ConnectEnemy(Transform p_point, Collider2D p_other)
    {
        if (_type == EnemyType.Enemy09 && _starEnable)
        {
            if (p_other.name.Contains("Enemy"))
            {
                Enemy target = p_other.transform.GetComponentInParent<Enemy>();
                if (target != null && target.transform.parent == null && target.transform != transform.parent && target != this)
                {
                    if (!_enemys_connect.Contains(target))
                    {
                        _enemys_connect.Add(target);
                        // Giving the target a parent switches its Update into follow mode.
                        target.transform.parent = this.transform;

                        target.followTarget = p_point;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each star point forwards its contacts together with its own transform as the follow point.
    /// </summary>
    void StarPoint01TrigggerEnter(Collider2D c)
    {
        ConnectEnemy(_startPoint01, c);
    }
    void StarPoint02TrigggerEnter(Collider2D c)
    {
        ConnectEnemy(_startPoint02, c);
    }
    void StarPoint03TrigggerEnter(Collider2D c)
    {
        ConnectEnemy(_startPoint03, c);
    }
    void StarPoint04TrigggerEnter(Collider2D c)
    {
        ConnectEnemy(_startPoint04, c);
    }
    void StarPoint05TrigggerEnter(Collider2D c)
    {
        ConnectEnemy(_startPoint05, c);
    }

    /// <summary>
    /// Enemy bodies that enter are collected for Enemy02's healing, and Enemy02 also draws a line
    /// to each one. The player is cached; Enemy05 then draws a buff line to it and registers a
    /// speed limit on it.
    /// </summary>
    void WarningTriggerEnter(Collider2D c)
    {
        if (c.name.Contains("Enemy"))
        {

            _warningEnemy.Add(c.transform.parent.GetComponent<Enemy>());

            if (_type == EnemyType.Enemy02)
            {
                EnemyManager.Instance.CreateHpLine(this.transform, c.transform.parent, _warningDistance);
            }

        }
        else if (!c.name.Contains(NAME_PLAYER_BULLET) && c.name.Contains("Player"))
        {
            // Names containing PlayerBullet are excluded first, so only the player's own collider
            // is cached.
            if (_player == null)
            {
                _player = c.GetComponent<Player>();
            }
            if (_type == EnemyType.Enemy05)
            {
                if (_player != null)
                {
                    EnemyManager.Instance.CreateBuffLine(this.transform, _player.hpBody.transform, _warningDistance);
                    _player.AddSpeedLimit(this);
                }
            }
        }
    }

    /// <summary>
    /// This mirrors the enter handler. On player exit, Enemy05 lifts its speed limit before _player
    /// is forgotten.
    /// </summary>
    void WarningTriggerExit(Collider2D c)
    {
        if (c.name.Contains("Enemy"))
        {
            _warningEnemy.Remove(c.transform.parent.GetComponent<Enemy>());
        }
        else if (!c.name.Contains(NAME_PLAYER_BULLET) && c.name.Contains("Player"))
        {
            if (_type == EnemyType.Enemy05)
            {
                if (_player != null)
                {
                    _player.RemoveSpeedLimit(this);
                }
            }
            // Clearing _player also stops Enemy10's homing until the player enters again.
            _player = null;
        }
    }

    /// <summary>
    /// This heals by a share of the max hit points using integer division. For example, _maxHp 1000
    /// and p_ratio 200 heal 5 per call. The sum goes straight to SetHp.
    /// </summary>
    public void HPRecycle(int p_ratio)
    {
        SetHp(_hp + _maxHp / p_ratio);
    }

    /// <summary>
    /// This applies damage through SetHp. When hit points reach zero or below, the whole death
    /// sequence runs in this call: box drop, shake, split or gold, effects, unlinking, per-type
    /// cleanup, a random prop and recycling.
    /// </summary>
    public void Hurt(BigInteger p_hurt)
    {
        SetHp(_hp - p_hurt);

        if (_hp <= 0)
        {
            if (_bigLv == 5)
            {
                // A size-5 kill drops a Box only while get_box_count is below 1.
                if (LevelManager.Instance.get_box_count < 1)
                {
                    PropManager.Instance.Create(PropType.Box, transform.position);
                }
            }

            //如果没开震软就震动
            if (GameDataManager.Instance.gameData.SWITCH_SHOT_SHAKE == 0)
            {
                // The shared shakeing flag is set before shaking, so other kills do nothing here
                // while it stays true.
                if (!God.Instance.shakeing)
                {
                    God.Instance.shakeing = true;

                    //震动
                    if (_bigLv >= 4)
                    {
                        // Sizes 4 and 5 pass 50 to CSharpToJava and smaller sizes pass 25. Either
                        // way, a 0.1 s camera shake of _shakeValue follows.
                        CSharpToJava("Shake", 50);
                    }else
                    {
                        CSharpToJava("Shake", 25);
                    }

                    iTween.ShakePosition(Camera.main.gameObject, _shakeValue, 0.1f);
                }
            }

            // The size drops by one and children spawn here with half of _maxHp. For example, a
            // level-3 enemy that started with 800 spawns two level-2 enemies of 400 each. Enemy12
            // spawns three and adds the new level to the level's enemy total.
            if (_bigLv > 1)
            {
                _bigLv--;

                int t_newCount = 2;
                if (_type == EnemyType.Enemy12)
                {   
                    LevelManager.Instance.AddEnemyTotalCount(_bigLv);          
                    t_newCount = 3;
                }

                for (int i = 0; i < t_newCount; i++)
                {
                    // Only Enemy03 passes true to GetRandomDirection.
                    EnemyManager.Instance.Create(_type, transform.position, _bigLv, _maxHp / 2, EnemyManager.Instance.GetRandomDirection(_type == EnemyType.Enemy03));
                }
            }
            else
            {
                //获得金币
                GoldAnimation.Instance.CreateGold(transform.position, LevelManager.Instance.cache_goldConfig.glod_value);
                // A level-1 kill pays the level's gold value and shows it as a score prompt.
                ScorePromptMgr.Instance.Play(transform.position, LevelManager.Instance.cache_goldConfig.glod_value);
            }

            God.Instance.PauseAnimation();

            // _bigLv has already been lowered for enemies that split. So levels 1 and 2 play
            // bombLv1, levels 3 and 4 play bombLv2, and only level 5 plays bombLv3.
            string effect = _bigLv == 1 ? "bombLv1" : ((_bigLv == 2 || _bigLv == 3) ? "bombLv2" : "bombLv3");
            EffectManager.Instance.Play(effect, transform.position);
            AudioManager.Instance.Play("bome3", null, 0.3f);

            //解除联结
            for (int i = 0; i < _enemys_connect.Count; i++)
            {
                // Linked enemies that are still active lose their parent and go back to free
                // movement; inactive ones are left as they are.
                if (_enemys_connect[i].gameObject.activeSelf)
                {
                    _enemys_connect[i].transform.parent = null;
                }
            }
            _enemys_connect.Clear();
            _warningEnemy.Clear();

            switch (_type)
            {
                case EnemyType.Enemy02: StopCoroutine(Enemy02HpRecycle()); break;
                case EnemyType.Enemy03: StopCoroutine(Enemy03HightSpeed()); break;
                // Enemy05 lifts its speed limit on the player. Enemy08 starts its blast here
                // instead of ending a coroutine.
                case EnemyType.Enemy05:
                    if (_player != null)
                    {
                        _player.RemoveSpeedLimit(this);
                    }
                    break;
                case EnemyType.Enemy06: StopCoroutine(Enemy06HpRecycle()); break;
                case EnemyType.Enemy07: StopCoroutine(Enemy07Split()); break;
                case EnemyType.Enemy08: StartCoroutine(Enemy08Bomb()); break;
                case EnemyType.Enemy11: StopCoroutine(Enemy11Split()); break;
            }

            //掉落随机道具
            int t_rand = UnityEngine.Random.Range(0, 100);
            // The roll is 0 to 99, so for example a Probability of 30 drops a prop on 30 rolls out
            // of 100.
            if (t_rand < LevelManager.Instance.levelConfig.Probability)
            {

                // The six props are equally likely. DiRenJiaSu and EnemyBodyx2 drop only once more
                // than 15 levels are unlocked, so below that those two rolls drop nothing.
                int t_index = UnityEngine.Random.Range(0, 6);
                switch (t_index)
                {
                    case 0: PropManager.Instance.Create(PropType.HuoLi_QiangHua, transform.position); break;
                    case 1: PropManager.Instance.Create(PropType.ShotSpeed_FanBei, transform.position); break;
                    case 2: PropManager.Instance.Create(PropType.DianShiChengJin, transform.position); break;
                    case 3: 
                        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 15)
                        {
                            PropManager.Instance.Create(PropType.DiRenJiaSu, transform.position); 
                        }
                        break;
                    case 4: 
                        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 15)
                        {
                            PropManager.Instance.Create(PropType.EnemyBodyx2, transform.position); 
                        }
                        break;
                    case 5: PropManager.Instance.Create(PropType.ZhaoHuanDuiYou, transform.position); break;

                }
            }

            // Enemy08 is recycled at the end of Enemy08Bomb instead.
            if (_type != EnemyType.Enemy08)
            {
                EnemyManager.Instance.Recycle(this);
            }
        }
    }

    /// <summary>
    /// Every 0.5 s this heals each enemy in the warning circle by 1/200 of that enemy's max hit
    /// points. It iterates backwards so dead entries can be removed in place.
    /// </summary>
    IEnumerator Enemy02HpRecycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            for (_tempI = _warningEnemy.Count - 1; _tempI > -1; _tempI--)
            {
                if (_warningEnemy[_tempI].hp <= 0)
                {
                    _warningEnemy.RemoveAt(_tempI);
                }
                else
                {
                    _warningEnemy[_tempI].HPRecycle(200);
                }
            }
        }
    }

    /// <summary>
    /// This loop index is kept as a field and used only by Enemy02HpRecycle.
    /// </summary>
    private int _tempI = 0;
    IEnumerator Enemy03HightSpeed()
    {
        while (true)
        {
            // Doubles speed and quintuples ornament spin for 3s, then restores for 2s, in a 5s
            // cycle.
            // The boost goes through _moveSpeedRecord, which a hit's slow restores to.
            _tempSpeed = _moveSpeedRecord;
            // _tempSpeed is shared with Enemy07Split, but a single enemy runs only one of the two.
            _tempRotSpeed = _rotSpeedA;
            _moveSpeedRecord *= 2;
            _moveSpeed *= 2;
            _rotSpeedA *= 5;
            yield return new WaitForSeconds(3);
            _moveSpeedRecord = _tempSpeed;
            // Restoring from the saved record also drops any hit slow in effect at this moment.
            _moveSpeed = _tempSpeed;
            _rotSpeedA = _tempRotSpeed;
            yield return new WaitForSeconds(2);
        }
    }

    /// <summary>
    /// This self-heals 1/100 of max hit points every 0.2 s; for example, 10 per tick, or 50 per
    /// second, for _maxHp 1000.
    /// </summary>
    IEnumerator Enemy06HpRecycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            HPRecycle(100);
        }
    }

    private float _tempSpeed = 0;
    private float _tempRotSpeed = 0;

    /// <summary>
    /// This runs once per Set. After 5 s the enemy stops, turns off its body collider so nothing
    /// can touch it, and plays the skill animation for 3 s. It then resumes and creates one copy
    /// with the same size and its current hit points.
    /// </summary>
    IEnumerator Enemy07Split()
    {
        yield return new WaitForSeconds(5);

        _tempSpeed = _moveSpeed;
        _moveSpeed = 0;
        _bodyCollider.gameObject.SetActive(false);
        _animator_skill.enabled = true;
        yield return new WaitForSeconds(3);

        _bodyCollider.gameObject.SetActive(true);
        _animator_skill.enabled = false;
        _moveSpeed = _tempSpeed;
        //开始分裂
        LevelManager.Instance.AddEnemyTotalCount(_bigLv);
        EnemyManager.Instance.Create(_type, transform.position, _bigLv, _hp, EnemyManager.Instance.GetRandomDirection(true));
    }

    private bool _moveStop = false;
    private bool _moveTemptation = false;

    /// <summary>
    /// The dying Enemy08 becomes a blast for 0.2 s: its body collider radius doubles, its visuals
    /// are hidden and the bomb effect shows. The radius is then restored for the next use and the
    /// object is recycled. Set shows the visuals again.
    /// </summary>
    IEnumerator Enemy08Bomb()
    {
        _moveSpeed = 0;
        // Zeroed too, so the killing hit's slow and its restore keep the blast in place.
        _moveSpeedRecord = 0;
        CircleCollider2D t_col = _bodyCollider.GetComponent<CircleCollider2D>();
        float t_radius = t_col.radius;
        t_col.radius *= 2;
        _objP.gameObject.SetActive(false);
        _bomb_self.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        t_col.radius = t_radius;
        EnemyManager.Instance.Recycle(this);
    }

    IEnumerator Enemy09Star()
    {
        // Enemy09 can link enemies only after this 2 s delay.
        yield return new WaitForSeconds(2);
        _starEnable = true;
    }

    /// <summary>
    /// Every 2 s this spawns two level-1 copies, each with a tenth of this enemy's max hit points
    /// and each added to the enemy total; for example, _maxHp 500 gives 50 each. Set starts this
    /// only above level 1, so the copies do not spawn more.
    /// </summary>
    IEnumerator Enemy11Split()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            for (int i = 0; i < 2; i++)
            {
                LevelManager.Instance.AddEnemyTotalCount(1);
                EnemyManager.Instance.Create(_type, transform.position, 1, _maxHp / 10, EnemyManager.Instance.GetRandomDirection(true));
            }

        }
    }

    /// <summary>
    /// This is the body collider cached for the follow offset while the enemy is attached.
    /// </summary>
    private CircleCollider2D _followCollider = null;

    /// <summary>
    /// Hit points are compared with multiples of player_atk: above 100x gives 5, above 80x 4, above
    /// 50x 3, above 20x 2, and otherwise 1. For example, player_atk 10 and hp 600 gives 3.
    /// </summary>
    private int CheckColorLv(BigInteger p_hp)
    {
        int t_lv = 1;
        BigInteger t_my = LevelManager.Instance.player_atk;
        if (p_hp > t_my * 100)
        {
            t_lv = 5;
        }
        else if (p_hp > t_my * 80)
        {
            t_lv = 4;
        }
        else if (p_hp > t_my * 50)
        {
            t_lv = 3;
        }
        else if (p_hp > t_my * 20)
        {
            t_lv = 2;
        }

        return t_lv;
    }

    /// <summary>
    /// All body children are hidden and then the one for the current level is shown.
    /// </summary>
    private void SetColor(BigInteger p_hp)
    {
        for (int i = 0; i < _bodys.Count; i++)
        {
            _bodys[i].gameObject.SetActive(false);
        }
        _colorLv = CheckColorLv(_hp);
        _bodys[_colorLv - 1].gameObject.SetActive(true);
    }

    /// <summary>
    /// The label updates on every change, but sprites swap only when the level changes, so most
    /// hits do not toggle objects.
    /// </summary>
    private void SetHp(BigInteger p_hp)
    {
        _hp = p_hp;
        _text.text = God.Instance.BigIntToString(_hp);

        if (_colorLv != CheckColorLv(_hp))
        {
            SetColor(_hp);
        }
    }

    /// <summary>
    /// This configures a pooled enemy for a new life, and the order matters. _type is set before
    /// Init, spin and speed defaults are reset before the type switch, and _colorLv is zeroed
    /// before SetHp so a body is chosen. _moveSpeedRecord is taken after size scaling, and
    /// CheckProp_big runs last.
    /// </summary>
    public void Set(EnemyType p_type, int p_bigLv, BigInteger p_hp, Vector3 p_direction, int p_layer)
    {
        blackHole = null;

        _type = p_type;

        if (_bodyP == null)
        {
            Init(p_layer);
        }

        _moveStop = false;
        _moveTemptation = false;

        _moveSpeed = 3f;
        _rotSpeedB = 0;
        rotSpeedA = 100;
        _rotSpeedA = rotSpeedA;
        switch (_type)
        {
            case EnemyType.Enemy03:
                rotSpeedB = 50;
                _rotSpeedB = rotSpeedB;
                break;
            case EnemyType.Enemy04:
                _moveSpeed = 7;
                break;
            case EnemyType.Enemy06:
                rotSpeedB = 50;
                _rotSpeedB = rotSpeedB;
                break;
            case EnemyType.Enemy10:
                rotSpeedB = -100;
                _rotSpeedB = rotSpeedB;
                break;
            case EnemyType.Enemy11:
                rotSpeedA = 0;
                _rotSpeedA = rotSpeedA;
                rotSpeedB = 0;
                _rotSpeedB = rotSpeedB;
                break;
        }

        _colorLv = 0;
        if (p_hp <= 0)
        {
            // Non-positive hit points become 1. For example, a child of an enemy with _maxHp 1
            // gets 1 / 2 = 0 and starts at 1.
            p_hp = 1;
        }
        _maxHp = p_hp;
        SetHp(p_hp);

        _bigLv = p_bigLv;

        float t_scale = 1f;
        // Bigger sizes move slower, except Enemy04. For example, a default enemy at level 4 moves
        // 3 × 0.5 = 1.5, while Enemy04 stays at 7.
        switch (_bigLv)
        {
            case 1: t_scale = 0.42f; _moveSpeed *= 1; break;
            case 2:
                t_scale = 0.5f;
                if (_type != EnemyType.Enemy04)
                {
                    _moveSpeed *= 0.7f;
                }
                break;

            case 3:
                t_scale = 0.6f;
                if (_type != EnemyType.Enemy04)
                {
                    _moveSpeed *= 0.6f;
                }
                break;

            case 4:
                t_scale = 0.7f;
                if (_type != EnemyType.Enemy04)
                {
                    _moveSpeed *= 0.5f;
                }
                break;

            case 5:
                t_scale = 1f;
                if (_type != EnemyType.Enemy04)
                {
                    _moveSpeed *= 0.42f;
                }
                break;
        }
        transform.localScale = new Vector3(t_scale, t_scale, 1);

        _moveSpeedRecord = _moveSpeed;

        // A reused object's _direction was zeroed by OnDisable, so it takes p_direction; a
        // direction that is already set is kept.
        if (_direction == Vector3.zero)
        {
            _direction = p_direction;
        }
        switch (_type)
        {
            case EnemyType.Enemy02: StartCoroutine(Enemy02HpRecycle()); break;
            case EnemyType.Enemy03: StartCoroutine(Enemy03HightSpeed()); break;
            case EnemyType.Enemy06: StartCoroutine(Enemy06HpRecycle()); break;
            case EnemyType.Enemy07: StartCoroutine(Enemy07Split()); break;
            // For Enemy08, this reverses what the last blast hid and showed.
            case EnemyType.Enemy08: _objP.gameObject.SetActive(true); _bomb_self.gameObject.SetActive(false); break;
            case EnemyType.Enemy09:
                StartCoroutine(Enemy09Star());
                break;
            case EnemyType.Enemy11:
                if (_bigLv != 1)
                {
                    StartCoroutine(Enemy11Split());
                }
                break;
        }
        // _bigRecord holds the scale before the prop is applied, so CheckProp_big never compounds
        // the 1.5 factor.
        _bigRecord = transform.localScale.x;
        CheckProp_big();
    }

}
