// Stand-in for the ad SDK (ADHelper, ADInterface, Utils.Toast): no ad network here; every call
// reports back to the listener at once, as a filled ad would.
using System;

public interface ADInterface
{
    void OnSdkInitialized(bool isSucc, string msg);
    void OnBannerAdLoaded(string adUnitId);
    void OnBannerAdFailed(string adUnitId, string err);
    void OnInterstitialLoaded(string adUnitId);
    void OnInterstitialDisplayed(string adUnitId);
    void OnInterstitialFailed(string adUnitId, string err);
    void OnInterstitialFailedToDisplay(string adUnitId, string err);
    void OnInterstitialDismissed(string adUnitId);
    void OnRewardedAdLoaded(string adUnitId);
    void OnRewardedAdDisplayed(string adUnitId);
    void OnRewardedAdFailed(string adUnitId, string err);
    void OnRewardedAdFailedToDisplay(string adUnitId, string err);
    void OnRewardedAdComplete(string adUnitId);
    void OnRewardedAdClosed(string adUnitId);
    void OnRewardedAdReceived(string adUnitId);
}

public static class ADHelper
{
    static ADInterface _listener;
    /// <summary>False: the network has no ad to show.</summary>
    public static bool filled = true;

    public static void Init(ADInterface p_listener)
    {
        _listener = p_listener;
        _listener.OnSdkInitialized(true, "");
    }

    public static void Cache(string p_type)
    {
        if (p_type == "Rewarded") _listener.OnRewardedAdLoaded(p_type);
        else _listener.OnInterstitialLoaded(p_type);
    }

    public static void ShowRewardedVideo(string p_unit)
    {
        if (!filled)
        {
            _listener.OnRewardedAdFailedToDisplay(p_unit, "no fill");
            return;
        }
        Console.WriteLine("[ad] rewarded video " + p_unit);
        _listener.OnRewardedAdDisplayed(p_unit);
        _listener.OnRewardedAdComplete(p_unit);
        _listener.OnRewardedAdClosed(p_unit);
    }

    public static void ShowInterstitial(string p_unit)
    {
        Console.WriteLine("[ad] interstitial " + p_unit);
        _listener.OnInterstitialDisplayed(p_unit);
        _listener.OnInterstitialDismissed(p_unit);
    }

    public static bool bannerShown { get; private set; }
    public static void ShowBanner(bool p_top)
    {
        bannerShown = true;
        _listener.OnBannerAdLoaded("banner");
    }
    public static void HideBanner(bool p_top) { bannerShown = false; }
}

public static class Utils
{
    public static void Toast(string p_text, int p_duration) { Console.WriteLine("[toast] " + p_text); }
}
