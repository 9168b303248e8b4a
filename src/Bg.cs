/*
 * Scrolls one background tile down each frame. Once its local y reaches -17.7, it jumps to
 * lastBg's nextPos height less one frame of movement, so the tiles stay chained.
 */
using UnityEngine;

public class Bg : MonoBehaviour
{
    public Bg lastBg;
    public Transform nextPos;

    float _downBoder = -17.7f;
    float _upBoder = 30.8f;
    float _speed = 5f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localPosition.y <= _downBoder && transform.position.y != lastBg.nextPos.position.y)
        {
            transform.SetPositionY(lastBg.nextPos.position.y - _speed * Time.deltaTime);
        }
        else
            transform.Translate(Vector3.down * _speed * Time.deltaTime);
    }
}
