/*
 * Fires two shot controllers in turn while the weapon is active, with a cycle time set by the
 * strength level of the selected entry in FUWUQI_POOL.
 */
using System.Collections.Generic;
using UnityEngine;

public class WuQi009 : WuQi
{
    private float _shotSpeed = 0.2f;
    public UbhShotCtrl shotCtrl01;
    public UbhShotCtrl shotCtrl02;
    void OnEnable()
    {
    }

    public override void WuQiActive(bool p_active)
    {
        int strengthLv = GameDataManager.Instance.gameData.FUWUQI_POOL[GameDataManager.Instance.gameData.FUWUQI_ID].PROPERTY_STRENGTH_LV;

        // A higher strength gives a shorter cycle: level 20 matches the >= 16 case, so each full
        // cycle takes 0.4 seconds.
        if (strengthLv >= 32) _shotSpeed = 0.2f;
        else if (strengthLv >= 24) _shotSpeed = 0.3f;
        else if (strengthLv >= 16) _shotSpeed = 0.4f;
        else if (strengthLv >= 8) _shotSpeed = 0.6f;
        else _shotSpeed = 0.8f;
        activeState = p_active;
        if (p_active)
        {
            StartCoroutine(UpdateAI());
        }
        else
        {
            StopAllCoroutines();
        }
    }

    private System.Collections.IEnumerator UpdateAI()
    {
        while (activeState == true)
        {
            shotCtrl01.StartShotRoutine();
            // Each wait is half the cycle, so the second controller fires halfway between shots of
            // the first.
            yield return new WaitForSeconds(_shotSpeed / 2f);
            shotCtrl02.StartShotRoutine();
            yield return new WaitForSeconds(_shotSpeed / 2f);
        }
    }
}
