// Stand-in for Stan's Assets' Google Play real-time multiplayer. The service is not rebuilt: a
// match is made on this one machine between this player and a local peer, and data sent to all
// comes back through ActionDataReceived here.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class GP_Participant { public string id, DisplayName; }

public class GooglePlayRTM : Singleton<GooglePlayRTM>
{
    public static event Action ActionMatchFound;
    public static event Action<GP_Participant, byte[]> ActionDataReceived; // sender, data

    // Participants[0] is this player, [1] the peer; empty until a match is found.
    public List<GP_Participant> Participants = new List<GP_Participant>();

    public void FindMatch(int minPlayers, int maxPlayers)
    {
        Participants = new List<GP_Participant> {
            new GP_Participant { id = "player", DisplayName = "Player" },
            new GP_Participant { id = "peer", DisplayName = "Peer" } };
        if (ActionMatchFound != null) ActionMatchFound();
    }

    public void SendDataToAll(byte[] data)
    {
        if (Participants.Count > 0 && ActionDataReceived != null) ActionDataReceived(Participants[0], data);
    }
}
