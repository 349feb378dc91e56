/*
 * Starts the EasyMobile runtime if needed and, when in-app purchasing reports success, stores
 * ownership of NoAds as a PlayerPrefs flag. Each handler removes both subscriptions, so only the
 * first result is handled.
 */
using UnityEngine;
using EasyMobile;

public class EasyMobileInitializer : MonoBehaviour
{

    void Start()
    {
        InAppPurchasing.InitializeFailed += InitFailed;
        InAppPurchasing.InitializeSucceeded += InitSuccessful;

        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
    }

    public void InitFailed()
    {
        Debug.Log("IAP Init Failed");
        InAppPurchasing.InitializeFailed -= InitFailed;
        InAppPurchasing.InitializeSucceeded -= InitSuccessful;
    }

    public void InitSuccessful()
    {
        Debug.Log("IAP Init Success");

        if (InAppPurchasing.IsProductOwned("NoAds"))
        {
            PlayerPrefs.SetInt("IS_NO_ADS", 1);
        }

        InAppPurchasing.InitializeFailed -= InitFailed;
        InAppPurchasing.InitializeSucceeded -= InitSuccessful;

    }
}
