/*
 * Draws two purchase buttons at fixed pixel positions on every GUI pass and forwards the product
 * ID of the clicked button straight to IABAndroid.purchaseProduct.
 */
using UnityEngine;

public class GoldBug : MonoBehaviour
{
    private void OnGUI()
    {
        if (GUI.Button(new Rect(600f, 300f, 300f, 90f), "Buy 1000 Gold"))
        {
            this.buyProduct("Gold100");
        }
        if (GUI.Button(new Rect(600f, 440f, 300f, 90f), "Buy 5000 Gold"))
        {
            this.buyProduct("Gold500");
        }
    }

    private void buyProduct(string productID)
    {
        IABAndroid.purchaseProduct(productID);
    }

    private void Start()
    {
    }
}
