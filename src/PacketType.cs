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
