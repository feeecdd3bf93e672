// Stand-in for the AdMob rewarded-video service: there is no video, so none is ever available and
// showing one plays nothing and earns nothing.
public static class AdmobManager
{
    public static void LoadVideo() { }
    public static bool IsVideoAvailable() { return false; }
    public static void ShowVideo() { }
    public static void SetToEarnTP(int tp) { }
}
