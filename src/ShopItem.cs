/*
 * A shop entry finds its ProductID among the store inventory's products whenever it is enabled and
 * shows that product's title and localized price. Touching it publishes the product to static
 * fields and spawns the detail dialog under HUDRoot.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

    public string ProductID;

    public UILabel TitleLabel;
    public UILabel PriceLabel;


    public GameObject DetailDialogPrefab;

    GoogleProductTemplate mProductInfo;

    public static GoogleProductTemplate CurrentProductInfo;

    public static string CurrentProductID = string.Empty;


    void OnEnable()
    {   
        foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products) {
			// Uses an exact ordinal comparison and stops at the first match.
			if(product.SKU.CompareTo(ProductID) == 0) {
				mProductInfo = product;
				break;
			}
		}

        // With no match the labels keep whatever text they already had.
        if(mProductInfo == null)
        {
            return;
        }

        TitleLabel.text = mProductInfo.Title;
        PriceLabel.text = mProductInfo.LocalizedPrice;
    }

    public void touch()
    {   
        ShopItem.CurrentProductID = mProductInfo.SKU;
        ShopItem.CurrentProductInfo = this.mProductInfo;
        NGUITools.AddChild(HUDRoot.go, DetailDialogPrefab);
    }
}
