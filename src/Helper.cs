public static class Helper
{
    /// <summary>The item's price for the given rental days.</summary>
    public static int GetRealPrice(ItemInfo _info, DAY _day)
    {
        return _info.Price[(int)_day];
    }
}
