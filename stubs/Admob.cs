/*
 * Stand-in for the AdmobVNTIS ad plugin, not the plugin: a banner and an interstitial as scene
 * behaviours that keep what they were asked for and write it to the console. No ad is fetched.
 */
using System;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
    public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }

    public bool bannerShown;
    public float marginX, marginY;
    public Rules[] rules = new Rules[0];

    public static AdmobVNTIS _get() => Engine.Find<AdmobVNTIS>();

    public static void _showBanner() => Show(true);

    public static void _hideBanner() => Show(false);

    static void Show(bool shown)
    {
        var banner = _get();
        if (banner == null) return;
        banner.bannerShown = shown;
        Engine.Log($"banner {(shown ? "shown" : "hidden")}");
    }

    public void setMargins(float x, float y)
    {
        marginX = x;
        marginY = y;
        Engine.Log($"banner margins {x} and {y}");
    }

    public void setRules(Rules[] newRules, int count)
    {
        rules = newRules[..count];
        Engine.Log($"banner rules {string.Join(", ", rules)}");
    }
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public event Action OnAdOpened;

    public static AdmobVNTIS_Interstitial _get() => Engine.Find<AdmobVNTIS_Interstitial>();

    public static void _showInterstitialImmediately()
    {
        var ad = _get();
        if (ad == null) return;
        Engine.Log("interstitial shown");
        ad.OnAdOpened?.Invoke();
    }
}
