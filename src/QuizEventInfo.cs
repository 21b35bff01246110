using System;

public class QuizEventInfo
{
    public EventRoomState State;
    public DateTime EventTime;  // 시작, 종료 시간
    public uint NowUser;        // 현재 접속 인원
    public eItemType RewardType;    // 보상의 타입
    public uint TotalReward;        // 전체 보상
    public uint Prize;              // 보상

    public int Day
    {
        get
        {
            return TimeManager.CalculationTime(EventTime).Days;
        }
    }

    public int Minutes
    {
        get
        {
            // TimeSpan.Minutes is only the minutes part, not total minutes, so it ranges -59..59;
            // a span of 1 day 2 hours 5 minutes gives 5.
            return TimeManager.CalculationTime(EventTime).Minutes;
        }
    }
}
