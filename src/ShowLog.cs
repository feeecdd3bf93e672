/// <summary>
/// The log id of the talk box message the player skipped last (Talkbox.Skip).
/// </summary>
public class ShowLog
{
    public static int SkipID = -1;
}
