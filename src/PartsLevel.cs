/// <summary>
/// Serializable wrapper of a slot's part; getCurrentLevelParts loads its saved level first.
/// </summary>
[System.Serializable]
public class PartsLevel
{
    public Parts Parts;

    public Parts getCurrentLevelParts()
    {
        Parts.loadLevel();
        return Parts;
    }
}
