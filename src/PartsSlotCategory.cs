/// <summary>
/// Kind of a PartsSlot, set as its Category; slots start as None.
/// </summary>
public enum PartsSlotCategory
{
    None,
    Booster
}
