using UnityEngine;

public class SpecificationTable : MonoBehaviour
{
    public UILabel CurrentLabel;
    public UILabel NextLabel;

    /// <summary>
    /// Current status beside the next one; the same part on both sides leaves the next column empty.
    /// </summary>
    public void setParts(Parts current, Parts next)
    {
        CurrentLabel.text = current.getPartsStatus();
        NextLabel.text = next == current ? string.Empty : next.getPartsStatus();
    }
}
