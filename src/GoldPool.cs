/*
 * A trigger at a gold counter that collects arriving coin bullets. It plays a sound, returns the
 * coin to the bullet pool, pulses the icon, and credits gold through GoldAnimation. Game-view
 * coins add to the level's gold, and the main-view reward goes into saved data.
 */
using UnityEngine;

public class GoldPool : MonoBehaviour
{

    public GoldPoolView type;

    public Transform gold_pos;

    public Transform goldIcon;
    Transform _tempColliderTransform;
    void Start()
    {
        // Snaps the collector onto the gold display's position when one is assigned.
        if (gold_pos != null)
            transform.position = gold_pos.position;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        _tempColliderTransform = c.transform;
        string str = _tempColliderTransform.name;
        // Coins are recognised only by "jinbi" in the object name, so other hits are ignored.
        if (str.Contains("jinbi"))
        {
            UbhBullet ubhb = _tempColliderTransform.GetComponent<UbhBullet>();
            if (ubhb != null)
            {
                AudioManager.Instance.Play("Sound_money", null);
                UbhObjectPool.instance.ReleaseBullet(ubhb, false);
            }
            // Jumps the icon to 1.5 scale and tweens it back to 1 as a quick pulse.
            goldIcon.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            iTween.ScaleTo(goldIcon.gameObject, Vector3.one, 0.01f);
            if (type == GoldPoolView.GameView)
            {
                LevelManager.Instance.AddGold(GoldAnimation.Instance.gameGoldCount);
            }
            else if (type == GoldPoolView.MainView)
            {
                // Only the first coin adds the whole main-view total; zeroing it makes later coins
                // of the same burst add nothing.
                if (GoldAnimation.Instance.mainGoldCount != 0)
                {
                    // Saved gold is kept as a string, so it is parsed, summed as a BigInteger and
                    // written back before saving.
                    GameDataManager.Instance.gameData.GOLD_COUNT = (new BigNumber.BigInteger(GameDataManager.Instance.gameData.GOLD_COUNT) + GoldAnimation.Instance.mainGoldCount).ToString();
                    GameDataManager.Instance.Save();
                    GoldAnimation.Instance.mainGoldCount = 0;
                }
            }
        }
        _tempColliderTransform = null;
    } 
}
