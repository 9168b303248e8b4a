/*
 * Calls AdsInit in Awake and AdsPreload in Start, so initialisation comes before preloading.
 * Declares static ad and banner calls, with delegate types for the show, failure, close and click
 * callbacks; the static method bodies are empty.
 */
using UnityEngine;


public class GameSdksManager : MonoBehaviour
{

    public delegate void OnAdShowSuccess(string scene, string name);
    public delegate void OnAdShowFailed(string scene, string name, string error);
    public delegate void OnAdClose(string scene, string name, bool award);
    public delegate void OnAdClick(string scene, string name);

    void Awake()
    {
        AdsInit();
    }

    void Start()
    {
        AdsPreload();
    }

    public static void AdsInit()
    {
    }

    public static void AdsPreload()
    {
    }

    /// <summary>
    /// Only close_callback is required; the other callbacks default to null.
    /// </summary>
    public static void AdsShow(ADScene scene, OnAdClose close_callback, OnAdShowSuccess success_callback = null, OnAdShowFailed fail_callback = null, OnAdClick click_callback = null)
    {
    }

    public static void BannerShow(ADScene scene,BannerType type, float x, float y, float width, float height, int interval)
    {
    }

    public static void BannerClose(ADScene scene)
    {
    }
}
