/// <summary>
/// How a room is entered, sent as a byte when entering.
/// </summary>
public enum ENTER_TYPE
{
    PLAYER,
}
