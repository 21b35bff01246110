/*
 * Holds a ranking-mode change callback on the singleton, plus a static quiz event that
 * QuizEventInfo raises when subscribed.
 */
using System;

public class EventHub : Singleton<EventHub>
{
    /// <summary>Raised whenever PlayerInfo's ranking mode changes.</summary>
    public Action<GAMEMODE> OnChangeRankingMatchModeType;

    public static event Action<QuizEventInfo> OnQuizEventInfo;

    public static void QuizEventInfo(QuizEventInfo _info)
    {
        if (OnQuizEventInfo != null)
            OnQuizEventInfo(_info);
    }
}
