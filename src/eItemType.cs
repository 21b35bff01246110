/// <summary>
/// Item kinds: BEAT is value 0 and GOLD is value 1.
/// </summary>
public enum eItemType
{
    BEAT,
    GOLD,
}
