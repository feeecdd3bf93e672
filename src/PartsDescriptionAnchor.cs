/// <summary>
/// Value of PartsSlot.DescriptionAnchor, which defaults to BottomLeft for new slots.
/// </summary>
public enum PartsDescriptionAnchor
{
    Left,
    Right,
    BottomLeft,
    BottomRight
}
