// Stand-in for NGUI: NGUITools helpers, Localization and UIPlaySound.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab under the parent, at its origin with unit scale, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    // The camera that draws the layer: the main camera when it does, else the first other one.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        Camera main = Camera.main;
        if (main != null && (main.cullingMask & mask) != 0) return main;
        foreach (Camera c in Camera.allCameras)
            if ((c.cullingMask & mask) != 0) return c;
        return null;
    }

    // Plays the clip once on the listener's object (or the main camera's), unless the sound is muted.
    public static void PlaySound(AudioClip clip)
    {
        if (clip == null || AudioListener.volume <= 0.01f) return;
        AudioListener listener = Object.FindObjectOfType<AudioListener>();
        GameObject go = listener != null ? listener.gameObject : Camera.main != null ? Camera.main.gameObject : null;
        if (go == null) return;
        AudioSource source = go.GetComponent<AudioSource>();
        if (source == null) source = go.AddComponent<AudioSource>();
        source.PlayOneShot(clip);
    }

    internal static List<Transform> ActiveChildren(Transform parent)
    {
        var list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
            if (parent.GetChild(i).gameObject.activeSelf) list.Add(parent.GetChild(i));
        return list;
    }
}

// Texts by language; the host loads them with Set. Get gives the key back when the current language has no text for it.
public static class Localization
{
    static readonly Dictionary<string, Dictionary<string, string>> mTexts = new Dictionary<string, Dictionary<string, string>>();

    public static string language { get; set; } = "English";

    public static void Set(string languageName, Dictionary<string, string> dictionary)
    {
        mTexts[languageName] = dictionary;
        language = languageName;
    }

    static Dictionary<string, string> current { get { Dictionary<string, string> d; return mTexts.TryGetValue(language, out d) ? d : null; } }

    public static bool Exists(string key) { return key != null && current != null && current.ContainsKey(key); }

    public static string Get(string key) { return Exists(key) ? current[key] : key; }
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    public void Play() { NGUITools.PlaySound(audioClip); }
}
