/*
 * Scrolls every child sprite down at _moveSpeed. Any that fall below the first child's starting
 * height minus 15.5 wrap to the last child's starting height, so children must be ordered bottom
 * to top and at least one must exist. It also spawns five bgChip prefabs with random size and
 * position and an endless iTween spin. The chips fall at twice the speed and reappear at the top
 * after passing y -12.
 */
using UnityEngine;

public class BgManager : MonoBehaviour
{

    public float _moveSpeed = 1f;
    float _bgDownPos;
    Transform _bgUpPos;
    Transform[] _bgs;
    SpriteRenderer[] _bgSprites;

    private static BgManager _instance;
    public static BgManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        _bgSprites = transform.GetComponentsInChildren<SpriteRenderer>();
        _bgs = new Transform[_bgSprites.Length];
        for (int i = 0; i < _bgSprites.Length; i++)
        {
            _bgs[i] = _bgSprites[i].transform;
        }
        // Wrap heights are read once from starting positions; the up marker is a new root object,
        // so it doesn't scroll with the children.
        _bgDownPos = _bgs[0].position.y - 15.5f;
        _bgUpPos = new GameObject("UpPos").transform;
        _bgUpPos.position = _bgs[_bgs.Length - 1].position;

        for (int i = 0; i < _bgChips.Length; i++)
        {
            _bgChips[i] = Object.Instantiate(Resources.Load("Prefabs/bgChip") as GameObject).GetComponent<Transform>();
            float _tempScale = Random.Range(0.2f, 0.8f);
            _bgChips[i].localScale = new Vector3(_tempScale, _tempScale, _tempScale);
            // The int overloads of Random.Range exclude the upper bound, so x is a whole number
            // from -5 to 4 and the spin time 5 to 19 seconds.
            _bgChips[i].position = new Vector3(Random.Range(-5, 5), Random.Range(-12, 12), 1);
            iTween.RotateTo(_bgChips[i].gameObject, iTween.Hash("easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "rotation", new Vector3(720, 720, 720), "time", Random.Range(5, 20)));
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < _bgs.Length; i++)
        {
            if (_bgs[i].position.y < _bgDownPos)
                _bgs[i].SetPositionY(_bgUpPos.position.y - _moveSpeed * Time.deltaTime);
            else
                _bgs[i].Translate(Vector3.down * _moveSpeed * Time.deltaTime);
        }
        for (int i = 0; i < _bgChips.Length; i++)
        {

            if (_bgChips[i].position.y < -12)
            {
                _bgChips[i].SetPositionY(12);
                float _tempScale = Random.Range(0.2f, 0.8f);
                _bgChips[i].localScale = new Vector3(_tempScale, _tempScale, _tempScale);
                _bgChips[i].position = new Vector3(Random.Range(-5, 5), _bgChips[i].position.y, 1);
            }
            else
            {
                _bgChips[i].Translate(Vector3.down * _moveSpeed * 2 * Time.deltaTime, Space.World);
            }
        }
    }

    Transform[] _bgChips = new Transform[5];

}
