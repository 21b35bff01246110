/// <summary>
/// Rental lengths; the value indexes an item's Price array.
/// </summary>
public enum DAY
{
    DAY_1,
    DAY_7,
    DAY_30,
    UNLIMITED,
}
