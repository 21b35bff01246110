/// <summary>
/// One row of the item table.
/// </summary>
[System.Serializable]
public class ItemInfo
{
    public int ID;
    public TABLE_TYPE Type;
    public string ItemName;
    public eItemType PriceType;
    public int[] Price;         // DAY 별 가격
    public int Grade;
    public ABInfo IconABInfo;
}
