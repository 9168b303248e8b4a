/*
 * Holds references to the game's UI screens. On start it publishes itself as the shared instance,
 * turns on several panels and opens the daily login reward when it is due.
 */
using UnityEngine;

public class UIMananger : MonoBehaviour
{
    static private UIMananger _instance;

    public GameObject view_main;
    public GameObject view_game;
    public GameObject view_over;
    public GameObject view_geWuQi;
    public GameObject view_set;
    public GameObject view_revive;
    public GameObject view_timeLevel;
    public GameObject view_gameBlack;
    public GameObject view_teach;
    public GameObject view_teach_bt;
    public GameObject view_prompt;
    public GameObject view_loginReward;
    public GameObject view_lottery;

    static public UIMananger Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        _instance = this;

        view_geWuQi.gameObject.SetActive(true);
        view_teach.SetActive(true);
        view_teach_bt.SetActive(true);
        view_prompt.SetActive(true);

        // The reward opens when it is not yet marked as taken, or when the last login date is not
        // today. For example, a login stamped yesterday reopens it even if DAY_GETED is true.
        if (!GameDataManager.Instance.gameData.DAY_GETED || GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date != System.DateTime.Now.Date)
        {
            Instance.view_loginReward.SetActive(true);
        }
    }
}
