/// <summary>
/// Kinds of UI; its only member, ROOM_PUNCHING_GUEST, is value 0.
/// </summary>
public enum UITYPE
{
    ROOM_PUNCHING_GUEST,
}
