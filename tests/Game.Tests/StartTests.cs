using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    // The start program loads the lobby, opens a mission's brief on a typed click and accepts it into the battle.
    [Fact]
    public void Start_OpensTheLobby_AndAnswersTypedLines()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        StringWriter output = new StringWriter();

        StartProgram.Run(new StringReader("click Stage01\nclick MissionBrief/Accept\nunits\nquit\nunits\n"), output);

        string text = output.ToString();
        Assert.StartsWith("scene Loby", text);
        Assert.Contains("[UIRoot/LobyUI/MissionBrief/RewardLabel] TP 300", text);
        Assert.Contains("scene Stage01", text);
        Assert.Contains("unit Flagship PLAYER HP 600/600", text);
        Assert.Single(text.Split('\n'), l => l.StartsWith("unit Flagship"));
    }
}
