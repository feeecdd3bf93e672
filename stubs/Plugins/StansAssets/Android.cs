// Stand-in for Stan's Assets' Android native parts: analytics, toasts, message boxes, the rating
// page, mail and the external storage path. There is no device here: each keeps what it was asked
// in a public list so it can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SA.Common.Pattern;

public class AndroidGoogleAnalytics : Singleton<AndroidGoogleAnalytics>
{
    public List<string> Sent = new List<string>();
    public void SendView(string screen) { Sent.Add("view " + screen); }
    public void SendEvent(string category, string action, string label, long value = 0)
    {
        Sent.Add(category + "/" + action + "/" + label + "/" + value);
    }
}

public static class AndroidToast
{
    public static readonly List<string> Shown = new List<string>();
    public static void ShowToastNotification(string text, int duration) { Shown.Add(text); }
}

public class AndroidMessage
{
    public static readonly List<AndroidMessage> Shown = new List<AndroidMessage>();
    public string title, message;
    public static AndroidMessage Create(string title, string message)
    {
        var m = new AndroidMessage { title = title, message = message };
        Shown.Add(m);
        return m;
    }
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
