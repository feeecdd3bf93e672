// Stand-in for NGUI: NGUITools helpers, Localization and UIPlaySound.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab under the parent, at its origin with unit scale, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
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

    internal static List<Transform> ActiveChildren(Transform parent)
    {
        var list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
            if (parent.GetChild(i).gameObject.activeSelf) list.Add(parent.GetChild(i));
        return list;
    }
}

// No text files reach the host, so no key has a text: Get gives the key back.
public static class Localization
{
    public static string language { get; set; } = "English";

    public static bool Exists(string key) { return false; }

    public static string Get(string key) { return key; }
}

// No audio device here: playing makes no sound.
public class UIPlaySound : MonoBehaviour
{
    public void Play() { }
}
