/*
 * Launches coin bullets that home toward a gold counter and records how much gold each coin is
 * worth. A GoldPool trigger at the target reads these values when coins arrive. The game-view call
 * spreads a reward over a few coins; the main-view call sends ten coins in a ring.
 */
using UnityEngine;
using BigNumber;
public class GoldAnimation : MonoBehaviour
{
    private static GoldAnimation _instance;

    public UbhShotCtrl shotCtrl;

    public UbhNwayHomingShot shot;

    public Transform target_game;
    public Transform target_view;


    public Transform view_center;

    /// <summary>
    /// Main-view total, credited once by the first coin to arrive and then zeroed by GoldPool.
    /// </summary>
    public BigInteger mainGoldCount = 0;
    /// <summary>
    /// Per-coin value in the game view, added by GoldPool for every coin that lands.
    /// </summary>
    public BigInteger gameGoldCount = 0;
    public static GoldAnimation Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void CreateGold(Vector3 p_pos, BigInteger p_gold)
    {
        CreateGold(p_pos, 2, p_gold);
    }

    public void CreateGold(Vector3 p_pos, int p_count, BigInteger p_gold)
    {
        // Integer division drops the remainder: 7 gold over 2 coins credits 3 per coin, 6 in all.
        gameGoldCount = p_gold / p_count;
        transform.position = p_pos;
        shot.m_bulletNum = p_count;
        shot.m_wayNum = p_count;
        // Random.Range with ints excludes the upper bound, so the spread is 100 to 199 degrees.
        shot.m_betweenAngle = UnityEngine.Random.Range(100, 200);
        shot.m_targetTransform = target_game;
        shot.m_homingBeginDelayTime = 0.02f;
        shotCtrl.StartShotRoutine();
    }

    public void CreatedGold_MainView(BigInteger p_gold)
    {
        mainGoldCount = p_gold;
        transform.position = view_center.position;
        shot.m_bulletNum = 10;
        shot.m_wayNum = 10;
        // Ten ways 36 degrees apart make a full 360 degree ring.
        shot.m_betweenAngle = 36;
        shot.m_targetTransform = target_view;
        shot.m_homingBeginDelayTime = 0.15f;
        shotCtrl.StartShotRoutine();
    }

}
