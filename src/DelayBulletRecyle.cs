/*
 * Get attaches this component to a bullet. Its Start coroutine waits 0.1 seconds, returns the
 * bullet to the Ubh pool, then removes itself, so each call defers one release.
 */
using UnityEngine;
using System.Collections;

public class DelayBulletRecyle : MonoBehaviour
{
    UbhBullet _bullet;
    public void Init(UbhBullet p_bullet)
    {
        _bullet = p_bullet;
    }
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(_bullet, false);
        Destroy(this);
    }

    public static void Get(UbhBullet p_bullet)
    {
        if (p_bullet != null)
            p_bullet.gameObject.AddComponent<DelayBulletRecyle>().Init(p_bullet);
    }

}
