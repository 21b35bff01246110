// The game's enums, with the members its scripts name.
public enum GAMEMODE
{
    NONE,
    CLASSIC,
    SURVIVAL,
    RANK_BUBBLE,
    RANK_CLASSIC,
}

public enum RotationGameMode
{
    NONE,
    NORMAL,
    TEAM,
    SMTB,
    BOMB,
    ZOMBIE,
}

public enum ChannelType
{
    NORMAL,
    RANK,
}

public enum EQuizType
{
}

public enum EQuizCategory
{
}

public enum EventRoomState
{
    BEFORE,
    START,
    END,
}

public enum eItemType
{
    BEAT,
    GOLD,
}

public enum TextEnum
{
    RoomPunching_Title,
    RoomPunching_Hint,
    End_Event,
    Trade_Error_NotEnoughBeat,
    Expiration_Indefinite,
    Expiration_Remain,
    WaitingRoom_PasswordWarnning,
}

public enum UITYPE
{
    ROOM_PUNCHING_GUEST,
}

public enum TABLE_TYPE
{
    NONE,
    ACCESSORY,
    COSTUME,
    BLUEPRINT,
}

public enum DAY
{
    DAY_1,
    DAY_7,
    DAY_30,
    UNLIMITED,
}

public enum USERINFO_TYPE
{
    CASH_INFO,
}

public enum eSoundEffect
{
    SE_ButtonType1,
    SE_ItemBuy_02,
    Roll_Lock,
}

public enum ENTER_TYPE
{
    PLAYER,
}

/// <summary>Packet types: CS_ from the client, SC_ from the game server.</summary>
public enum PacketType : ushort
{
    SC_ANS_NETWORKKEY = 302,
    SC_ANS_LOGIN = 304,
    SC_ANS_SECRETUPDATE = 427,
    CS_REQ_EVENT = 500,
    SC_ANS_EVENT = 501,
    CS_REQ_ENTERROOM = 502,
    SC_ANS_ENTERROOM = 503,
    CS_REQ_USERINFO = 504,
    SC_ANS_USERINFO = 505,
}
