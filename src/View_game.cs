/*
 * Drives the in-game HUD. Start registers callbacks on LevelManager's gold, progress and box
 * events and hooks up the settings button. OnEnable resets the labels and level indicators for the
 * current unlocked level each time the view is shown. The callbacks then rewrite the counters as
 * LevelManager reports changes, and ShowPrompt shows a boss or wave banner for a few seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class View_game : MonoBehaviour 
{
	static private View_game _instance;
	public Image prograssBar;
	public Text text_gold_count;
    public Text text_enemy_count;
    public Text text_box_count;
	public Text text_level_current;
    public Text text_level_last;
    public Text text_level_next;
	public Image boxTag;
    public Text text_prompt_boss;
    public Text text_prompt_wave;
	public GameObject bt_set;

	static public View_game Instance{get{return _instance;}}

	void Start () 
	{
        // Start runs once, after the first OnEnable, so listeners are registered only once and
        // Instance is still null during that first OnEnable.
        _instance = this;
        LevelManager.Instance.event_get_gold_count.AddListener(Event_gold_callback,true);
        LevelManager.Instance.event_level_progress.AddListener(event_enemy_callback, true);
        LevelManager.Instance.event_get_box_count.AddListener(Event_box_callback, true);

        UGUIEventListener.Get(bt_set).onPointerClick += Click_Set_Callback;
    }

    void OnEnable()
    {
        text_prompt_boss.transform.parent.gameObject.SetActive(false);
        text_prompt_wave.transform.parent.gameObject.SetActive(false);
        text_gold_count.text = "0";
        text_box_count.text = "0";
        text_enemy_count.text = God.Instance.GetString(21) + "100%";
        text_level_current.text = GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT.ToString();
        // With UNLOCK_LEVEL_COUNT 5 the labels read 4, 5 and 6. The previous label is hidden at
        // level 1, and the next label is hidden once the count reaches the number of configured
        // levels.
        text_level_last.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT - 1).ToString();
        text_level_next.text = (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT + 1).ToString();

        text_level_last.transform.parent.gameObject.SetActive(!(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT == 1));
        text_level_next.transform.parent.gameObject.SetActive(GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT < LFramework.ConfigLoadManager.levelConfig.dict.Count);

        // Marks every 50th level. At 50 the tag sits on the current label; at 49 or 99 it sits on
        // the next label, since the next level is then a multiple of 50.
        if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 0)
        {
            boxTag.transform.position = text_level_current.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else if (GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT > 0 && GameDataManager.Instance.gameData.UNLOCK_LEVEL_COUNT % 50 == 49)
        {
            boxTag.transform.position = text_level_next.transform.position;
            boxTag.gameObject.SetActive(true);
        }
        else
        {
            boxTag.gameObject.SetActive(false);
        }
    }

    public void ShowPrompt(bool p_isboss)
    {
        // Invoke runs on scaled time, so while the settings view holds timeScale at 0 the banner
        // stays up until play resumes.
        this.Invoke("HidePrompt", 3);
        if (p_isboss)
        {
            text_prompt_boss.transform.parent.gameObject.SetActive(true);
            text_prompt_boss.text = God.Instance.GetString(p_isboss ? 45 : 44);
        }
        else
        {
            text_prompt_wave.transform.parent.gameObject.SetActive(true);
            text_prompt_wave.text = God.Instance.GetString(p_isboss ? 45 : 44);
        }
    }
    private void HidePrompt()
    {
        text_prompt_boss.transform.parent.gameObject.SetActive(false);
        text_prompt_wave.transform.parent.gameObject.SetActive(false);
    }
	private void Click_Set_Callback(UnityEngine.EventSystems.PointerEventData p_eventData)
    {
		AudioManager.Instance.Play ("Sound_ui_dianji");
        // The click sound plays either way, but the settings view opens and the game pauses only
        // while a level is running.
        if (LevelManager.Instance.leveling)
        {
            UIMananger.Instance.view_set.SetActive(true);
            Time.timeScale = 0;
        }
    }

    private void Event_gold_callback()
    {
        text_gold_count.text = God.Instance.BigIntToString(LevelManager.Instance.get_gold_count);
    }
    private void Event_box_callback()
    {
        text_box_count.text = LevelManager.Instance.get_box_count.ToString();
    }
    private void event_enemy_callback()
    {
        // levelProgress is read as a 0 to 100 percentage: at 30 the bar fill becomes 0.7 and the
        // text shows 70%.
        prograssBar.fillAmount = (1f - LevelManager.Instance.levelProgress / 100f);
        text_enemy_count.text = string.Format(God.Instance.GetString(21) + " {0}%", 100 - LevelManager.Instance.levelProgress);
    }
}
