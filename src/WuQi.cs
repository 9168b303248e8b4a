using UnityEngine;

/// <summary>
/// 副武器 base: follows the ship at the offset it was placed at, and fires its own UbhShotCtrl.
/// </summary>
public class WuQi : MonoBehaviour
{
    public bool activeState;

    private Transform _followtarget;
    private Vector3 _offset;

    /// <summary>
    /// 跟随目标: the offset is taken from where the weapon stands when the target is set.
    /// </summary>
    public Transform followtarget
    {
        get { return _followtarget; }
        set
        {
            _followtarget = value;
            _offset = transform.position - value.position;
        }
    }

    void Update()
    {
        if (_followtarget != null)
        {
            transform.position = _followtarget.position + _offset;
        }
    }

    public virtual void WuQiActive(bool p_active)
    {
        activeState = p_active;
        UbhShotCtrl shotCtrl = GetComponent<UbhShotCtrl>();
        if (shotCtrl == null)
        {
            return;
        }
        if (p_active)
        {
            shotCtrl.StartShotRoutine();
        }
        else
        {
            shotCtrl.StopShotRoutine();
        }
    }
}
