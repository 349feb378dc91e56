/*
 * Game-over popup that offers 5 shields for 250 coins. The button is shown only when the player
 * has no shields left and at least 250 coins.
 */
using UnityEngine;

public class PopupGameOver : Popup
{
    public GameObject buttonMoreShields;

    protected new void Start()
    {
        base.Start();
        if (StorageControl.instance.playerData.totalCoins < 250 || StorageControl.instance.playerData.totalShields > 0)
        {
            buttonMoreShields.SetActive(false);
        }
    }

    public void GetMoreShields()
    {
        if (StorageControl.instance.playerData.totalCoins >= 250)
        {
            // The button is hidden before paying so it cannot be used twice, and the purchase is
            // saved at once.
            buttonMoreShields.SetActive(false);
            StorageControl.instance.playerData.totalCoins -= 250;
            StorageControl.instance.playerData.totalShields += 5;
            StorageControl.SaveData();
        }
    }
}
