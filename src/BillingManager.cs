/*
 * Connects in-game store purchases to Google Play billing through AndroidInAppPurchaseManager
 * events. The first init subscribes the purchase, consume and setup handlers and loads the store.
 * Once setup succeeds, it requests product details. A successful purchase of a listed consumable
 * only sends a consume request, and the reward is granted and saved only when the consume callback
 * reports success. After product details arrive, any tech-point products still owned in the
 * inventory are consumed so their rewards reach the player, and isInited becomes true.
 */
using UnityEngine;

public class BillingManager : MonoBehaviour {

    public const string SHERRAYN_X_1 = "SHERRAYN_X_1";
    public const string SHERRAYN_X_5 = "SHERRAYN_X_5";
    public const string TECH_POINT_X_1000 = "technical_point_1";
    public const string TECH_POINT_X_2200 = "technical_point_2";
    public const string TECH_POINT_X_3600 = "technical_point_3";
    public const string COINS_BOOST = "coins_bonus";

    public const string TEST_SHIP = "TEST_SHIP";

    private const string STORE_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    private const int RESPONSE_OK = 0;
    private const int RESPONSE_HELPER_USER_CANCELLED = -1005;
    private const int RESPONSE_USER_CANCELED = 1;

    /// <summary>
    /// Set by the first init so that later calls skip subscribing and do not attach each handler a
    /// second time.
    /// </summary>
    private static bool ListnersAdded = false;

    public static bool isInited
    {
        get{ return _isInited; }
    }

    /// <summary>
    /// Becomes true only after product details come back successfully; this class never resets it.
    /// </summary>
    private static bool _isInited = false;

	public static void init()
    {
        // On a repeat init the handlers are already attached, so only the product retrieval runs
        // again. The retrieval handler must be re-added because it removes itself each time it
        // fires.
        if (ListnersAdded)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
            return;
        }

        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed  += OnProductConsumed;

        // OnBillingConnected removes itself on its first call, so setup is handled once per
        // LoadStore.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        AndroidInAppPurchaseManager.Instance.LoadStore(STORE_PUBLIC_KEY);
        ListnersAdded = true;
    }
    public static void purchase(string SKU)
    {
        AndroidInAppPurchaseManager.Instance.Purchase(SKU);
    }
    public static void consume(string SKU)
    {
        AndroidInAppPurchaseManager.Instance.Consume(SKU);
    }

    /// <summary>
    /// For the listed SKUs this only asks the store to consume the product, and
    /// OnProcessingConsumeProduct grants the reward afterwards. TEST_SHIP and any unlisted SKU fall
    /// through with no action.
    /// </summary>
    static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case SHERRAYN_X_1:
                consume(SHERRAYN_X_1);
                break;
            case SHERRAYN_X_5:
			    consume(SHERRAYN_X_5);
                break;
            case TECH_POINT_X_1000:
                consume(TECH_POINT_X_1000);
                break;
            case TECH_POINT_X_2200:
                consume(TECH_POINT_X_2200);
                break;
            case TECH_POINT_X_3600:
			    consume(TECH_POINT_X_3600);
                break;
            case TEST_SHIP:
                break;
        }
    }

    /// <summary>
    /// Runs after the store confirms consumption. For example, technical_point_2 adds 2200 tech
    /// points and shows "TP 2200 " followed by the localized success text. SherRayn grants show no
    /// alert. The save happens for every SKU, including those without a case.
    /// </summary>
    static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case SHERRAYN_X_1:
                SaveLoadManager.addSherRayn(1);
                break;
            case SHERRAYN_X_5:
                SaveLoadManager.addSherRayn(5);
                break;
            case TECH_POINT_X_1000:
                SaveLoadManager.addTechnicalPoint(1000);
                GameManager.showAlert("TP 1000 " + Localization.Get("ID_PURCHASE_SUCCESS"));
                break;
            case TECH_POINT_X_2200:
                SaveLoadManager.addTechnicalPoint(2200);
                GameManager.showAlert("TP 2200 " + Localization.Get("ID_PURCHASE_SUCCESS"));
                break;
            case TECH_POINT_X_3600:
                SaveLoadManager.addTechnicalPoint(3600);
                GameManager.showAlert("TP 3600 " + Localization.Get("ID_PURCHASE_SUCCESS"));
                break;
        }
        SaveLoadManager.SaveSaveData();
    }


    /// <summary>
    /// Both cancel codes end silently. Any other nonzero response, for example -1008, shows the
    /// localized IAP error alert.
    /// </summary>
    static void OnProductPurchased(BillingResult result)
    {
        switch (result.response)
        {
            case RESPONSE_OK:
                OnProcessingPurchasedProduct(result.purchase);
                break;
            case RESPONSE_HELPER_USER_CANCELLED:
                break;
            case RESPONSE_USER_CANCELED:
                break;
            default :
                GameManager.showAlert(Localization.Get("ID_IAP_ERROR"));
                break;
        } 
    }

    static void OnProductConsumed(BillingResult result) {
        if(result.isSuccess) {
        	OnProcessingConsumeProduct(result.purchase);
        } else{
            // A failed consume grants nothing and shows a native dialog with the response code and
            // message.
            AndroidMessage.Create("Product Cousume Failed", result.response + " " + result.message);
        }
        
    }

    static void OnBillingConnected(BillingResult result) {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        // A failed setup stops here, so product details are never requested and isInited stays
        // false.
        if(result.isSuccess) {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
        } 
    }

    static void OnRetrieveProductsFinised(BillingResult result) {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
  
        // Only a successful retrieval marks billing as initialised. A failure leaves isInited
        // false until init is called again.
        if(result.isSuccess) {

            UpdateStoreData();
            _isInited = true;

        }

    }

    /// <summary>
    /// Checks the three tech-point SKUs in the inventory and consumes any still recorded as owned,
    /// so each one goes through OnProductConsumed and is granted. SherRayn SKUs are not checked
    /// here.
    /// </summary>
    private static void UpdateStoreData() {

        if(AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(TECH_POINT_X_1000)) {
			consume(TECH_POINT_X_1000);
		}

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(TECH_POINT_X_2200))
        {
            consume(TECH_POINT_X_2200);
        }

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(TECH_POINT_X_3600))
        {
            consume(TECH_POINT_X_3600);
        }
    }
}
