using UnityEngine;

/// <summary>
/// 副武器 base: follows the ship at the offset it was placed at, and fires its own UbhShotCtrl.
/// </summary>
public class WuQi : MonoBehaviour
{
    public Transform followtarget;
    public bool activeState;

    private Vector3 _offset;

    void Start()
    {
        if (followtarget != null)
        {
            _offset = transform.position - followtarget.position;
        }
    }

    void Update()
    {
        if (followtarget != null)
        {
            transform.position = followtarget.position + _offset;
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
