// Stand-in for NGUI: widgets (UIWidget, UILabel, UISprite, UI2DSprite) as the data the game sets and reads; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }

    // Bounds of the widget's rectangle in its own space (pivot at the centre).
    public Bounds CalculateBounds() { return new Bounds(Vector3.zero, new Vector3(width, height, 0f)); }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
