/*
 * Keeps a LineRenderer stretched between an enemy and a player while both have hp above zero, are
 * active and are closer than the set distance, and otherwise returns itself to EnemyManager's
 * buff-line pool. Set must run before Update does anything, and Recycle nulls _pointA so a pooled
 * line idles.
 */
using UnityEngine;

/// <summary>
/// 敌人与玩家之间的buff线
/// </summary>
public class EnemyBuffLine : MonoBehaviour
{
    private LineRenderer _line;
    private Transform _pointA;
    private Transform _pointB;

    private Enemy _enemyA;
    private Player _player;

    private float _distance = 4f;

    public void Set(Transform p_pointA, Transform p_pointB, float p_distance)
    {
        if (_line == null)
        {
            _line = transform.GetComponent<LineRenderer>();
        }

        _pointA = p_pointA;
        _pointB = p_pointB;
        _enemyA = _pointA.GetComponent<Enemy>();
        // The lookup searches parents, so pointB may be a child object beneath the Player.
        _player = _pointB.GetComponentInParent<Player>();
        _distance = p_distance;
    }

    void Update()
    {
        if (_pointA != null)
        {
            if (_enemyA.hp > 0 && _player.hp > 0 && _enemyA.gameObject.activeSelf && _player.gameObject.activeSelf)
            {
                if (Vector3.Distance(_pointA.position, _pointB.position) < _distance)
                {
                    _line.SetPosition(0, _pointA.position);
                    _line.SetPosition(1, _pointB.position);
                    return;
                }
            }

            Recycle();
        }
    }

    private void Recycle()
    {
        _pointA = null;
        _pointB = null;
        EnemyManager.Instance.RecycleBuffLine(this);
    }
}
