/*
 * Returns a bullet to the Ubh pool when a collider whose name holds EnemyBullet or PlayerBullet
 * enters this trigger. The UbhBullet is searched from that collider's parent upward, and other
 * colliders are ignored.
 */
using UnityEngine;

public class Border : MonoBehaviour {

    Transform _tempColliderTransform;
    void OnTriggerEnter2D(Collider2D c)
    {
        _tempColliderTransform = c.transform;
        string name = _tempColliderTransform.name;
        if (name.Contains("EnemyBullet") || name.Contains("PlayerBullet"))
        {
            UbhBullet bullet = _tempColliderTransform.parent.GetComponentInParent<UbhBullet>();
            if (bullet != null)
            {
                UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(bullet, false);
            }
        }
        _tempColliderTransform = null;
    }
}
