/*
 * Holds the iOS tech-point product ids and the reward each one grants. technical_point here
 * differs from the Android id technical_point_1. init only flips IsInitialized on its first call.
 */
using UnityEngine;

public class IOSBillingManager : MonoBehaviour {

    public const string TECH_POINT_X_1000 = "technical_point";
    public const string TECH_POINT_X_2200 = "technical_point_2";
    public const string TECH_POINT_X_3600 = "technical_point_3";
    static bool IsInitialized = false;
    public static bool IsInit = false;

	public static void init()
    {
        if (!IsInitialized)
        {
            IsInitialized = true;
        }
    }
    public static void purchase(string productId)
    {
    }
    
    /// <summary>
    /// Adds 1000, 2200 or 3600 tech points with a matching alert, depending on the identifier. The
    /// save runs even when the identifier matches no case.
    /// </summary>
    private static void UnlockProducts(string productIdentifier)
    {
        switch (productIdentifier)
        {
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
}
