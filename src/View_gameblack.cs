/*
 * Slows game time to 0.15 while this object is enabled and restores normal speed when it is
 * disabled.
 */
using UnityEngine;

public class View_gameblack : MonoBehaviour 
{
    void OnEnable()
    {
        Time.timeScale = 0.15f;
    }
    void OnDisable()
    {
        Time.timeScale = 1;
    }
}
