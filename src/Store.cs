/*
 * Drives the store screen. It shows coin, star and shield totals and sells shields and stars for
 * coins after a yes/no popup, ad removal and a coin pack through EasyMobile in-app purchasing, and
 * coins for a rewarded video. Every sale first changes playerData and saves it, then moves only
 * the matching *Target field. Update then steps the displayed actual* values toward those targets
 * once per frame, which produces a counting animation. IAP event handlers are attached in Start
 * and detached in OnDisable, both only under the same cached isIapInitialized flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using EasyMobile;



public class Store : MonoBehaviour
{
    public Text textCoins;
    /// <summary>
    /// Displayed value only; coinsTarget follows the saved total after each change.
    /// </summary>
    public int actualCoins;
    public int coinsTarget;
    /// <summary>
    /// Coins move by this step per frame, so a 1500-coin purchase counts up over 150 frames; stars
    /// and shields move by one.
    /// </summary>
    public int coinsIncrement = 10;

    public Text textStars;
    public int actualStars;
    public int starsTarget;

    public Text textShields;
    public int actualShields;
    public int shieldsTarget;

    public Text textNoadsPrice;
    public Text textCoinsPrice;
    public float noAdsPrice = 0.99f;
    public float cashCoinsPrice = 0.19f;

    public int coinsVideoReward = 100;

    public int shieldsPrice = 250;
    public int shieldsReward = 5;

    public int cashCoinsReward = 1500;

    public int starsPrice = 1000;
    public int starsReward = 3;

    private PlayerData playerData;

    /// <summary>
    /// Cached once in Start. It gates purchases, restores, and both event subscription and
    /// unsubscription, so the two always match.
    /// </summary>
    private bool isIapInitialized = false;
    public GameObject btnRestorePurchases;

    public void Start()
    {
        playerData = StorageControl.instance.playerData;

        // Both counters start equal to the saved values, so nothing animates when the screen
        // opens.
        actualCoins = coinsTarget = playerData.totalCoins;
        textCoins.text = "" + actualCoins;

        actualStars = starsTarget = playerData.GetStars();
        textStars.text = "" + actualStars;

        actualShields = shieldsTarget = playerData.totalShields;
        textShields.text = "" + actualShields;

        isIapInitialized = InAppPurchasing.IsInitialized();
        if (isIapInitialized) {
            // Subscribe to IAP events
            InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
            InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
            InAppPurchasing.RestoreCompleted += RestoreCompletedHandler;
            InAppPurchasing.RestoreFailed += RestoreFailedHandler;

            UnityEngine.Purchasing.Product product;
            // Walks every configured product but fills price labels only for NoAds and MoreCoins;
            // a missing localized price shows as empty text.
            foreach (IAPProduct p in InAppPurchasing.GetAllIAPProducts())
            {
                switch (p.Name)
                {
                    case "NoAds":
                        product = InAppPurchasing.GetProduct(p.Name);
                        textNoadsPrice.text = product.metadata.localizedPriceString ?? "";
                        break;
                    case "MoreCoins":
                        product = InAppPurchasing.GetProduct(p.Name);
                        textCoinsPrice.text = product.metadata.localizedPriceString ?? "";
                        break;
                }
            }
        }

        if (Application.platform == RuntimePlatform.Android) {
            btnRestorePurchases.SetActive(false);
        }
    }

    /// <summary>
    /// For NoAds, sets the IS_NO_ADS PlayerPrefs flag. For MoreCoins, adds cashCoinsReward to the
    /// saved total and to coinsTarget so the counter animates up. Any product name, including
    /// others, ends with the completed popup.
    /// </summary>
    private void PurchaseCompletedHandler(IAPProduct product)
    {
        switch (product.Name)
        {
            case "NoAds":
                Debug.Log("Sample_Product was purchased. The user should be granted it now.");
                // The user should be given the product
                PlayerPrefs.SetInt("IS_NO_ADS", 1);
                break;

            case "MoreCoins":
                Debug.Log("Another_Sample_Product was purchased. The user should be granted it now.");
                // The user should be given the product
                StorageControl.instance.playerData.totalCoins += cashCoinsReward;
                StorageControl.SaveData();
                coinsTarget += cashCoinsReward;
                break;
        }

        PopupManager.OpenPopupOk(
            LocalizationManager.GetInstance().GetLocalizedValue("store_purchase_completed")
        );
    }

    private void PurchaseFailedHandler(IAPProduct product)
    {
        Debug.Log("The purchase of product " + product.Name + " has failed.");

        PopupManager.OpenPopupOk(
            LocalizationManager.GetInstance().GetLocalizedValue("store_purchase_failed")
        );
    }

    private void RestoreCompletedHandler()
    {
        Debug.Log("All purchases have been restored successfully.");

        PopupManager.OpenPopupOk(
            LocalizationManager.GetInstance().GetLocalizedValue("store_purchases_restored")
        );

        // Only NoAds ownership is re-applied after a restore.
        if (InAppPurchasing.IsProductOwned("NoAds")) {
            PlayerPrefs.SetInt("IS_NO_ADS", 1);
        }
    }

    private void RestoreFailedHandler()
    {
        Debug.Log("The purchase restoration has failed.");
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void NoAds()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as not
        // purchased.
        if (PlayerPrefs.GetInt("IS_NO_ADS") == 1)
        {
            PopupManager.OpenPopupOk(
                LocalizationManager.GetInstance().GetLocalizedValue("store_already_purchased")
            );
        }
        else
        {
            if (isIapInitialized) {
                InAppPurchasing.Purchase("NoAds");
            } else {
                PopupManager.OpenPopupOk(
                    LocalizationManager.GetInstance().GetLocalizedValue("iap_not_available")
                );
            }
        }
    }

    public void CoinsAd() {
        // Readiness is checked against the REWARDED_REVIVE placement. When none is ready, a fixed
        // English message is shown instead of a localized key.
        if (AdsManager.isAdReady(AdsManager.REWARDED_REVIVE))
        {
            AdsManager.ShowAdStore(this);
        } else {
            PopupManager.OpenPopupOk("No video available, try again later");
        }
    }

    /// <summary>
    /// With too few coins, this returns silently with no popup. Otherwise BuyMoreShields receives
    /// the popup's answer.
    /// </summary>
    public void MoreShields()
    {
        if (playerData.totalCoins < shieldsPrice)
        {
            return;
        }
        PopupManager.OpenPopupSiNo(
            LocalizationManager.GetInstance().GetLocalizedValue("buy_more_shields"),
            BuyMoreShields
        );
    }

    /// <summary>
    /// A negative answer changes nothing. The coin check happened before the popup opened, not
    /// here. Example: with 300 coins and 10 shields, a yes saves 50 coins and 15 shields; the coin
    /// label then counts 300 down to 50 over 25 frames.
    /// </summary>
    public Boolean BuyMoreShields(bool answer)
    {
        if (!answer)
        {
            return false;
        }

        playerData.totalShields = playerData.totalShields + shieldsReward;
        playerData.totalCoins -= shieldsPrice;
        // Data is saved before the targets move, because the targets only drive the display.
        StorageControl.SaveData();
        coinsTarget -= shieldsPrice;
        shieldsTarget += shieldsReward;

        return true;
    }

    public void CashCoins()
    {
        if (isIapInitialized) {
            InAppPurchasing.Purchase("MoreCoins");
        } else {
            PopupManager.OpenPopupOk(
                LocalizationManager.GetInstance().GetLocalizedValue("iap_not_available")
            );
        }
    }

    public void MoreStars()
    {
        if (playerData.totalCoins < starsPrice)
        {
            return;
        }
        PopupManager.OpenPopupSiNo(
            LocalizationManager.GetInstance().GetLocalizedValue("buy_more_stars"),
            BuyMoreStars
        );
    }

    /// <summary>
    /// Same flow as BuyMoreShields. Example: 1200 coins becomes 200, and the star label rises by 3
    /// over three frames.
    /// </summary>
    public Boolean BuyMoreStars(bool answer)
    {
        if (!answer)
        {
            return false;
        }

        // Stars change through AddStars, matching the GetStars read in Start, rather than through
        // a field.
        playerData.AddStars(starsReward);
        playerData.totalCoins -= starsPrice;
        StorageControl.SaveData();
        coinsTarget -= starsPrice;
        starsTarget += starsReward;

        return true;
    }

    /// <summary>
    /// Raises the saved total by coinsVideoReward, saves it, and moves coinsTarget, so the label
    /// counts up 100 coins over 10 frames.
    /// </summary>
    public void VideoReward()
    {
        StorageControl.instance.playerData.totalCoins += coinsVideoReward;
        StorageControl.SaveData();
        coinsTarget += coinsVideoReward;
    }

    public void RestorePurchases()
    {
        if (isIapInitialized) {
            InAppPurchasing.RestorePurchases();
        } else {
            PopupManager.OpenPopupOk(
                LocalizationManager.GetInstance().GetLocalizedValue("iap_not_available")
            );
        }
    }

    /// <summary>
    /// Each counter moves one step per frame toward its target, and its label is rewritten only
    /// while the two differ.
    /// </summary>
    public void Update()
    {
        if (coinsTarget != actualCoins)
        {
            if (coinsTarget > actualCoins)
            {
                actualCoins += coinsIncrement;
            }
            else
            {
                actualCoins -= coinsIncrement;
            }
            textCoins.text = "" + actualCoins;
        }

        if (starsTarget != actualStars)
        {
            if (starsTarget > actualStars)
            {
                actualStars++;
            }
            else
            {
                actualStars--;
            }
            textStars.text = "" + actualStars;
        }

        if (shieldsTarget != actualShields)
        {
            if (shieldsTarget > actualShields)
            {
                actualShields++;
            }
            else
            {
                actualShields--;
            }
            textShields.text = "" + actualShields;
        }
    }

    /// <summary>
    /// Without this removal, the static IAP events would keep calling handlers on a disabled or
    /// destroyed Store.
    /// </summary>
    void OnDisable() {
        // Unsubscribe from IAP events
        if (isIapInitialized) {
            InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
            InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;
            InAppPurchasing.RestoreCompleted -= RestoreCompletedHandler;
            InAppPurchasing.RestoreFailed -= RestoreFailedHandler;
        }	
    }
}
