// Stand-in for HUD Text: HUDRoot, HUDText and UIFollowTarget.
using System.Collections.Generic;
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    void Awake() { go = gameObject; }
}

// Each added value is a label child: shown for its stay time, then faded out over a second and removed.
public class HUDText : MonoBehaviour
{
    const float FadeTime = 1f;
    class Entry { public UILabel label; public float age, stay, alpha; }
    readonly List<Entry> mList = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        GameObject g = new GameObject("HUDText entry");
        g.layer = gameObject.layer;
        g.transform.parent = transform;
        g.transform.localPosition = Vector3.zero;
        UILabel label = g.AddComponent<UILabel>();
        label.text = obj is float ? Mathf.RoundToInt((float)obj).ToString() : obj.ToString();
        label.color = c;
        mList.Add(new Entry { label = label, stay = stayDuration, alpha = c.a });
    }

    void Update()
    {
        for (int i = mList.Count - 1; i >= 0; i--)
        {
            Entry e = mList[i];
            e.age += Time.unscaledDeltaTime;
            float fade = Mathf.Clamp01(1f - (e.age - e.stay) / FadeTime);
            if (e.label != null) e.label.alpha = e.alpha * fade;
            if (e.label == null || fade <= 0f)
            {
                if (e.label != null) Destroy(e.label.gameObject);
                mList.RemoveAt(i);
            }
        }
    }
}

// Keeps this UI object over the target's place on screen; with disableIfInvisible its children are off while the target is off screen.
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera, uiCamera;
    public bool disableIfInvisible = true;
    bool mVisible = true;

    void LateUpdate()
    {
        if (target == null) return;
        if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        if (gameCamera == null || uiCamera == null) return;
        Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
        bool visible = pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f;
        if (disableIfInvisible && visible != mVisible)
        {
            mVisible = visible;
            for (int i = 0; i < transform.childCount; i++) NGUITools.SetActive(transform.GetChild(i).gameObject, visible);
        }
        transform.position = uiCamera.ViewportToWorldPoint(pos);
        Vector3 local = transform.localPosition;
        transform.localPosition = new Vector3(local.x, local.y, 0f);
    }
}
