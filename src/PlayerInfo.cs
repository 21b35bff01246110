using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo : Singleton<PlayerInfo>
{
    // 도전 한 번마다 늘어나는 대기 시간(초)
    const float ROOM_PUNCHING_DELAY = 5.0f;

    public bool m_isLive = false;
    public QuizEventInfo QuizEventInfo = null;
    public NetComponent_RoomPunching m_RoomPunching = new NetComponent_RoomPunching();
    public uint m_Beat = 0;             // 보유 비트 (캐시)
    public int m_EnteredRoom = 0;       // 들어간 방 번호

    GAMEMODE m_RankingMode = GAMEMODE.NONE;
    Dictionary<int, int> m_RoomPunchingCount = new Dictionary<int, int>();
    Dictionary<int, float> m_RoomPunchingEnd = new Dictionary<int, float>();

    public GAMEMODE RankingMode
    {
        get { return m_RankingMode; }
        set
        {
            m_RankingMode = value;
            if (EventHub.Inst.OnChangeRankingMatchModeType != null)
                EventHub.Inst.OnChangeRankingMatchModeType(value);
        }
    }

    public int GetRoomPunchingCount(int _room)
    {
        int count;
        m_RoomPunchingCount.TryGetValue(_room, out count);
        return count;
    }

    /// <summary>
    /// Keeps the room's challenge count and starts a wait that grows with it.
    /// </summary>
    public void SetRoomPunchingDelay(int _room, int _count)
    {
        m_RoomPunchingCount[_room] = _count;
        m_RoomPunchingEnd[_room] = Time.time + _count * ROOM_PUNCHING_DELAY;
    }

    /// <summary>
    /// Seconds left of the room's wait, 0 when none.
    /// </summary>
    public float GetRoomPunchingDelay(int _room)
    {
        float end;
        if (!m_RoomPunchingEnd.TryGetValue(_room, out end))
            return 0.0f;
        return Math.Max(0.0f, end - Time.time);
    }

    public void InitRoomPunchingCount(int _room)
    {
        m_RoomPunchingCount.Remove(_room);
        m_RoomPunchingEnd.Remove(_room);
    }
}
