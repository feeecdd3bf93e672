// Stand-in for NGUI: UICamera turns the host's mouse and touch state into NGUI's messages
// (OnPress, OnDrag, OnClick, OnDoubleClick) sent to the collider under the pointer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum EventType { UI_3D, World_3D }
    public EventType eventType = EventType.UI_3D;

    static readonly List<UICamera> list = new List<UICamera>();
    const float ClickThreshold = 10f, DoubleClickTime = 0.25f;

    class Press { public GameObject go; public Vector2 start, last; public bool dragged; }
    readonly Dictionary<int, Press> mPresses = new Dictionary<int, Press>();
    GameObject mLastClick;
    float mLastClickTime = float.NegativeInfinity;

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    Camera cachedCamera { get { Camera c = GetComponent<Camera>(); return c != null ? c : Camera.main; } }

    // The first UICamera reads the input for all of them.
    void Update()
    {
        list.RemoveAll(c => c == null);
        if (list.Count == 0 || list[0] != this) return;
        var seen = new HashSet<int>();
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                bool held = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
                if (held) seen.Add(t.fingerId);
                Process(t.fingerId, t.position, held);
            }
        }
        else
        {
            Vector3 m = Input.mousePosition;
            bool held = Input.GetMouseButton(0);
            if (held) seen.Add(-1);
            Process(-1, new Vector2(m.x, m.y), held);
        }
        foreach (int id in mPresses.Keys.Where(k => !seen.Contains(k)).ToList())
            Process(id, mPresses[id].last, false);
    }

    void Process(int id, Vector2 pos, bool held)
    {
        Press p;
        mPresses.TryGetValue(id, out p);
        if (held && p == null)
        {
            p = new Press { start = pos, last = pos };
            p.go = Raycast(pos);
            mPresses[id] = p;
            Notify(p, "OnPress", true);
        }
        else if (held)
        {
            Vector2 delta = pos - p.last;
            if (delta.x == 0f && delta.y == 0f) return;
            p.last = pos;
            if ((pos - p.start).magnitude > ClickThreshold) p.dragged = true;
            Notify(p, "OnDrag", delta);
        }
        else if (p != null)
        {
            mPresses.Remove(id);
            Notify(p, "OnPress", false);
            if (p.dragged || p.go == null || Raycast(pos) != p.go) return;
            Notify(p, "OnClick", null);
            if (mLastClick == p.go && Time.unscaledTime - mLastClickTime < DoubleClickTime) Notify(p, "OnDoubleClick", null);
            mLastClick = p.go;
            mLastClickTime = Time.unscaledTime;
        }
    }

    // Nearest collider under the screen point, trying the UI cameras before the world ones.
    static GameObject Raycast(Vector2 pos)
    {
        foreach (UICamera uc in list.Where(u => u.enabled && u.gameObject.activeInHierarchy && u.cachedCamera != null).OrderBy(u => u.eventType))
        {
            Camera cam = uc.cachedCamera;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(new Vector3(pos.x, pos.y, 0f)), out hit, float.PositiveInfinity, cam.cullingMask))
                return hit.collider.gameObject;
        }
        return null;
    }

    static void Notify(Press p, string message, object arg)
    {
        if (p.go == null || !p.go.activeInHierarchy) return;
        p.go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }
}

// Like NGUI: a disabled button has its collider off, so touches pass it by; a click runs its onClick list.
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }

    public bool isEnabled
    {
        get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
        set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; }
    }
}

// The game only turns it on and off; no drag target is ever set here.
public class UIDragObject : MonoBehaviour { }
