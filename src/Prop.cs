/*
 * Drives a pickup item: it drifts in a random direction, bounces off the four screen borders named
 * by God, and homes in on the lead plane once the level is won. Play starts the drift and, except
 * for boxes, schedules Recycle_auto after 10 seconds, which blinks the item for 2.4 seconds before
 * returning it to PropManager. A pickup calls Recycle directly, which cancels the timer and any
 * blink.
 */
using UnityEngine;
using System.Collections;

public class Prop : MonoBehaviour
{
    public PropType type;



    private float _timeOfDuration = 10;

    private float _speed = 3;
    private Vector3 _direction = Vector3.down;
    private float _directionX;
    private float _directionY;
    private Transform animationP;

    private void Awake()
    {
        // The blink scales this wrapper instead of the root, so the root transform is never scaled
        // to zero.
        animationP = new GameObject("aniP").transform;
        animationP.transform.parent = transform;
        animationP.transform.localPosition = Vector3.zero;
        // Walking backwards keeps indices valid while children are moved out from under this
        // transform; the wrapper itself is the last child and is skipped.
        for(int i = transform.childCount-1;i>=0; i--)
        {
            if(transform.GetChild(i) != animationP)
            {
                transform.GetChild(i).parent = animationP.transform;
            }
        }
    }

    private void OnEnable()
    {
        StopAllCoroutines();
        // A prop picked up mid-blink may have been pooled at scale zero.
        animationP.localScale = Vector3.one;
    }
    /// <summary>
    /// 掉落
    /// </summary>
    public void Play()
    {
        _directionX = Random.Range(-0.5f, 0.5f);
        // Random.Range(0, 10) gives 0 to 9, so values 5 to 9 send the item downward, half the
        // time.
        if (Random.Range(0, 10) > 4)
        {
            _directionY = Random.Range(-1f, -0.5f);
        }
        else
        {
            _directionY = Random.Range(0.5f, 1f);
        }
        _direction = new Vector3(_directionX, _directionY, 0);

        if (type != PropType.Box)
            Invoke("Recycle_auto", _timeOfDuration);
    }

    public void Recycle_auto()
    {
        if (IsInvoking("Recycle"))
        {
            CancelInvoke("Recycle");
        }

        if (gameObject.activeSelf)
        {
            // Blinks 12 times at 0.2 seconds per cycle, 2.4 seconds in all, before pooling; a
            // disabled object cannot run a coroutine, so it is pooled at once instead.
            StartCoroutine(RecycleAnimation());
        }
        else
        {
            PropManager.Instance.Recycle(this);
        }
    }

    public void Recycle()
    {
        if (IsInvoking("Recycle_auto"))
        {
            CancelInvoke("Recycle_auto");
        }
        // Stops a blink in progress so RecycleAnimation cannot pool the item a second time.
        StopAllCoroutines();
        PropManager.Instance.Recycle(this);
    }

    IEnumerator RecycleAnimation()
    {
        for (int i = 0; i < 12; i++)
        {
            animationP.localScale = Vector3.zero;
            yield return new WaitForSeconds(0.1f);
            animationP.localScale = Vector3.one;
            yield return new WaitForSeconds(0.1f);
        }
        PropManager.Instance.Recycle(this);
    }

    private void Update()
    {
        if (LevelManager.Instance.levelSettle == SettleType.Win)
        {
            // After a win the step is 9 times the remaining offset per second, so the item slows
            // as it closes on the plane.
            transform.Translate((PlayerManager.Instance.player.transform.position - transform.position) * _speed * 3 * Time.deltaTime);
        }
        else
        {
            transform.Translate(_direction * _speed * Time.deltaTime);
        }
    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        // Reversing one axis on contact makes the item bounce back into the play area.
        if (c.name.Contains(God.Instance.BORDER_UP) || c.name.Contains(God.Instance.BORDER_DOWN))
        {
            _direction.y = -_direction.y;
        }
        else if (c.name.Contains(God.Instance.BORDER_LEFT) || c.name.Contains(God.Instance.BORDER_RIGHT))
        {
            _direction.x = -_direction.x;
        }
    }
}
