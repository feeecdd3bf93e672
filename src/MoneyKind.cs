/// <summary>
/// Currency of a part's price; consume charges Sherrayn, else TechnicalPoint.
/// </summary>
public enum MoneyKind
{
    Sherrayn,
    Technical
}
