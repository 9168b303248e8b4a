/*
 * Awake stores the most recently awakened overlay as Instance, then Init hides it and listens for
 * clicks on the whole object; View_teach_bt reuses Init from its own Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 新手引导: hidden until SetTeach shows a step; a tap closes it.
/// </summary>
public class View_teach : MonoBehaviour
{
    private static View_teach _instance;
    public GameObject[] steps;

    public static View_teach Instance
    {
        get { return _instance; }
    }

    protected virtual void Awake()
    {
        _instance = this;
        Init();
    }

    protected void Init()
    {
        gameObject.SetActive(false);
        UGUIEventListener.Get(gameObject).onPointerClick += ClickCallback;
    }

    public void SetTeach(int p_step)
    {
        gameObject.SetActive(true);
        // An index outside the array shows the overlay with every step hidden.
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].SetActive(i == p_step);
        }
    }

    void ClickCallback(PointerEventData p_eventData)
    {
        gameObject.SetActive(false);
    }
}
