/// <summary>
/// Serializable pairing of a UILabel with a string ID and Addition.
/// </summary>
[System.Serializable]
public class LocalizeLabelPair
{
    public UILabel label;
    public string ID;
    public string Addition;
}
