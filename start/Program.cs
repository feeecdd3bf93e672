using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start program: does the host's part of what Unity does for the game. It registers the scenes
/// (Scenes.cs), loads the lobby, and runs the frame loop on typed lines, one touch or key at a time,
/// printing what the game shows a player.
/// </summary>
public static class StartProgram
{
    const string Help = "commands: tap X Y | drag X1 Y1 X2 Y2 | wheel N | pinch X1 Y1 X2 Y2 X3 Y3 X4 Y4 | click Path/To/Object [N] | key NAME | wait SECONDS | units | quit";

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    static TextWriter mOut;
    static readonly Dictionary<UILabel, string> mShown = new Dictionary<UILabel, string>();

    /// <summary>Loads the lobby and answers each line of <paramref name="input"/> until quit or its end.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        mOut = output;
        mShown.Clear();
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Lobby);
        UnityHost.Step();
        output.WriteLine("scene " + SceneManager.GetActiveScene().name + "  (" + Help + ")");
        ShowChanges();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            if (a[0] == "quit") break;
            string scene = SceneManager.GetActiveScene().name;
            try
            {
                if (!Command(a)) output.WriteLine(Help);
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
            if (SceneManager.GetActiveScene().name != scene) output.WriteLine("scene " + SceneManager.GetActiveScene().name);
            ShowChanges();
            if (a[0] == "wait" || a[0] == "units") ShowUnits();
        }
    }

    static bool Command(string[] a)
    {
        switch (a[0] + a.Length)
        {
            case "tap3":
                Vector3 p = ScreenPoint(F(a[1]), F(a[2]));
                Touch(p, true);
                Touch(p, false);
                return true;
            case "drag5":
                Vector3 from = ScreenPoint(F(a[1]), F(a[2])), to = ScreenPoint(F(a[3]), F(a[4]));
                Touch(from, true);
                for (int i = 1; i <= 5; i++) Touch(from + (to - from) * (i / 5f), true);
                Touch(to, false);
                return true;
            case "wheel2":
                int turns = int.Parse(a[1]);
                for (int i = 0; i < Math.Abs(turns); i++)
                {
                    Input.SetAxis("Mouse ScrollWheel", Math.Sign(turns) * 0.1f);
                    UnityHost.Step();
                }
                Input.SetAxis("Mouse ScrollWheel", 0);
                return true;
            case "pinch9":
                Vector3[] starts = { ScreenPoint(F(a[1]), F(a[2])), ScreenPoint(F(a[3]), F(a[4])) },
                    ends = { ScreenPoint(F(a[5]), F(a[6])), ScreenPoint(F(a[7]), F(a[8])) };
                Fingers(starts, ends, 0, TouchPhase.Began);
                for (int i = 1; i <= 10; i++) Fingers(starts, ends, i / 10f, TouchPhase.Moved);
                Fingers(starts, ends, 1, TouchPhase.Ended);
                Input.SetTouches();
                return true;
            case "click2":
            case "click3":
                // The n-th active object whose path ends with the given one (same-named copies are counted in order).
                GameObject go = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => ("/" + Path(t)).EndsWith("/" + a[1]))
                    .Select(t => t.gameObject).Skip(a.Length > 2 ? int.Parse(a[2]) - 1 : 0).FirstOrDefault();
                if (go == null) { mOut.WriteLine("no object " + a[1]); return true; }
                // The messages UICamera sends for a click on a widget.
                go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                UnityHost.Step();
                if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                if (go != null) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                UnityHost.Step();
                return true;
            case "key2":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
                Input.SetKey(key, true);
                UnityHost.Step();
                Input.SetKey(key, false);
                UnityHost.Step();
                return true;
            case "wait2":
                UnityHost.Run(F(a[1]));
                return true;
            case "units1":
                Transform cam = Camera.main.transform;
                mOut.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera at ({0:0.0}, {1:0.0}) size {2:0.0}",
                    cam.position.x, cam.position.y, Camera.main.orthographicSize));
                return true;
        }
        return false;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static Vector3 ScreenPoint(float x, float y) { return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); }

    /// <summary>One frame with the pointer held or released at a screen point; UICamera reads it.</summary>
    static void Touch(Vector3 screenPos, bool held)
    {
        Input.SetMouse(new Vector3(screenPos.x, screenPos.y, 0), held);
        UnityHost.Step();
    }

    /// <summary>
    /// One frame with two fingers the given part of the way along their moves; a finger whose start
    /// and end are the same stays Stationary. The mouse follows the first finger, as Unity's does.
    /// </summary>
    static void Fingers(Vector3[] from, Vector3[] to, float part, TouchPhase phase)
    {
        Input.SetTouches(Enumerable.Range(0, 2).Select(i => new Touch { fingerId = i, position = from[i] + (to[i] - from[i]) * part,
            phase = phase == TouchPhase.Moved && from[i] == to[i] ? TouchPhase.Stationary : phase }).ToArray());
        Input.SetMouse(from[0] + (to[0] - from[0]) * part, phase != TouchPhase.Ended);
        UnityHost.Step();
    }

    /// <summary>Prints the labels whose text is new or changed since the last look.</summary>
    static void ShowChanges()
    {
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            string text = label.text ?? string.Empty, old;
            if (mShown.TryGetValue(label, out old) ? old == text : text.Length == 0) continue;
            mShown[label] = text;
            mOut.WriteLine("[" + Path(label.transform) + "] " + text.Replace("\n", " / "));
        }
        foreach (UILabel gone in mShown.Keys.Where(l => l == null).ToList()) mShown.Remove(gone);
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    static void ShowUnits()
    {
        foreach (Transform t in GameManager.PlayerUnitList.Concat(GameManager.EnemyUnitList))
        {
            if (t == null) continue;
            UnitValue v = t.GetComponent<UnitValue>();
            mOut.WriteLine(string.Format(CultureInfo.InvariantCulture, "unit {0} {1} HP {2:0}/{3:0} shield {4:0} at ({5:0.0}, {6:0.0})",
                v.UnitName, v.Side, v.HealthPoint, v.MaxHealthPoint, v.ShieldPoint, t.position.x, t.position.y));
        }
    }
}
