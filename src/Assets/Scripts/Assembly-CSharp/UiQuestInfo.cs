/*
 * A mutable record the multiplayer screens pass along and fill step by step. The type is set at
 * creation, then the host flag, boss, stage and zone are added. The wait room later reads its
 * party and helper data.
 */
using System;

using GAME_PACKET_DATA;

public class UiQuestInfo
{
    public QuestType            Type;
    public int                  BossId;
    public int                  StageId;
    /// <summary>
    /// RoomUid and Ip start as empty strings rather than null.
    /// </summary>
    public string               RoomUid             = string.Empty;
    public string               Ip                  = string.Empty;
    public ulong                HelperUid;
    public int                  PartyIndex;
    public bool                 IsHost;
    public RBallInfo            HelperBallInfo;
    public int                  Port;

    public int                  zoneid;

    public UiQuestInfo(QuestType type)
    {
        this.Type       = type;
    }
}
