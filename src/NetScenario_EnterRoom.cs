using UnityEngine;

/// <summary>
/// Asks the game server to enter a room with its password; on yes PlayerInfo keeps the room.
/// Its object is destroyed once the answer came.
/// </summary>
public class NetScenario_EnterRoom : MonoBehaviour
{
    PacketListener m_Listener = new PacketListener();
    int m_room;

    public void SetRoom(int _room, string _password, ENTER_TYPE _type, bool _isPassword, bool _isEvent, GAMEMODE _mode)
    {
        m_room = _room;
        m_Listener.AddPacketProc(PacketType.SC_ANS_ENTERROOM, RecvEnterRoom);
        Packet pac = new Packet();
        pac.Type = (ushort)PacketType.CS_REQ_ENTERROOM;
        pac.Write((uint)_room);
        pac.Write(_password, 4);
        pac.Write((byte)_type);
        pac.Send();
    }

    void RecvEnterRoom(Packet _pac)
    {
        if (_pac.ReadAsUInt08() == 0)
            PlayerInfo.Inst.m_EnteredRoom = m_room;
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        m_Listener.RemoveAll();
    }
}
