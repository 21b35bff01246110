/// <summary>Sub-protocols of the event packets.</summary>
public static class PROTOCOL
{
    public const byte EVENT_CHANGEDAY_RQ = 4;
    public const byte EVENT_CHANGEDAY_RP = 5;
    public const byte EVENT_USEPOINT_RQ = 6;
    public const byte EVENT_USEPOINT_RP = 7;
}
