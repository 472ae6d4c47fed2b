// Stand-in for the VoodooSauce SDK (ads, analytics, A/B cohorts, purchases): a service that is not
// rebuilt here. Each call prints one line; purchases answer unpaid unless a test says otherwise.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public static class VoodooSauce
{
    /// <summary>The A/B test names the host configures.</summary>
    public static string[] abTests = new string[0];
    public static bool rewardedVideoAvailable = true;
    /// <summary>Only a test's own call makes purchases succeed.</summary>
    internal static bool purchasesPaid;
    static IPurchaseDelegate purchaseDelegate;
    static string cohort;

    static bool Premium => PlayerPrefs.GetInt("VoodooSauce.Premium", 0) == 1;
    static void Print(string line) => Console.WriteLine("VoodooSauce: " + line);

    public static string[] GetAbTests() => abTests;
    public static string GetPlayerCohort() => cohort;
    public static void SetPlayerCohort(string name)
    {
        cohort = name;
        Print("cohort " + name);
    }

    public static void ShowCrossPromo(Action onShown = null, Action onClosed = null) => Print("cross-promo shown");
    public static void HideCrossPromo() => Print("cross-promo hidden");
    public static void ShowBanner(Action<float> onDisplayed) => Print(Premium ? "banner skipped (premium)" : "banner shown");
    public static void ShowInterstitial(Action onComplete = null, bool forced = false) =>
        Print(Premium ? "interstitial skipped (premium)" : forced ? "forced interstitial shown" : "interstitial shown");
    public static bool IsRewardedVideoAvailable() => rewardedVideoAvailable;
    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        Print("rewarded video watched");
        onComplete?.Invoke(true);
    }

    public static void TrackCustomEvent(string name, Dictionary<string, object> data) =>
        Print("event " + name + " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}");
    public static void OnGameStarted() => Print("game started");
    public static void OnGameFinished(bool levelComplete, float score) => Print("game finished " + levelComplete + " " + score);
    public static void RequestGdprApplicability(Action<bool> callback)
    {
        Print("GDPR not applicable");
        // Applicability is fixed at false here; the real SDK works it out for each player.
        callback(false);
    }
    public static void ShowGDPRSettings() => Print("GDPR settings shown");

    public static void RegisterPurchaseDelegate(IPurchaseDelegate handler) => purchaseDelegate = handler;
    public static void EnablePremium()
    {
        PlayerPrefs.SetInt("VoodooSauce.Premium", 1);
        Print("premium enabled");
    }
    public static void Purchase(string productId)
    {
        Print("purchase " + productId + (purchasesPaid ? " paid" : " unpaid"));
        if (purchasesPaid) purchaseDelegate?.OnPurchaseComplete(productId);
        else purchaseDelegate?.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
    }
    public static void RestorePurchases() => Print("restore purchases: nothing to restore");
}
