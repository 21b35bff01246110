using UnityEngine;

public class NetComponent_RecvQuizEventInfo : EventComponent_OneWay
{
    public NetComponent_RecvQuizEventInfo()
        : base()
    {
        // Registers RecvInfo as the handler for SC_ANS_EVENT packets on this component's packet
        // listener.
        m_PacketListner.AddPacketProc(PacketType.SC_ANS_EVENT, RecvInfo);
    }

    void RecvInfo(Packet _pac)
    {
        // The first byte selects a sub-protocol, and only value 3 is handled; any other value
        // leaves the switch without reading more of the packet or changing any state.
        byte subProtocol = _pac.ReadAsUInt08();
        switch (subProtocol)
        {
            case 3:
                {
                    // The quiz info is created once and then reused, so each later packet
                    // overwrites the fields of the same instance.
                    if (PlayerInfo.Inst.QuizEventInfo == null)
                    {
                        PlayerInfo.Inst.QuizEventInfo = new QuizEventInfo();
                    }

                    QuizEventInfo eventInfo = PlayerInfo.Inst.QuizEventInfo;
                    // The reads must stay in this order because each one advances through the
                    // packet: the state byte, a string of length 60, then four UInt32 values.
                    eventInfo.State = (EventRoomState)_pac.ReadAsUInt08();

                    if (eventInfo.State == EventRoomState.BEFORE)
                    {
                        string str = _pac.ReadAsString(60);
                        str = "1985/07/14-11:59:00.000";
                        eventInfo.EventTime = TimeManager.ConvertDateTime(str);
                    }
                    else
                    {
                        // 시작 시간
                        string str = _pac.ReadAsString(60);
                        eventInfo.EventTime = TimeManager.ConvertDateTime(str);
                    }

                    // 참가자 수
                    eventInfo.NowUser = _pac.ReadAsUInt32();
                    // 보상 정보
                    eventInfo.RewardType = (eItemType)_pac.ReadAsUInt32();
                    // 전체 터진 보상
                    eventInfo.TotalReward = _pac.ReadAsUInt32();
                    // 터진 보상
                    eventInfo.Prize = _pac.ReadAsUInt32();

                    // The info is published only after every field has been filled in.
                    EventHub.QuizEventInfo(eventInfo);
                }
                break;
        }            

    }
}
