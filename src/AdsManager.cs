/*
 * Routes ads and purchases through the SDK and receives purchase results as its registered
 * purchase delegate. Awake registers it and turns premium on when a NoAds key exists. Start shows
 * the banner in build indexes 1, 2 and 3 and hides the no-ads buttons once the SDK's premium flag
 * in PlayerPrefs is 1. UI buttons call the Buy, Show and Restore methods, and the results return
 * through OnPurchaseComplete or OnPurchaseFailure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
public class AdsManager : MonoBehaviour, IPurchaseDelegate
{
    /// <summary>
    /// Hidden in build index 2 once premium is on.
    /// </summary>
    public List<GameObject> buttonNoADS;

    public static AdsManager instance;  // Static singleton property

    private static IStoreController m_StoreController;          // Reference to the Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // Reference to store-specific Purchasing subsystems.

    /// <summary>
    /// Compared with productId in OnPurchaseComplete to choose its branch.
    /// </summary>
    public static string productIDNoAds = "com.lantavik.blocksbuster.noads";
    public static string productIDRevive = "com.lantavik.blocksbuster.revives";
    bool isPurchaseInProgress;

    /// <summary>
    /// Starts with an empty handler, so invoking it works with no subscribers.
    /// </summary>
    public static event Action<float> MyBannerDisplayedCallback = (height) => { };

    void Awake()
    {
        instance = this;
        VoodooSauce.RegisterPurchaseDelegate(this);

        // Any NoAds key turns premium on, whatever its value.
        if (PlayerPrefs.HasKey("NoAds")) VoodooSauce.EnablePremium();
    }

    void Start()
    {
        try
        {
            if (SceneManager.GetActiveScene().buildIndex == 1 || SceneManager.GetActiveScene().buildIndex == 3)
            {
                VoodooSauce.ShowBanner(MyBannerDisplayedCallback);
                if (PlayerPrefs.GetInt("VoodooSauce.Premium", 0) == 1)
                {
                    // Find does not return inactive or missing objects; the null result then
                    // throws, and the catch below logs the exception.
                    GameObject.Find("BUYNOADS").SetActive(false);
                }
            }
            else if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                VoodooSauce.ShowBanner(MyBannerDisplayedCallback);
                if (PlayerPrefs.GetInt("VoodooSauce.Premium", 0) == 1)
                {
                    for(int i = 0; i < buttonNoADS.Count; i++)
                    {
                        buttonNoADS[i].SetActive(false);
                    }
                }

            }
        }catch(Exception e)
        {
            Debug.Log(e);
        }

    }


    public void OnInitializeSuccess()
    {
    }


    public void ShowInterstitial()
    {

        VoodooSauce.ShowInterstitial();
    }

    public void ShowForcedInterstitial()
    {
        VoodooSauce.ShowInterstitial(null, true);
    }
    void MyInterstitialCompleteCallback()
    {
      
    }

    public bool IsVideoReady()
    {
        return VoodooSauce.IsRewardedVideoAvailable();
    }

    public void ShowVideo(Action<bool> callback)
    {
        VoodooSauce.ShowRewardedVideo(callback);
    }

    public void RestorePurchases()
    {
        VoodooSauce.RestorePurchases();
    }

    public void BuyNoAds()
    {
        VoodooSauce.Purchase(productIDNoAds);
    }

    public void BuyRevives()
    {
        VoodooSauce.Purchase(productIDRevive);
    }

    public void OnInitializeFailure(InitializationFailureReason reason)
    {
    }


    /// <summary>
    /// No-ads reloads the scene so that Start runs again and hides the buttons. Revive sets
    /// premiumRevive to 10, replacing any earlier count, then refreshes the revive button on the
    /// scene's Rewive and uses one revive.
    /// </summary>
    public void OnPurchaseComplete(string productId)
    {
        if (productId == productIDNoAds)
        {
            VoodooSauce.EnablePremium();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
           
        }
        else
        if (productId == productIDRevive)
        {
            PlayerPrefs.SetInt("premiumRevive", 10);
            Rewive r = FindObjectOfType<Rewive>();
            r.UpdateReviveBttn();
            r.UseRevivePremium();
        }
    }


    public void ShowGDPR()
    {
        VoodooSauce.ShowGDPRSettings();
    }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {
        Debug.Log("Process purchase failure. Unrecognized product: " + productId + ". Reason: " + reason.ToString());
    }
}
