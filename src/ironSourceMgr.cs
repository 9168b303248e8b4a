/*
 * Bridges the game's ad requests to ADHelper and receives its SDK callbacks. Start marks the SDK
 * not ready and starts init; OnSdkInitialized records success and caches a rewarded and an
 * interstitial ad. Show requests do nothing until init succeeds. Each failure or dismissal caches
 * a fresh ad, and the reward callback stored by ShowRewardVideo runs only if completion comes
 * before close.
 */
using System;
using UnityEngine;

public class ironSourceMgr : MonoBehaviourBase,ADInterface
{
    private static ironSourceMgr _instance;
    public static ironSourceMgr Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        // ADHelper.Init receives this object, so SDK events come back to the methods below.
        _instance = this;

        isInited = false;
        ADHelper.Init(this);
    }

    public void ShowRewardVideo(ADScene scene, Action callback)
    {
        // 点击
        if (!isInited)
        {
            Utils.Toast("暂无广告", 0);
            return;
        }

        // Marks a user request, so a later load or display failure toasts only when someone is
        // waiting.
        isCallShowVideo = true;
        event_rewardVideo_finish = callback;
        ADHelper.ShowRewardedVideo("video");
    }

    public void ShowInterstitial(ADScene scene)
    {
        if (!isInited) return;
        
        ADHelper.ShowInterstitial("win");

    }

    public void LoadBanner(ADScene scene)
    {
        if (!isInited) return;
        // 显示Banner
        ADHelper.ShowBanner(false);
  
    }

    public void DestroyBanner(ADScene scene)
    {
        if (!isInited) return;
        // 关闭Banner
        ADHelper.HideBanner(false);
     
    }

    public void OnSdkInitialized(bool isSucc, string msg)
    {
        // Any further failures leave isInited false, and every show method stays a no-op.
        isInited = isSucc;
        if (isSucc)
        {
            // 视频广告需要预先加载
            ADHelper.Cache("Rewarded");
            ADHelper.Cache("Interstitial");
        }
        else
        {
            Debug.Log("广告初始化失败: " + msg);
        }
    }

    /*
     *  Banner  
     * */

    public void OnBannerAdLoaded(string adUnitId)
    {
   
    }

    public void OnBannerAdFailed(string adUnitId, string err)
    {

    }

    /*
     *  Interstitial  
     * */

    public void OnInterstitialLoaded(string adUnitId)
    {

    }

    public void OnInterstitialDisplayed(string adUnitId)
    {

    }

    public void OnInterstitialFailed(string adUnitId, string err)
    {
        // 缓存广告
        ADHelper.Cache("Interstitial");
    }

    public void OnInterstitialFailedToDisplay(string adUnitId, string err)
    {
        // 缓存广告
        ADHelper.Cache("Interstitial");
    }

    public void OnInterstitialDismissed(string adUnitId)
    {
        // 缓存广告
        ADHelper.Cache("Interstitial");
    }

    /*
     *  RewardedVideo  
     * */
    public void OnRewardedAdLoaded(string adUnitId)
    {

    }

    public void OnRewardedAdDisplayed(string adUnitId)
    {

    }

    public void OnRewardedAdFailed(string adUnitId, string err)
    {
        // Clears the pending request after at most one toast, so a second failure stays quiet.
        if (isCallShowVideo)
        {
            Utils.Toast("暂无广告", 0);
        }
        isCallShowVideo = false;
        // 缓存广告
        ADHelper.Cache("Rewarded");
    }

    public void OnRewardedAdFailedToDisplay(string adUnitId, string err)
    {
        // 播放失败,可继续调用Show播放
        if (isCallShowVideo)
        {
            Utils.Toast("暂无广告", 0);
        }
        isCallShowVideo = false;
        // 缓存广告
        ADHelper.Cache("Rewarded");
    }

    // 视频播放完整观看, 允许发放奖励
    public void OnRewardedAdComplete(string adUnitId)
    {
        // Grants the reward. This only happens when completion arrives before OnRewardedAdClosed
        // clears the callback.
        if (event_rewardVideo_finish != null)
        {
            event_rewardVideo_finish();
        }
    }

    public void OnRewardedAdClosed(string adUnitId)
    {
        isCallShowVideo = false;
        // 拒绝发放奖励
        event_rewardVideo_finish = null;
        // 缓存广告
        ADHelper.Cache("Rewarded");

    }

    public void OnRewardedAdReceived(string adUnitId)
    {

    }


    /// <summary>
    /// Static, so the ready flag and pending-request flag are shared by every instance.
    /// </summary>
    private static bool isInited = false;
    private static bool isCallShowVideo = false;

    private Action event_rewardVideo_finish;

}
