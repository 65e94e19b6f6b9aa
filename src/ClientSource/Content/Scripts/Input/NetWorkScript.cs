using System;
using System.Collections.Generic;
using UnityEngine;

namespace GAME_PACKET_DATA
{
    /// <summary>
    /// Requests (RQ) set a type id and encode in their constructor. Responses and notices (RS/NT)
    /// only record a read offset.
    /// </summary>
    public class GAME_PACKET_RQ_HEARTBEAT : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_HEARTBEAT()
        {
            // Type_ID is assigned before EncodeTPacket. Keep this order in every request so the
            // encode call sees this packet's id.
            Type_ID = (uint)BTEnum.PACKET_R_HEARTBEAT;//0001.0000 0001
            EncodeTPacket();
        }
    }

    public class GAME_PACKET_RQ_LOGIN : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_LOGIN()
        {
            // Login has no fields of its own; only its type id is set.
            Type_ID = (uint)BTEnum.GAME_PACKET_R_LOGIN;//0004.0000 0001
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 방 만들기 요청
    /// </summary>
    public class GAME_PACKET_RQ_CREATE_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_CREATE_ROOM()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_CREATE_ROOM;//0004.0000 0011
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 방 만들기 결과
    /// </summary>
    public class GAME_PACKET_RS_CREATE_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public string RoomUid;

        /// <summary>
        /// Response constructors store the offset in m_uiOffset and set no Type_ID. Fields such as
        /// RoomUid stay null until filled elsewhere.
        /// </summary>
        public GAME_PACKET_RS_CREATE_ROOM( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 방 찾기 요청
    /// </summary>
    public class GAME_PACKET_RQ_FIND_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_FIND_ROOM()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_FIND_ROOM;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 방 찾기 결과
    /// </summary>
    public class GAME_PACKET_RS_FIND_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public string RoomUid;
        /// <summary>
        /// Address of the server holding the found room. ServerPort is a UInt16, so it ranges from
        /// 0 to 65535.
        /// </summary>
        public string ServerIp;
        public UInt16 ServerPort;
        public int StageId;

        public GAME_PACKET_RS_FIND_ROOM( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 방 참가 요청
    /// </summary>
    public class GAME_PACKET_RQ_JOIN_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_JOIN_ROOM()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_JOIN_ROOM;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 방 참가 결과
    /// </summary>
    /// <remarks>성공 1, 실패 2</remarks>
    public class GAME_PACKET_RS_JOIN_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// 참가 결과. 성공 1, 실패 2
        /// </summary>
        public byte State;

        public GAME_PACKET_RS_JOIN_ROOM( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 초대 요청
    /// </summary>
    public class GAME_PACKET_RQ_INVITE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_INVITE()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_INVITE;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 초대 공지
    /// </summary>
    public class GAME_PACKET_NT_INVITE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public string RoomUid;
        public string NickName;

        /// <summary>
        /// 방 들어가기에 필요한 IP, Port 정보. Notify packet내에서 communication server를 찾으면서 명시적으로 지정됨.
        /// </summary>
        public string Ip;
        /// <summary>
        /// Same UInt16 port range as ServerPort in the find-room result.
        /// </summary>
        public UInt16 Port;

        public UInt64 RoomOwnerIndex;
        public int StageId;

        public GAME_PACKET_NT_INVITE( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 방나가기
    /// </summary>
    public class GAME_PACKET_NT_EXIT_USER_ROOM : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 UserIndex;

        public GAME_PACKET_NT_EXIT_USER_ROOM( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// Lobby에 있을 때 다른 소환사의 볼정보
    /// </summary>
    public class RoomUserBallInfo
    {
        public UInt64 Index;
        public int Id;
        public Int16 Level;

        /// <summary>
        /// Plain holder. The constructor copies index, id and level as given, with no range checks.
        /// </summary>
        public RoomUserBallInfo( UInt64 index, int id, Int16 level )
        {
            this.Index = index;
            this.Id = id;
            this.Level = level;
        }
    }

    /// <summary>
    /// Lobby에 있을 때 다른 소환사의 정보
    /// </summary>
    public class RoomUserInfo
    {
        public UInt64 UserIndex;
        public string NickName;
        public Int32 Level;
        public Int32 TotalHp;
        /// <summary>
        /// Fixed at four slots. Each entry is null until assigned, so readers need a null check.
        /// </summary>
        public RoomUserBallInfo[] BallInfos = new RoomUserBallInfo[ 4 ];
    }

    /// <summary>
    /// 방에 들어갔을 때 자신의 정보
    /// </summary>
    public class GAME_PACKET_NT_USER_INFO : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// Null on a new instance until assigned.
        /// </summary>
        public RoomUserInfo UserInfo;

        public GAME_PACKET_NT_USER_INFO( int offSet )
        {
            m_uiOffset = offSet;

        }
    }
    /// <summary>
    /// 방 입장 완료 정보. Lobby 화면은 이 정보를 통해 그림
    /// </summary>
    public class GAME_PACKET_NT_ROOM_USER_INFO_LIST : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 RoomOwnerUid;
        /// <summary>
        /// Starts as an empty list, so a new packet never has a null list. An empty list means no
        /// users were added.
        /// </summary>
        public List<RoomUserInfo> UserInfoList = new List<RoomUserInfo>();

        public GAME_PACKET_NT_ROOM_USER_INFO_LIST( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 게임 시작 요청
    /// </summary>
    public class GAME_PACKET_RQ_LOAD_START : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// Not set by the constructor; it stays null unless the caller assigns it.
        /// </summary>
        public String RoomUid;

        public GAME_PACKET_RQ_LOAD_START()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_LOAD_START;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 게임 시작 알림
    /// </summary>
    public class GAME_PACKET_NT_PAGE_LOAD_START : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 RoomOwnerUid;
        public UInt32 BossHp;
        public UInt32 PartsId;
        /// <summary>
        /// Byte fields cap at 255, so WaveCount and MaxWaveCount cannot exceed it.
        /// </summary>
        public Byte PartsState;
        public Byte WaveCount;
        public Byte MaxWaveCount;

        public GAME_PACKET_NT_PAGE_LOAD_START( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 게임 로딩 완료
    /// </summary>
    public class GAME_PACKET_RQ_PAGE_LOAD_END : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public String RoomUid;

        public GAME_PACKET_RQ_PAGE_LOAD_END()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_LOAD_END;
            EncodeTPacket();
        }
    }

    #region 돌입
    /// <summary>
    /// 돌입 요청
    /// </summary>
    public class GAME_PACKET_RQ_ATTACK : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 BallIndex;
        /// <summary>
        /// CriticalCount and AttackCount are bytes, each from 0 to 255.
        /// </summary>
        public Byte CriticalCount;
        public Byte AttackCount;
        /// <summary>
        /// Signed 32-bit, so the largest total that fits is 2,147,483,647.
        /// </summary>
        public Int32 TotalDamage;

        public GAME_PACKET_RQ_ATTACK()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_ATTACK;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 돌입 공지
    /// </summary>
    public class GAME_PACKET_NT_ATTACK : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 UserIndex;
        public UInt64 BallIndex;
        public Byte CriticalCount;
        public Int32 TotalDamage;
        public Byte PartsState;

        public GAME_PACKET_NT_ATTACK( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 데미지
    /// <summary>
    /// 데미지 요청
    /// </summary>
    public class GAME_PACKET_RQ_DAMAGE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 BallIndex;
        public Byte CriticalCount;
        public Int32 TotalaDamage;

        public GAME_PACKET_RQ_DAMAGE()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_DAMAGE;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 데미지 공지
    /// </summary>
    public class GAME_PACKET_NT_DAMAGE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 UserIndex;
        public UInt64 BallIndex;
        public Byte CriticalCount;
        public Int32 TotalBallHp;
        public Int32 TotalaDamage;

        public GAME_PACKET_NT_DAMAGE( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 스킬
    /// <summary>
    /// sp 게이지 충전 요청
    /// </summary>
    public class GAME_PACKET_RQ_SP_POINT : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public Int32 SpPoint;

        public GAME_PACKET_RQ_SP_POINT()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_SP_POINT;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 스킬 요청
    /// </summary>
    public class GAME_PACKET_RQ_SKILL : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// BallIndex is UInt64 here, as in the attack and damage packets.
        /// </summary>
        public UInt64 BallIndex;
        public Int32 SkillId;
        public Byte CriticalCount;
        public Int32 TotalMemage;

        public GAME_PACKET_RQ_SKILL()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_SKILL;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 스킬 공지
    /// </summary>
    public class GAME_PACKET_NT_SKILL : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 UserIndex;
        public UInt64 BallIndex;
        public Int32 SkillId;
        public Int32 TotalDamage;
        public Byte PartsState;

        public GAME_PACKET_NT_SKILL( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 코인슛
    /// <summary>
    /// 코인슛 횟수 요청
    /// </summary>
    public class GAME_PACKET_RQ_BONUS_GAME : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// The matching reply is GAME_PACKET_RS_BONUS_GAME, which carries CoinAmount.
        /// </summary>
        public Int32 HitCount;

        public GAME_PACKET_RQ_BONUS_GAME()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_BONUS_GAME;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 코인슛 결과
    /// </summary>
    public class GAME_PACKET_RS_BONUS_GAME : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public Int32 CoinAmount;

        public GAME_PACKET_RS_BONUS_GAME( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region Entity 죽음
    /// <summary>
    /// 공의 HP가 0 이하 인 경우
    /// </summary>
    public class GAME_PACKET_NT_USER_DIED : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public UInt64 UserIndex;

        public GAME_PACKET_NT_USER_DIED( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 인게임 시작 Notify(내용없음)
    /// <summary>
    /// 앞선 소환사가 모두 완료 후 브로드 캐스트. 본클라 인게임 시작(내용 없음)
    /// </summary>
    public class GAME_PACKET_NT_PLAY_START : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// No payload; receiving this packet is the whole message.
        /// </summary>
        public GAME_PACKET_NT_PLAY_START( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 보상
    /// <summary>
    /// Plain reward holder. The constructor copies all four values unchanged.
    /// </summary>
    public class RewardData
    {
        public byte CostType;
        /// <summary>
        /// CostId is Int16, so it ranges from -32768 to 32767.
        /// </summary>
        public Int16 CostId;
        public Int32 CostAmount;
        public byte Flag;

        public RewardData( byte costType, Int16 costId, Int32 costAmount, byte flag )
        {
            this.CostType = costType;
            this.CostId = costId;
            this.CostAmount = costAmount;
            this.Flag = flag;
        }
    }

    public class RewardBallData
    {
        public UInt64 BallIndex;
        public Int16 BallId;
        public byte Flag;

        public RewardBallData( UInt64 ballIndex, Int16 ballId, byte flag )
        {
            this.BallIndex = ballIndex;
            this.BallId = ballId;
            this.Flag = flag;
        }
    }

    public class RewardEquipData
    {
        public UInt64 EquipIndex;
        public Int16 EquipId;
        /// <summary>
        /// Atk, Hp and Def are Int16 (-32768 to 32767). Luck and Speed are bytes (0 to 255).
        /// </summary>
        public Int16 Atk;
        public Int16 Hp;
        public byte Luck;
        public byte Speed;
        public Int16 Def;
        public byte Flag;

        public RewardEquipData( UInt64 equipIndex, Int16 equipId, Int16 atk, Int16 hp, byte luck, byte speed, Int16 def, byte flag )
        {
            this.EquipIndex = equipIndex;
            this.EquipId = equipId;
            this.Atk = atk;
            this.Hp = hp;
            this.Luck = luck;
            this.Speed = speed;
            this.Def = def;
            this.Flag = flag;
        }
    }
    #endregion

    #region 결과
    /// <summary>
    /// 성공 시, 결과 정보
    /// </summary>
    public class GAME_PACKET_NT_RESULT_SUCCESS : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// 유저 레벨
        /// </summary>
        public Int32 UserLevel;
        /// <summary>
        /// 소환사 획득 경험치
        /// </summary>
        public UInt64 Exp;
        /// <summary>
        /// 몬핀 재화
        /// </summary>
        public Int32 MonpinPoint;

        /// <summary>
        /// 아이템, 재료, 골드 보상 정보. 중복가능
        /// </summary>
        public List<RewardData> RewardDatas = new List<RewardData>();

        /// <summary>
        /// 몬스터 찡긋볼 보상 정보. 중복불가
        /// </summary>
        public List<RewardBallData> RewardBallDatas = new List<RewardBallData>();

        /// <summary>
        /// 장비 보상 정보. 랜덤능력치정보 포함.
        /// </summary>
        public List<RewardEquipData> RewardEquipDatas = new List<RewardEquipData>();

        /// <summary>
        /// 찡긋볼 레벨업, 경험치 정보.
        /// </summary>
        public List<UpdateEndBall> UpdateEndBalls = new List<UpdateEndBall>();

        /// <summary>
        /// The four reward lists start empty, so readers can iterate them without a null check.
        /// </summary>
        public GAME_PACKET_NT_RESULT_SUCCESS( int offSet )
        {
            m_uiOffset = offSet;
        }
    }

    /// <summary>
    /// 찡긋볼 레벨업, 경험치 정보.
    /// </summary>
    public class UpdateEndBall
    {
        /// <summary>
        /// 볼 개체 고유번호
        /// </summary>
        public UInt64 BallIndex;
        /// <summary>
        /// 게임 플레이 후 볼 레벨
        /// </summary>
        public int BallLevel;
        /// <summary>
        /// 게임 플레이 후 볼 경험치
        /// </summary>
        public UInt64 BallExp;

        /// <summary>
        /// Copies the values as given, with no range checks.
        /// </summary>
        public UpdateEndBall( UInt64 ballIndex, int ballLevel, UInt64 ballExp )
        {
            this.BallIndex = ballIndex;
            this.BallLevel = ballLevel;
            this.BallExp = ballExp;
        }
    }
    #endregion

    #region 에러메시지
    /// <summary>
    /// 에러 메시지
    /// </summary>
    public class GAME_PACKET_NT_ERROR : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        /// <summary>
        /// 보낸 패킷의 타입
        /// </summary>
        public Int32 SendPacketType;
        /// <summary>
        /// 에러 코드
        /// </summary>
        public Int32 ErrorCode;

        public GAME_PACKET_NT_ERROR( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 프리미엄 이어하기
    /// <summary>
    /// 프리미엄 골드볼 이어하기 요청
    /// </summary>
    public class GAME_PACKET_RQ_USER_CONTINUE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_USER_CONTINUE()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_USER_CONTINUE;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 프리미엄 골드볼 이어하기 완료
    /// </summary>
    public class GAME_PACKET_RS_USER_CONTINUE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public Int32 GoldenBall;
        /// <summary>
        /// Signed 32-bit counts. The same pair appears in GAME_PACKET_NT_CONTINUE.
        /// </summary>
        public Int32 FreeGoldenBall;

        public GAME_PACKET_RS_USER_CONTINUE( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region 게임 이어하기
    /// <summary>
    /// 이어하기 요청
    /// </summary>
    public class GAME_PACKET_RQ_GAME_CONTINUE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_GAME_CONTINUE()
        {
            Type_ID = (uint)BTEnum.GAME_PACKET_R_GAME_CONTINUE;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// 이어하기 완료
    /// </summary>
    public class GAME_PACKET_NT_CONTINUE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public Int32 GoldenBall;
        public Int32 FreeGoldenBall;

        public GAME_PACKET_NT_CONTINUE( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion

    #region Bye
    /// <summary>
    /// 연결 종료
    /// </summary>
    public class GAME_PACKET_RQ_BYE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RQ_BYE()
        {
            // Bye has no fields, and its acknowledgement GAME_PACKET_RS_BYE carries none either.
            Type_ID = (uint)BTEnum.GAME_PACKET_R_BYE;
            EncodeTPacket();
        }
    }

    /// <summary>
    /// Bye Ack
    /// </summary>
    public class GAME_PACKET_RS_BYE : GAME_COMMONHEADPACKET.PACKET_BASE
    {
        public GAME_PACKET_RS_BYE( int offSet )
        {
            m_uiOffset = offSet;
        }
    }
    #endregion


}

namespace CLIENT
{
    public class CliNet
    {
        public class Defines
        {
            /// <summary>
            /// 1024 * 80 = 81,920 bytes.
            /// </summary>
            public const uint _PACKET_MTU = ( 1024 * 80 );     // 패킷 통신 메모리 풀 최대 사이즈
            public const uint _MAX_USER_ID_SIZE = 64;          // 최대 계정 ID 문자열 길이
            public const uint _MAX_NICK_NAME_SIZE = 20;         // 최대 닉네임 길이
            /// <summary>
            /// 20 covers the longest dotted IPv4 text, which is 15 characters.
            /// </summary>
            public const uint MAX_IP_SIZE = 20;
            public const uint MAX_SEND_DATA = 1024;             // 유니코드 제외
            /// <summary>
            /// 40 * 1024 = 40,960, which is forty times MAX_SEND_DATA's 1,024.
            /// </summary>
            public const uint MAX_RECV_DATA = 40 * 1024;        // 유니코드 제외
            /// <summary>
            /// Eight deck slots, while RoomUserInfo holds only four ball entries.
            /// </summary>
            public const uint MAX_DECK_SLOT = 8;                // 사용가능한 덱(찡그볼) 슬롯의 수
        }
    }
}
