/*
 * Singleton store for the current in-game session: quest type, stage id, party index, helper ball
 * and drop reward ids, all set together by InitGameData. It also keeps a four-slot table of room
 * users for multiplayer. Slot 0 is the room owner, written by SetRoomOwner. UpdateRoomUserInfo
 * either replaces the entry of a matching user or fills the first empty guest slot. Lookups return
 * null when nothing matches.
 */
using System.Collections.Generic;

public class InGameDataManager : SingletoneMonobehaviour<InGameDataManager>
{
    #region MULTI
    /// <summary>
    /// Fixed four slots; the array position is the slot number, and slot 0 is set only through
    /// SetRoomOwner.
    /// </summary>
    private GAME_PACKET_DATA.RoomUserInfo[] _roomUserInfos = new GAME_PACKET_DATA.RoomUserInfo[4];

    public GAME_PACKET_DATA.RoomUserInfo[] roomUserInfos { get { return _roomUserInfos; } }
    #endregion

    bool mIsMulti;
    public bool isMulti { get { return mIsMulti; } set { mIsMulti = value; } }
    
    public GAME_COMMONHEADPACKET.PACKET_BASE packet { get; set; }

    int mCurrentPartyindex;

    public int PartyIndex
    {
        get { return mCurrentPartyindex; }
        set { mCurrentPartyindex = value; }
    }

    QuestType mQuestType;
    public QuestType QuestType
    {
        get { return mQuestType; }
        set { mQuestType = value; }
    }

    RBallInfo mHelperBallInfo;
    public RBallInfo HelperBallInfo
    {
        get { return mHelperBallInfo; }
        set { mHelperBallInfo = value; }
    }

    int mStageId;
    public int StageId
    {
        get { return mStageId; }
        set { mStageId = value; }
    }

    List<int> mDropRewardIds;
    public List<int> DropRewardIds
    {
        get { return mDropRewardIds; }
        set { mDropRewardIds = value; }
    }

    public void InitGameData( QuestType aQuestType, int aStageId, int partyindex, RBallInfo aHelperBallInfo, List<int> aDropRewardIds )
    {
        mCurrentPartyindex = partyindex;
        mQuestType = aQuestType;
        mHelperBallInfo = aHelperBallInfo;
        mStageId = aStageId;
        mDropRewardIds = aDropRewardIds;
    }

    #region MULTI
    /// <summary> 방장 정보 등록
    /// </summary>
    public void SetRoomOwner( GAME_PACKET_DATA.RoomUserInfo info )
    {
        _roomUserInfos[0] = info;
    }

    /// <summary> 방 유저 정보 클리어
    /// </summary>
    public void ClearRoomUserInfo()
    {
        // Clears all four slots, including the owner in slot 0.
        for ( int i = 0; i < 4; ++i ) {
            _roomUserInfos[i] = null;
        }
    }

    /// <summary> 방 유저 정보를 리턴한다.
    /// </summary>
    public GAME_PACKET_DATA.RoomUserInfo GetRoomUserInfo( int index )
    {
        // An out-of-range index returns null instead of throwing; for example, index 4 or -1 gives
        // null.
        if ( index >= 0 && index < _roomUserInfos.Length ) {
            return _roomUserInfos[index];
        }
        return null;
    }

    public GAME_PACKET_DATA.RoomUserInfo GetRoomUserInfo( ulong userIndex )
    {
        foreach ( var userInfo in _roomUserInfos ) {
            if ( userInfo != null && userInfo.UserIndex == userIndex ) {
                return userInfo;
            }
        }
        return null;
    }
    /// <summary> 방 유저 정보를 갱신한다.
    /// </summary>
    public int UpdateRoomUserInfo( GAME_PACKET_DATA.RoomUserInfo info )
    {
        // The first pass matches by UserIndex across all four slots, owner included, and replaces
        // that entry in place.
        for ( int i = 0; i < 4; ++i ) {
            if ( _roomUserInfos[i] == null ) {
                continue;
            }
            if ( _roomUserInfos[i].UserIndex == info.UserIndex ) {
                _roomUserInfos[i] = info;
                return i;
            }
        }
        // The second pass starts at 1 so that a new user never takes the owner slot. With [owner,
        // A, null, null], a new user B goes into slot 2 and 2 is returned. When slots 1 to 3 are
        // full and no user matches, it logs and returns -1.
        for ( int i = 1; i < 4; ++i ) {
            if ( _roomUserInfos[i] == null ) {
                _roomUserInfos[i] = info;
                return i;
            }
        }

        JJDebug.Log( "Can't Update Room User Info : " + info.UserIndex );
        return -1;
    }
    #endregion
}
