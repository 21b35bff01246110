using UnityEngine;

public static class CustomFunction
{
    /// <summary>The slot background of the item's type.</summary>
    public static string GetSlotBgName(ItemInfo _info)
    {
        return "slot_bg_" + _info.Type.ToString().ToLower();
    }

    /// <summary>The item slot frame of the item's grade.</summary>
    public static string GetItemSlotSpriteName(ItemInfo _info)
    {
        return "item_slot_grade_" + _info.Grade;
    }

    public static string GetItemPriceSpriteName(eItemType _priceType)
    {
        return "icon_price_" + _priceType.ToString().ToLower();
    }

    public static void SetDimension(ItemInfo _info, UITexture _texture, int _width, int _height)
    {
        _texture.width = _width;
        _texture.height = _height;
    }

    /// <summary>Back to the start: every screen and scene object goes.</summary>
    public static void GotoLogo()
    {
        SceneManager.Inst.Clear();
    }
}
