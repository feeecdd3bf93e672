// Stand-in for Stan's Assets' Android native parts: analytics, toasts, message boxes, the rating
// page, mail and the external storage path. There is no device here: toasts, mails and opened pages
// are kept in a public list so they can be read back; analytics and message boxes go nowhere.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SA.Common.Pattern;

public class AndroidGoogleAnalytics : Singleton<AndroidGoogleAnalytics>
{
    public void SendView(string screen) { }
    public void SendEvent(string category, string action, string label, long value = 0) { }
}

public static class AndroidToast
{
    public static readonly List<string> Shown = new List<string>();
    public static void ShowToastNotification(string text, int duration) { Shown.Add(text); }
}

public static class AndroidMessage
{
    public static void Create(string title, string message) { }
}

public static class AndroidSocialGate
{
    public static readonly List<string[]> SentMails = new List<string[]>();
    public static void SendMail(string caption, string message, string subject, string recipients, Texture2D image)
    {
        SentMails.Add(new[] { caption, message, subject, recipients });
    }
}

public class AndroidNativeUtility : Singleton<AndroidNativeUtility>
{
    public static readonly List<string> OpenedPages = new List<string>();
    public static event Action<string> ExternalStoragePathLoaded;

    public static void OpenAppRatingPage(string url) { OpenedPages.Add(url); }

    // The "external storage" is a folder on this machine: GAME_EXTERNAL_STORAGE, or one under the
    // temp dir. The path ends with a separator.
    public void GetExternalStoragePath()
    {
        string path = Environment.GetEnvironmentVariable("GAME_EXTERNAL_STORAGE");
        if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-external-storage");
        Directory.CreateDirectory(path);
        if (ExternalStoragePathLoaded != null) ExternalStoragePathLoaded(path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
    }
}
