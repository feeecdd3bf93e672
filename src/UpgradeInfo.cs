/// <summary>
/// A named upgrade and a flag for whether it is done.
/// </summary>
[System.Serializable]
public class UpgradeInfo
{
    public string Name;
    public bool Done;
}
