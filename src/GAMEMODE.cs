/// <summary>
/// Game modes, including the ranking ones PlayerInfo's RankingMode holds.
/// </summary>
public enum GAMEMODE
{
    NONE,
    CLASSIC,
    SURVIVAL,
    RANK_BUBBLE,
    RANK_CLASSIC,
}
