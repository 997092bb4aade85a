/*
 * Shop panel that starts the Android billing check on start and records whether billing is
 * supported when the event returns. Buttons route product ids to buyProduct, the gold label
 * refreshes every frame, and back swaps to mainGO.
 */
using System;
using UnityEngine;

public class ShoppingMenu : MonoBehaviour
{
    public GameObject mainGO;
    public GUIText goldGT;
    private bool m_supported;
	public string androidPublicKey = "YOUR_ANDROID_PUBLIC_KEY";
      
    public void Start()
    {
        IABAndroidManager.billingSupportedEvent += new Action<bool>(this.billingSupportedEvent);
        IABAndroid.init(this.androidPublicKey);
        IABAndroid.startCheckBillingAvailableRequest();
    }

    public void billingSupportedEvent(bool support)
    {
        this.m_supported = support;
    }

    private void Update()
    {
        setGold();
    }

    private void buyProduct(string productID)
    {
        // m_supported stays false until billingSupportedEvent reports support, so earlier presses
        // send nothing to the store.
        if (this.m_supported)
        {
            IABAndroid.purchaseProduct(productID);
        }
        // On platforms other than iPhone and Android, the gold for each known product is granted
        // directly without the store; unknown ids grant nothing.
        if ((Application.platform != RuntimePlatform.IPhonePlayer) && (Application.platform != RuntimePlatform.Android))
        {
            if (productID.Equals("gold1000"))
            {
                GlobalShop.addGold(0x3e8);
            }
            if (productID.Equals("gold5000"))
            {
                GlobalShop.addGold(0x1388);
            }
            if (productID.Equals("gold15000"))
            {
                GlobalShop.addGold(0x3a98);
            }
        }
    }

    private void setGold()
    {
        if (this.goldGT)
        {
            this.goldGT.text = "Gold: " + GlobalShop.getGold();
        }
    }

    private void onPressCBF(string id)
    {
        if (id.Equals("back2Main"))
        {
            this.handleBack();
        }
        if (id.Equals("gold1000"))
        {
            this.buyProduct("gold1000"); 
        }
        if (id.Equals("gold5000"))
        {
            this.buyProduct("gold5000");
        }
        if (id.Equals("gold15000"))
        {
            this.buyProduct("gold15000");
        }
    }

    private void handleBack()
    {
        base.gameObject.SetActiveRecursively(false);
        this.mainGO.SetActiveRecursively(true);
    }
}
