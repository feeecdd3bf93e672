/*
 * Passes press and drag events from this object straight on to the FieldScroll singleton.
 */
using UnityEngine;

public class LobyButtonDrag : MonoBehaviour 
{
    public void OnPress(bool isPress)
    {
		FieldScroll.Instance.OnPress (isPress);
    }

    public void OnDrag(Vector2 delta)
    {
		FieldScroll.Instance.OnDrag (delta);
    }
}
