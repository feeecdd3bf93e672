// Stand-in for Stan's Assets' Google Play billing. No payment can be made here: the store lists
// only the products the host registers, nothing is purchased, and Purchase reports a failure.
// A purchase exists only where a test's own call marks one (AddPurchase).
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;

public class GoogleProductTemplate { public string SKU, Title, Description, LocalizedPrice; }
public class GooglePurchaseTemplate { public string SKU; }

public class BillingResult : Result
{
    public readonly GooglePurchaseTemplate purchase;
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) : base(response, message) { this.purchase = purchase; }
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
    public bool IsProductPurchased(string SKU) { return Purchases.Exists(p => p.SKU == SKU); }
    public void AddProduct(GoogleProductTemplate product) { Products.Add(product); }
    public void AddPurchase(string SKU) { Purchases.Add(new GooglePurchaseTemplate { SKU = SKU }); }
}

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager>
{
    const int OK = 0, BILLING_UNAVAILABLE = 3, ITEM_NOT_OWNED = 8;

    public static event Action<BillingResult> ActionBillingSetupFinished, ActionRetrieveProducsFinished, ActionProductPurchased, ActionProductConsumed;

    public static AndroidInAppPurchaseManager Client { get { return Instance; } }

    public AndroidInventory Inventory = new AndroidInventory();

    public void LoadStore(string publicKey) { Raise(ActionBillingSetupFinished, new BillingResult(OK, "Setup successful")); }

    public void RetrieveProducDetails() { Raise(ActionRetrieveProducsFinished, new BillingResult(OK, "Inventory loaded")); }

    /// <summary>
    /// Unlike the real plug-in, which starts Google Play's purchase flow, this stub ignores the SKU
    /// and always reports response 3 with no purchase attached.
    /// </summary>
    public void Purchase(string SKU) { Raise(ActionProductPurchased, new BillingResult(BILLING_UNAVAILABLE, "Billing unavailable")); }

    public void Consume(string SKU)
    {
        var p = Inventory.Purchases.Find(x => x.SKU == SKU);
        if (p != null) Inventory.Purchases.Remove(p);
        Raise(ActionProductConsumed, p != null ? new BillingResult(OK, "Consumed", p) : new BillingResult(ITEM_NOT_OWNED, "Item not owned"));
    }

    static void Raise(Action<BillingResult> action, BillingResult result) { if (action != null) action(result); }
}
