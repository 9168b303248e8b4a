// Stand-in for the UniBulletHell library: pooled bullets that fly along an angle (0 is up,
// counter-clockwise), n-way shots, homing shots and the shot routine that fires them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UbhMonoBehaviour : MonoBehaviour { }

public class UbhSingletonMonoBehavior<T> : UbhMonoBehaviour where T : MonoBehaviour
{
    static T _instance;
    /// <summary>Made on first use.</summary>
    public static T instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }
}

public static class UbhUtil
{
    /// <summary>The game runs as on a phone.</summary>
    public static bool IsMobilePlatform() { return true; }
}

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    readonly Dictionary<GameObject, List<UbhBullet>> _pool = new Dictionary<GameObject, List<UbhBullet>>();

    public UbhBullet GetBullet(GameObject p_prefab, Vector3 p_position)
    {
        if (!_pool.TryGetValue(p_prefab, out List<UbhBullet> list)) _pool[p_prefab] = list = new List<UbhBullet>();
        UbhBullet bullet = list.Find(b => b != null && !b.gameObject.activeSelf);
        if (bullet == null)
        {
            GameObject go = Instantiate(p_prefab);
            bullet = go.GetComponent<UbhBullet>() ?? go.AddComponent<UbhBullet>();
            list.Add(bullet);
        }
        bullet.transform.position = p_position;
        bullet.gameObject.SetActive(true);
        return bullet;
    }

    public void ReleaseBullet(UbhBullet p_bullet, bool p_destroy = false)
    {
        if (p_bullet == null) return;
        if (p_destroy) Destroy(p_bullet.gameObject);
        else p_bullet.gameObject.SetActive(false);
    }
}

public class UbhBullet : UbhMonoBehaviour
{
    float _speed, _angle, _homingDelay, _elapsed;
    Transform _target;

    public void Shot(float p_speed, float p_angle, Transform p_homingTarget, float p_homingDelay)
    {
        _speed = p_speed;
        _angle = p_angle;
        _target = p_homingTarget;
        _homingDelay = p_homingDelay;
        _elapsed = 0;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        // A homing bullet turns to its target once its delay is over.
        if (_target != null && _elapsed >= _homingDelay)
        {
            Vector3 d = _target.position - transform.position;
            // Points straight at the target each frame, whereas UniBulletHell turns a homing
            // bullet at a limited angle speed.
            _angle = (float)(Math.Atan2(-d.x, d.y) * 180 / Math.PI);
        }
        double rad = _angle * Math.PI / 180;
        transform.position += new Vector3((float)-Math.Sin(rad), (float)Math.Cos(rad)) * _speed * Time.deltaTime;
    }
}

public abstract class UbhBaseShot : UbhMonoBehaviour
{
    public GameObject m_bulletPrefab;
    public int m_bulletNum = 1;
    public float m_bulletSpeed = 10;
    public abstract void Shot();
}

public class UbhNwayShot : UbhBaseShot
{
    public int m_wayNum = 1;
    public float m_centerAngle = 0;
    public float m_betweenAngle = 10;

    protected virtual void Fire(UbhBullet p_bullet, float p_angle) { p_bullet.Shot(m_bulletSpeed, p_angle, null, 0); }

    /// <summary>m_bulletNum bullets over m_wayNum ways, m_betweenAngle apart around m_centerAngle.</summary>
    public override void Shot()
    {
        for (int i = 0; i < m_bulletNum; i++)
        {
            float angle = m_centerAngle + m_betweenAngle * (i % m_wayNum - (m_wayNum - 1) / 2f);
            Fire(UbhObjectPool.instance.GetBullet(m_bulletPrefab, transform.position), angle);
        }
    }
}

public class UbhNwayHomingShot : UbhNwayShot
{
    public Transform m_targetTransform;
    public float m_homingBeginDelayTime;

    protected override void Fire(UbhBullet p_bullet, float p_angle) { p_bullet.Shot(m_bulletSpeed, p_angle, m_targetTransform, m_homingBeginDelayTime); }
}

public class UbhShotCtrl : UbhMonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot m_shotObj;
        public float m_afterDelay;
    }

    public List<ShotInfo> m_shotList = new List<ShotInfo>();
    /// <summary>True fires the list again and again until StopShotRoutine; false fires it once.</summary>
    public bool m_loop = true;
    public bool shooting { get; private set; }

    public void StartShotRoutine()
    {
        if (m_loop) StopShotRoutine();
        shooting = true;
        StartCoroutine(ShotRoutine());
    }

    public void StopShotRoutine()
    {
        StopAllCoroutines();
        shooting = false;
    }

    IEnumerator ShotRoutine()
    {
        do
        {
            foreach (ShotInfo info in m_shotList.ToArray())
            {
                info.m_shotObj.Shot();
                yield return new WaitForSeconds(info.m_afterDelay);
            }
        } while (m_loop);
        shooting = false;
    }

    void OnDisable() { shooting = false; }
}
