using System.Globalization;
using System.IO;
using System.Linq;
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

    // With WarpCoreII bought and equipped, a mission played from the lobby ends in it: the enemy
    // wiped out, the stage is recorded, the success screen pays its TP, and the flagship's part icon
    // reads the equipped part's warp range.
    [Fact]
    public void Start_PlaysAMissionFromTheLobbyToItsResultScreen_AndBackInTheLobbyPaysTheTP()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        SaveLoadManager.setPartsLevel("Flagship/WarpCoreII", 1);
        SaveLoadManager.setEquipedParts("Flagship/WarpCoreII", true);
        SaveLoadManager.SaveSaveData();
        StringWriter output = new StringWriter();

        // Both frigates join the flagship's fleet, which sails to the outpost through the raiders.
        StartProgram.Run(new StringReader("click Stage01\nclick MissionBrief/Accept\ndrag 2.5 -7 0 -6\ndrag -2.5 -7 0 -6\ndrag 0 -6 0 12\n"
            + "wait 130\nclick MissionSuccess/Close\nwait 15\nquit\n"), output);

        string text = output.ToString();
        Assert.Contains("scene Stage01", text);
        Assert.Contains("scene Loby", text.Substring(text.IndexOf("scene Stage01")));
        Assert.Contains("[UIRoot/LobyUI/MissionSuccess/RewardsTPLabel] TP 300", text);
        Assert.Contains("PartIcon(Clone)/PartStatusBottomLeft] ID_PARTS_WARPRANGE : 7", text);
        Assert.EndsWith("[UIRoot/TP/TPLabel] 300", text.Trim());
        Assert.Equal(300, SaveLoadManager.getTechnicalPoint());
        Assert.True(SaveLoadManager.isClearStage("Stage01"));
    }

    // In a battle the mouse wheel and two fingers zoom the camera: the wheel up and fingers spread
    // apart make it smaller, down and fingers closed together larger, up to the field's limit of 30.
    [Fact]
    public void Start_ZoomsTheBattleCamera_ByWheelAndPinch()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        StringWriter output = new StringWriter();

        StartProgram.Run(new StringReader("click Stage01\nclick MissionBrief/Accept\nunits\nwheel 4\nwait 1\nunits\nwheel -100\nwait 1\nunits\n"
            + "pinch -3 0 3 0 -6 0 6 0\nwait 1\nunits\npinch -6 0 6 0 -3 0 3 0\nwait 1\nunits\nquit\n"), output);

        float[] sizes = output.ToString().Split('\n').Where(l => l.StartsWith("camera at"))
            .Select(l => float.Parse(l.Substring(l.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(5, sizes.Length);
        Assert.True(sizes[1] < sizes[0]);
        Assert.Equal(30f, sizes[2]);
        Assert.True(sizes[3] < sizes[2]);
        Assert.True(sizes[4] > sizes[3]);
    }
}
