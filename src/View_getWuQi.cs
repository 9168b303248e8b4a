/*
 * Shows a reward popup in one of three modes: a goods row with an icon and count for gold or
 * boxes, a weapon icon with one lit star, or a box that plays an opening animation before it
 * reveals the weapon. Other views reach the popup through the static Instance, which Awake fills
 * before it hides the panel. Activating a hidden panel runs OnEnable, which hides every section,
 * so each Set method activates the panel before it shows its own section. A click anywhere on the
 * panel closes it once the weapon or goods section is visible.
 */
using UnityEngine;
using System.Collections;
using BigNumber;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class View_getWuQi : MonoBehaviour
{
    /// <summary>
    /// Null until Awake has run on this object.
    /// </summary>
    private static View_getWuQi _instance;
    public GameObject obj_wuQi;
    public GameObject obj_box;
    public GameObject obj_goods;
    public GameObject obj_star;
    public Animator boxAnimator;
    public WuQiIcon icon;

    public GameObject[] stars;

    public Image icon_goods;
    public Text count_goods;

    public static View_getWuQi Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        gameObject.SetActive(false);

        // The listener sits on the root object, so a click anywhere on the panel reaches
        // ClickCallback.
        UGUIEventListener listener = UGUIEventListener.Get(gameObject);
        listener.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickCallback);
    }

    void OnEnable()
    {
        obj_goods.SetActive(false);
        obj_box.SetActive(false);
        obj_wuQi.SetActive(false);
        obj_star.SetActive(false);
    }

    public void Set_gold(BigInteger p_count)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_goods.SetActive(true);
        count_goods.text = "x" + God.Instance.BigIntToString(p_count);
        icon_goods.sprite = Resources.Load("Image/jinbi", typeof(Sprite)) as Sprite;
    }

    public void Set_box(int p_count, bool star3 = false)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_goods.SetActive(true);
        // The extra star row shows only when star3 is passed as true, and it is false by default.
        obj_star.SetActive(star3);
        count_goods.text = "x"+p_count;
        icon_goods.sprite = Resources.Load("Image/xiangzi", typeof(Sprite)) as Sprite;
    }

    public void Set_fuWuQi(FuWuQiProperty p_data)
    {
        AudioManager.Instance.Play("Sound_open");
        gameObject.SetActive(true);
        obj_wuQi.SetActive(true);

        // Only one star is lit, at index hasProperty.Length - 1, so two properties light stars[1].
        // If that index falls outside the array, as with an empty hasProperty, no star is lit.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i == p_data.hasProperty.Length - 1);
        }

        icon.SetIcon((WuQiType)p_data.PROPERTY_TYPE);
    }

    public void Set(FuWuQiProperty p_data)
    {
        AudioManager.Instance.Play("Sound_open");
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i == p_data.hasProperty.Length - 1);
        }

        gameObject.SetActive(true);
        icon.SetIcon((WuQiType)p_data.PROPERTY_TYPE);
        obj_box.SetActive(true);
        obj_wuQi.SetActive(false);
        // The coroutine needs the panel to be active, and the SetActive(true) above has already
        // done that.
        StartCoroutine(Animation());
    }

    /// <summary>
    /// Plays three loading sounds 0.8 seconds apart, then after 2.4 seconds swaps the closed box
    /// for the weapon icon.
    /// </summary>
    IEnumerator Animation()
    {
        boxAnimator.Play("box_open");
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        AudioManager.Instance.Play("zbloading");
        yield return new WaitForSeconds(0.8f);
        AudioManager.Instance.Play("Sound_open");
        obj_box.SetActive(false);
        obj_wuQi.SetActive(true);
    }

    void ClickCallback(PointerEventData p_eventData)
    {
        // Clicks during the box animation are ignored, because only the box section is visible
        // then.
        if (obj_wuQi.activeSelf||obj_goods.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
