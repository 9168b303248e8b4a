/*
 * Spawns enemies and two kinds of connecting lines, reusing deactivated objects from pools before
 * loading prefabs from Resources. Create takes an enemy from the per-name pool or instantiates
 * one, configures it through Enemy.Set and tracks it in the active list. Recycle reverses this,
 * counts a death on LevelManager and reports when the active list becomes empty. Line objects
 * return themselves through RecycleHpLine and RecycleBuffLine. Awake must run before any caller
 * uses Instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物管理器
/// 从对象池中获取怪物
/// 怪物死亡回收到对象池
/// </summary>
public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; until then, or with no EnemyManager in the scene, this is null.
    /// </summary>
    public static EnemyManager Instance { get { return _instance; } }
    private static EnemyManager _instance;

    /// <summary>
    /// 活跃的敌人缓存列表
    /// </summary>
    private List<Enemy> _enemysCache = new List<Enemy>();

    /// <summary>
    /// 层级叠加
    /// </summary>
    private int _orderInLayer = 150;

    /// <summary>
    /// 敌机prefab所在的文件夹
    /// </summary>
    private string _enemyPath = "Enemy/";

    /// <summary>
    /// 敌机缓存池
    /// </summary>
    private Dictionary<string, List<Enemy>> _enemyPool = new Dictionary<string, List<Enemy>>();

    /// <summary>
    /// 敌人生命线缓存池
    /// </summary>
    private List<EnemyHpLine> _hpLinePool = new List<EnemyHpLine>();

    /// <summary>
    /// 技能生命线缓存池
    /// </summary>
    private List<EnemyBuffLine> _buffLinePool = new List<EnemyBuffLine>();

    private float _enemyCD;

    /// <summary>
    /// These temp fields hold an object only during one Create or line call and are nulled before
    /// it returns.
    /// </summary>
    private GameObject _tempEnemyObject;
    private Enemy _tempEnemy;

    private GameObject _tempHpLineObject;
    private EnemyHpLine _tempEnemyHpLine;

    private GameObject _tempBuffLineObject;
    private EnemyBuffLine _tempEnemyBuffLine;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 清理所有敌人
    /// </summary>
    public void ClearAllEnemy()
    {
        // Walks backwards because Recycle removes each enemy from _enemysCache. Every cleared
        // enemy also counts toward enemy_count_death, and the last one triggers
        // CheckAllEnemyDeath.
        for (int i = _enemysCache.Count - 1; i >= 0; i--)
        {
            Recycle(_enemysCache[i]);
        }
    }

    /// <summary>
    /// 创建怪物
    /// </summary>
    /// <param name="p_type">怪物类型</param>
    /// <param name="p_pos">出生位置</param>
    /// <param name="p_bigLv">大怪等级</param>
    /// <param name="p_hp">血量</param>
    /// <param name="p_direction">运动方向</param>
    public void Create(EnemyType p_type, Vector3 p_pos, int p_bigLv, BigNumber.BigInteger p_hp, Vector3 p_direction)
    {
        // Maps the type to a prefab name under the Enemy/ Resources folder, e.g. Enemy07 loads
        // "Enemy/Enemy007"; the same name is also the pool key.
        string _name = string.Empty;
        switch (p_type)
        {
            case EnemyType.Enemy01:
                _name = "Enemy001";
                break;
            case EnemyType.Enemy02:
                _name = "Enemy002";
                break;
            case EnemyType.Enemy03:
                _name = "Enemy003";
                break;
            case EnemyType.Enemy04:
                _name = "Enemy004";
                break;
            case EnemyType.Enemy05:
                _name = "Enemy005";
                break;
            case EnemyType.Enemy06:
                _name = "Enemy006";
                break;
            case EnemyType.Enemy07:
                _name = "Enemy007";
                break;
            case EnemyType.Enemy08:
                _name = "Enemy008";
                break;
            case EnemyType.Enemy09:
                _name = "Enemy009";
                break;
            case EnemyType.Enemy10:
                _name = "Enemy010";
                break;
            case EnemyType.Enemy11:
                _name = "Enemy011";
                break;
            case EnemyType.Enemy12:
                _name = "Enemy012";
                break;
        }

        if (!_enemyPool.ContainsKey(_name) || _enemyPool[_name].Count <= 0)//不包含key或者包含但是list长度小于0则创建一个
        {
            _tempEnemyObject = Instantiate(Resources.Load(_enemyPath + _name)) as GameObject;//从Resources中把Prefab读到内存
            // Renaming drops the "(Clone)" suffix that Instantiate adds, so Recycle files this
            // object under the same key that Create looks up.
            _tempEnemyObject.name = _name;
            _tempEnemyObject.transform.position = p_pos;
            _tempEnemy = _tempEnemyObject.AddComponent<Enemy>();//為GameObject添加腳本
            _tempEnemy.Set(p_type, p_bigLv, p_hp, p_direction, _orderInLayer);
            // Only fresh instances advance the sorting value, by 3 each: the first new enemy gets
            // 150 and the next new one 153. A reused enemy takes the current value without
            // advancing it.
            _orderInLayer += 3;
            _enemysCache.Add(_tempEnemy);
            _tempEnemy = null;
            _tempEnemyObject = null;
            return;
        }

        // The entry at the front of this name's pool is reused and moved into place before it is
        // reactivated.
        _tempEnemy = _enemyPool[_name][0];
        _enemyPool[_name].RemoveAt(0);
        _tempEnemy.transform.position = p_pos;
        _tempEnemy.gameObject.SetActive(true);
        _tempEnemy.Set(p_type, p_bigLv, p_hp, p_direction, _orderInLayer);
        _enemysCache.Add(_tempEnemy);
        _tempEnemy = null;
    }

    /// <summary>
    /// 回收敌人
    /// </summary>
    /// <param name="p_enemy">敌人</param>
    public void Recycle(Enemy p_enemy)
    {
        // Detaching keeps the pooled enemy from moving with, or being destroyed along with, a
        // former parent.
        p_enemy.transform.parent = null;
        p_enemy.gameObject.SetActive(false);

        if (!_enemyPool.ContainsKey(p_enemy.name))
        {
            _enemyPool.Add(p_enemy.name, new List<Enemy>());
        }
        _enemyPool[p_enemy.name].Add(p_enemy);

        // A death is counted on every recycle. The Count > 0 guard means CheckAllEnemyDeath fires
        // only when the list goes from one enemy to empty, not when recycling into a list that is
        // already empty.
        LevelManager.Instance.enemy_count_death++;
        if (_enemysCache.Count > 0)
        {
            _enemysCache.Remove(p_enemy);
            if (_enemysCache.Count <= 0)
            {
                LevelManager.Instance.CheckAllEnemyDeath();
            }
        }
    }

    /// <summary>
    /// 随机敌人移动方向
    /// </summary>
    public Vector3 GetRandomDirection(bool p_down)
    {
        // The x value has a magnitude of 0.3 to 1 and either sign at even odds, and y lies in 0.5
        // to 1, negated when p_down. For example, (-0.6, -0.8, 0) moves down-left. The vector is
        // not normalized.
        float _x = 0f;
        //往左 往右斜
        if (Random.Range(0f, 50f) < 25)
            _x = Random.Range(-1f, -0.3f);
        else
            _x = Random.Range(0.3f, 1f);

        //往下进入
        if (p_down)
        {
            return new Vector3(_x, Random.Range(-1f, -0.5f), 0);
        }

        return new Vector3(_x, Random.Range(0.5f, 1f), 0);
    }

    /// <summary>
    /// 创建血量传递线
    /// </summary>
    public void CreateHpLine(Transform p_pointA, Transform p_pointB, float p_distance)
    {
        // A newly created line is not stored here; it joins _hpLinePool only when it recycles
        // itself. Pooled lines are taken from the front.
        if (_hpLinePool.Count <= 0)
        {
            _tempHpLineObject = Instantiate(Resources.Load(_enemyPath + "HpLineRender")) as GameObject;
            _tempEnemyHpLine = _tempHpLineObject.AddComponent<EnemyHpLine>();
            _tempEnemyHpLine.Set(p_pointA, p_pointB, p_distance);
            _tempEnemyHpLine = null;
            _tempHpLineObject = null;
            return;
        }

        _tempEnemyHpLine = _hpLinePool[0];
        _hpLinePool.RemoveAt(0);
        _tempEnemyHpLine.gameObject.SetActive(true);
        _tempEnemyHpLine.Set(p_pointA, p_pointB, p_distance);
        _tempEnemyHpLine = null;
    }

    /// <summary>
    /// 回收血量传递线
    /// </summary>
    public void RecycleHpLine(EnemyHpLine p_hpLine)
    {
        // Deactivation stops the line's Update until CreateHpLine reactivates it and calls Set
        // again.
        p_hpLine.gameObject.SetActive(false);
        _hpLinePool.Add(p_hpLine);
    }

    /// <summary>
    /// 创建BUFF线
    /// </summary>
    public void CreateBuffLine(Transform p_pointA, Transform p_pointB, float p_distance)
    {
        // Uses the same pooling as CreateHpLine, with the BuffLineRender prefab and _buffLinePool.
        if (_buffLinePool.Count <= 0)
        {
            _tempBuffLineObject = Instantiate(Resources.Load(_enemyPath + "BuffLineRender")) as GameObject;
            _tempEnemyBuffLine = _tempBuffLineObject.AddComponent<EnemyBuffLine>();
            _tempEnemyBuffLine.Set(p_pointA, p_pointB, p_distance);
            _tempEnemyBuffLine = null;
            _tempBuffLineObject = null;
            return;
        }

        _tempEnemyBuffLine = _buffLinePool[0];
        _buffLinePool.RemoveAt(0);
        _tempEnemyBuffLine.gameObject.SetActive(true);
        _tempEnemyBuffLine.Set(p_pointA, p_pointB, p_distance);
        _tempEnemyBuffLine = null;
    }

    /// <summary>
    /// 回收BUFF线
    /// </summary>
    public void RecycleBuffLine(EnemyBuffLine p_buffLine)
    {
        p_buffLine.gameObject.SetActive(false);
        _buffLinePool.Add(p_buffLine);
    }

    /// <summary>
    /// 获取缓存中存在的怪物
    /// </summary>
    public int activeEnemyCount { get { return _enemysCache.Count; } }
}
