using System.Collections.Generic;
using System.IO;

using SA.Common.Pattern;

using UnityEngine;

/// <summary>
/// The multiplayer battle's link to GooglePlayRTM. Once a match is found, the participants
/// sorted by id give the sides: the first is MULTI_PLAYER1, the second MULTI_PLAYER2. A skill
/// use is sent to the other side and queued on both for the same FirstRun tick.
/// </summary>
public class MultiManager : MonoBehaviour {
    public static MultiManager Instance;
    public UnitValue.TeamSide MultiSide = UnitValue.TeamSide.NONE;
    /// <summary>Ticks between sending a skill and firing it, so the message arrives in time.</summary>
    public uint SkillTicDelay = 10;

    private GP_Participant mMe, mOther;

    public static bool isInit()
    {
        return Instance != null && Instance.MultiSide != UnitValue.TeamSide.NONE;
    }

    public static bool IsMine(UnitValue.TeamSide side)
    {
        return Instance != null && Instance.MultiSide == side;
    }

    void Awake()
    {
        Instance = this;
        GooglePlayRTM.ActionMatchFound += onMatchFound;
        GooglePlayRTM.ActionDataReceived += onDataReceived;
        onMatchFound();
    }

    void OnDestroy()
    {
        GooglePlayRTM.ActionMatchFound -= onMatchFound;
        GooglePlayRTM.ActionDataReceived -= onDataReceived;
    }

    public GP_Participant getMyParticipant()
    {
        return mMe;
    }

    public GP_Participant getOtherParticipant()
    {
        return mOther;
    }

    private void onMatchFound()
    {
        List<GP_Participant> participants = Singleton<GooglePlayRTM>.Instance.Participants;
        if (participants.Count == 0) return;

        mMe = participants[0];
        mOther = participants.Count > 1 ? participants[1] : null;

        bool isFirst = mOther == null || string.CompareOrdinal(mMe.id, mOther.id) < 0;
        MultiSide = isFirst ? UnitValue.TeamSide.MULTI_PLAYER1 : UnitValue.TeamSide.MULTI_PLAYER2;
    }

    public void SendUnitSkill(Unit unit, Vector3 pos)
    {
        uint tic = FirstRun.Instance.TimeTic + SkillTicDelay;

        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(unit.unitValue.UnitIndex);
        writer.Write(tic);
        writer.Write(unit.CurrentSkillIndex);
        writer.Write(pos.x);
        writer.Write(pos.y);
        Singleton<GooglePlayRTM>.Instance.SendDataToAll(stream.ToArray());

        unit.addSkillFire(tic, unit.CurrentSkillIndex, pos);
    }

    /// <summary>
    /// Queues a skill the other side sent on the same unit here, found by its UnitIndex (both
    /// sides make their units in the same order).
    /// </summary>
    private void onDataReceived(GP_Participant sender, byte[] data)
    {
        if (mMe != null && sender.id == mMe.id) return;

        BinaryReader reader = new BinaryReader(new MemoryStream(data));
        uint unitIndex = reader.ReadUInt32();
        uint tic = reader.ReadUInt32();
        int skillIndex = reader.ReadInt32();
        Vector3 pos = new Vector3(reader.ReadSingle(), reader.ReadSingle(), 0.0f);

        foreach (UnitValue unitValue in GameManager.UnitValueList) {
            if (unitValue != null && unitValue.UnitIndex == unitIndex) {
                unitValue.unit.addSkillFire(tic, skillIndex, pos);
                return;
            }
        }
    }
}
