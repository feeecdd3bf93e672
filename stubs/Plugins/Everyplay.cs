// Stand-in for Everyplay (gameplay video recording): nothing records here, so there is nothing to share.
public static class Everyplay
{
    public static bool IsRecording() { return false; }
    public static void StopRecording() { }
    public static void ShowSharingModal() { }
}
