/*
 * Shows the product that ShopItem last published when enabled, and Purchase buys
 * ShopItem.CurrentProductID through BillingManager.
 */
using UnityEngine;

public class ShopItemDetailDialog : MonoBehaviour {

    public UILabel Title;
    public UILabel Description;
    public UILabel Price;

    void OnEnable()
    {
        Title.text = ShopItem.CurrentProductInfo.Title;
        Description.text = ShopItem.CurrentProductInfo.Description;
        Price.text = ShopItem.CurrentProductInfo.LocalizedPrice;
    }

    public void Purchase()
    {
        BillingManager.purchase(ShopItem.CurrentProductID);
    }
    
}
