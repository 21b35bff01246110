/// <summary>
/// An event room's phase: before, started or ended.
/// </summary>
public enum EventRoomState
{
    BEFORE,
    START,
    END,
}
