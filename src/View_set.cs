/*
 * Each time the panel is shown, OnEnable sets the three toggles from the audio manager's switches
 * and the saved shake setting. From Start on, a toggle change plays the click sound and writes its
 * switch back, and the shake change also saves game data at once. The close button hides the panel
 * and sets time scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 设置界面: music, sound and shake switches (0 on, 1 off). Closing it lets a paused level go on.
/// </summary>
public class View_set : MonoBehaviour
{
    public GameObject bt_close;

    public Toggle toggle_music;
    public Toggle toggle_sound;
    public Toggle toggle_shake;

    void Awake()
    {
        UGUIEventListener listener = UGUIEventListener.Get(bt_close);
        listener.onPointerClick += new UGUIEventListener.PointEventDataDelegate(ClickCloseCallback);
    }

    void OnEnable()
    {
        // From the second showing on the listeners exist, so a switch changed elsewhere since the
        // last showing makes isOn change here and runs its callback, click sound included.
        toggle_music.isOn = AudioManager.Instance.MusicSwitch == 0;
        toggle_sound.isOn = AudioManager.Instance.AudioSwitch == 0;
        toggle_shake.isOn = GameDataManager.Instance.gameData.SWITCH_SHOT_SHAKE == 0;
    }

    void Start()
    {
        // 在第一次 OnEnable 之后才监听，显示开关时不会改写它们
        toggle_music.onValueChanged.AddListener(MusicCallback);
        toggle_sound.onValueChanged.AddListener(SoundCallback);
        toggle_shake.onValueChanged.AddListener(ShakeCallback);
    }

    void MusicCallback(bool p_isOn)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        AudioManager.Instance.MusicSwitch = p_isOn ? 0 : 1;
    }

    void SoundCallback(bool p_isOn)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        AudioManager.Instance.AudioSwitch = p_isOn ? 0 : 1;
    }

    void ShakeCallback(bool p_isOn)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        GameDataManager.Instance.gameData.SWITCH_SHOT_SHAKE = p_isOn ? 0 : 1;
        GameDataManager.Instance.Save();
    }

    void ClickCloseCallback(PointerEventData p_data)
    {
        AudioManager.Instance.Play("Sound_ui_dianji");
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
