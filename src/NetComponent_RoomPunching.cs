using System;
using System.Collections;

/// <summary>
/// Room punching: asks for a room's event and sends password guesses. Each answer reaches
/// ResultCallback with its sub-protocol, the packet read up to the answer's state.
/// </summary>
public class NetComponent_RoomPunching : EventComponent_OneWay
{
    public Action<byte, Packet> ResultCallback;

    bool m_waiting = false;

    public NetComponent_RoomPunching()
    {
        m_PacketListner.AddPacketProc(PacketType.SC_ANS_EVENT, RecvResult);
    }

    public void RequestEventInformation(uint _room)
    {
        Request(PROTOCOL.EVENT_CHANGEDAY_RQ, _room, string.Empty);
    }

    public void RequestEventChallenge(uint _room, string _password)
    {
        Request(PROTOCOL.EVENT_USEPOINT_RQ, _room, _password);
    }

    /// <summary>Yields until the last request is answered.</summary>
    public IEnumerator WaitComplete()
    {
        while (m_waiting)
            yield return null;
    }

    void Request(byte _subProtocol, uint _room, string _password)
    {
        m_waiting = true;
        Packet pac = new Packet();
        pac.Type = (ushort)PacketType.CS_REQ_EVENT;
        pac.Write(_subProtocol);
        pac.Write(_room);
        pac.Write(_password, 4);
        pac.Send();
    }

    void RecvResult(Packet _pac)
    {
        byte type = _pac.ReadAsUInt08();
        if (type != PROTOCOL.EVENT_CHANGEDAY_RP && type != PROTOCOL.EVENT_USEPOINT_RP)
            return;
        m_waiting = false;
        if (ResultCallback != null)
            ResultCallback(type, _pac);
    }
}
