// Stand-in for iTween: a tween component put on the target that moves, scales, rotates or colours
// it over time in the frame loop, then removes itself. A new tween of the same kind on the same
// object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind, tweenName, ease;
    float time, elapsed;
    bool isLocal;
    Vector3 from, to;
    Color fromColor, toColor;
    Renderer rend;

    // Keys are matched whatever their case ("easeType", "Color").
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLower()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = IsLocal(args);
        Vector3 from = local ? target.transform.localPosition : target.transform.position;
        Vector3 to = args.ContainsKey("position") ? (Vector3)args["position"] : from;
        Launch(target, "move", args, from, Axes(args, to), local);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, "scale", Hash("time", time), target.transform.localScale, scale, true);
    }

    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        Launch(target, "scale", Hash("time", time), scale, target.transform.localScale, true).Apply(0);
    }

    // Rotates from the given euler angles back to the current ones.
    public static void RotateFrom(GameObject target, Hashtable args)
    {
        bool local = IsLocal(args);
        Vector3 to = local ? target.transform.localEulerAngles : target.transform.eulerAngles;
        Launch(target, "rotate", args, Axes(args, to), to, local).Apply(0);
    }

    // Fades the renderer's material colour, and the children's unless "includechildren" is false.
    public static void ColorTo(GameObject target, Hashtable args)
    {
        if (!args.ContainsKey("includechildren") || (bool)args["includechildren"])
            for (int i = 0; i < target.transform.childCount; i++) ColorTo(target.transform.GetChild(i).gameObject, args);
        var r = target.GetComponent<Renderer>();
        if (r == null) return;
        var tween = Launch(target, "color", args, Vector3.zero, Vector3.zero, false);
        tween.rend = r;
        tween.fromColor = r.material.color;
        tween.toColor = (Color)args["color"];
    }

    public static void StopByName(string name)
    {
        foreach (var tween in FindObjectsOfType<iTween>())
            if (tween.tweenName == name) tween.Stop();
    }

    static bool IsLocal(Hashtable args) { return args.ContainsKey("islocal") && (bool)args["islocal"]; }

    /// <summary>
    /// Only the "x" key replaces an axis of the target; iTween also reads "y" and "z", which this
    /// stub ignores.
    /// </summary>
    static Vector3 Axes(Hashtable args, Vector3 v)
    {
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        return v;
    }

    static iTween Launch(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to, bool local)
    {
        foreach (var old in target.GetComponents<iTween>())
            if (old.kind == kind) old.Stop();
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.isLocal = local;
        // Only time, easetype and name are read here; delay, looptype and the callback keys such
        // as oncomplete, which iTween supports, have no effect.
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.ease = args.ContainsKey("easetype") ? ((string)args["easetype"]).ToLower() : "easeoutexpo";
        tween.tweenName = args["name"] as string;
        return tween;
    }

    void Stop()
    {
        enabled = false;
        Destroy(this);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Math.Min(elapsed / time, 1f) : 1f;
        Apply(Ease(t));
        if (t >= 1f) Stop();
    }

    float Ease(float t)
    {
        // Ease names other than linear, easeinquad and easeinoutexpo, such as iTween's bounce or
        // spring curves, all fall through to the exponential ease out below.
        switch (ease)
        {
            case "linear": return t;
            case "easeinquad": return t * t;
            case "easeinoutexpo":
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
            default: return t >= 1f ? 1f : 1 - (float)Math.Pow(2, -10 * t); // ease out, exponential
        }
    }

    void Apply(float e)
    {
        if (kind == "color")
        {
            if (rend != null) rend.material.color = Color.Lerp(fromColor, toColor, e);
            return;
        }
        Vector3 v = from + (to - from) * e;
        if (kind == "scale") transform.localScale = v;
        else if (kind == "move") { if (isLocal) transform.localPosition = v; else transform.position = v; }
        else if (isLocal) transform.localEulerAngles = v;
        else transform.eulerAngles = v;
    }
}
