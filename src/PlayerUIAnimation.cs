/*
 * Moves the player object with iTween to fixed positions tied to UI states such as menus, the
 * level end and the entry point. Each call stops any running tween before starting a new one, so
 * only the latest target applies. Outside a level it also switches the weapon's firing on for the
 * ui02 to ui04 states and off for the rest.
 */
using UnityEngine;

public class PlayerUIAnimation : MonoBehaviour
{
    public static Vector3 POSITION_PLAYER_INIT = new Vector3(0, -13f, 0);
    public static Vector3 POSITION_PLAYER_Normal = new Vector3(0, -3f, 0);
    public static Vector3 POSITION_PLAYER_UI01 = new Vector3(0, -1.4f, 0);
    public static Vector3 POSITION_PLAYER_UI02 = new Vector3(0, 2f, 0);
    public static Vector3 POSITION_PLAYER_UI03 = new Vector3(0, 2f, 0);
    public static Vector3 POSITION_PLAYER_UI04 = new Vector3(0, 2f, 0);
    public static Vector3 POSITION_PLAYER_END = new Vector3(0, 13f, 0);

    public void SetInitPosition()
    {
        transform.position = POSITION_PLAYER_INIT;
        // Moves the weapon with the plane so it does not have to catch up from its old spot;
        // PlayerManager must already hold a weapon.
        PlayerManager.Instance.wuQi.transform.position = transform.position;
    }

    public void SetAnimation(PlayerUIAnimationType p_type)
    {

        Vector3 k_Position = Vector3.zero;
        // Move time in seconds; most states take 1 second, while end takes 5 and init takes 3.
        float k_MoveTime = 1;
        bool k_Shot = false;
        switch (p_type)
        {
            case PlayerUIAnimationType.normal:
                k_Position = POSITION_PLAYER_Normal;
                break;
            case PlayerUIAnimationType.ui01:
                k_Position = POSITION_PLAYER_UI01;
                break;
            case PlayerUIAnimationType.ui02:
                k_Shot = true;
                k_Position = POSITION_PLAYER_UI02;
                break;
            case PlayerUIAnimationType.ui03:
                k_Shot = true;
                k_Position = POSITION_PLAYER_UI03;
                break;
            case PlayerUIAnimationType.ui04:
                k_Shot = true;
                k_Position = POSITION_PLAYER_UI04;
                break;
            //结束
            case PlayerUIAnimationType.end:
                // Leaving the level removes the second plane before the lead plane flies off the
                // top.
                PropManager.Instance.ClearPlayer2();
                k_MoveTime = 5;
                // End and init keep the current x and z and change only y, so the plane leaves or
                // returns straight vertically.
                k_Position = new Vector3(transform.position.x, POSITION_PLAYER_END.y, transform.position.z);
                break;
            //初始位置
            case PlayerUIAnimationType.init:
                k_MoveTime = 3;
                k_Position = new Vector3(transform.position.x, POSITION_PLAYER_INIT.y, transform.position.z);
                break;

        }

        // During a level the weapon's firing is left to gameplay code.
        if (!LevelManager.Instance.leveling)
        {
            PlayerManager.Instance.SetShot_wuQi(k_Shot);
        }

        iTween.Stop(this.gameObject);
        iTween.MoveTo(this.gameObject, k_Position, k_MoveTime);
    }

}
