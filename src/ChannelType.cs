/// <summary>
/// Kinds of channel: normal or rank.
/// </summary>
public enum ChannelType
{
    NORMAL,
    RANK,
}
