/*
 * On start, prepares the shop data, first wiping all saved preferences and shop state if reset is
 * set, and turns store purchase notifications into gold. itemID and goldBonus are parallel arrays,
 * so the product at index i grants goldBonus[i].
 */
using System;
using UnityEngine;

public class MenuGoldBug : MonoBehaviour
{
    public bool reset;
    public string[] itemID;
    public int[] goldBonus;

    public void Start()
    {
        if (this.reset)
        {
            PlayerPrefs.DeleteAll();
            GlobalShop.reset();
        }
        GlobalShop.setUp();
    }

    private void OnEnable()
    {
        // Subscribes while enabled and unsubscribes in OnDisable. Removing with a new delegate
        // works because delegates for the same method and target compare equal.
        IABAndroidManager.purchaseSucceededEvent += new Action<string>(this.purchaseSucceededEvent);
        IABAndroidManager.billingSupportedEvent += new Action<bool>(this.billingSupportedEvent);
    }

    private void OnDisable()
    {
        IABAndroidManager.purchaseSucceededEvent -= new Action<string>(this.purchaseSucceededEvent);
        IABAndroidManager.billingSupportedEvent -= new Action<bool>(this.billingSupportedEvent);
    }

    public void billingSupportedEvent(bool billingSupport)
    {
    }

    private void purchaseSucceededEvent(string productIdentifier)
    {
        // Every matching entry adds gold, so a product listed twice pays twice; goldBonus must be
        // at least as long as itemID.
        for (int i = 0; i < this.itemID.Length; i++)
        {
            if (this.itemID[i].Equals(productIdentifier))
            {
                GlobalShop.addGold(this.goldBonus[i]);
            }
        }
    }

    private void handlePurchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
        for (int i = 0; i < this.itemID.Length; i++)
        {
            if (this.itemID[i].Equals(productIdentifier))
            {
                GlobalShop.addGold(this.goldBonus[i]);
            }
        }
        Debug.Log("purchased product: " + productIdentifier + ", quantity: " + quantity);
    }
}
