using UnityEngine;

public class BlueprintSlot : MonoBehaviour
{
    public UISprite Type;
    public UITexture Icon;
    public UISprite Cooltime;
    public UILabel Limit;
    public MoveLabel Name;

    BlueprintManager m_manager;

    ItemTableClass m_item;
    BlueprintInfo m_itemInfo;

    ABInfo m_abInfo;
    /// <summary>
    /// Holds the loader ID while the icon load is pending; LoadedIcon resets it to -1, which tells
    /// OnDestroy whether to cancel the load or unload the asset.
    /// </summary>
    int m_loadingIconID;

    void OnDestroy()
    {
        // A pending load is marked for unload because the texture has not arrived yet.
        if (m_loadingIconID != -1)
        {
            AssetBundleLoader.Inst.SetUnload(m_loadingIconID);
        }

        else if(m_abInfo != null)
        {
            AssetBundleLoader.Inst.UnloadAsset(m_abInfo);
        }
    }

    void OnClick()
    {
        // m_manager is set only when SetBlueprint receives a non-null item.
        m_manager.OnBlueprint(m_item);
    }

    public void SetBlueprint(ItemTableClass item, BlueprintManager manager)
    {
        if (item != null)
        {
            m_manager = manager;

            m_item = item;
            m_itemInfo = ItemManager.Item.GetBlueprintInfo(item.ID);

            Type.spriteName = CustomFunction.GetSlotBgName(m_itemInfo);

            // Hides the cooldown overlay when there is no next time, the comparison fails, or
            // reload is disabled.
            if (item.NextDiyTime == string.Empty || !TimeManager.Compare(item.NextDiyTime) || !m_itemInfo.IsReloadEnable) Cooltime.alpha = 0.0f;

            // This fixed marker string shows the localized indefinite text; any other value is
            // formatted as a time.
            if(item.Expiration == "무기한")
            {
                Limit.text = TextManager.Inst.GetText(TextEnum.Expiration_Indefinite);
            }
            else
            {
                Limit.text = TimeManager.Expiration_Str(item.Expiration);
            }

            Name.SetText(m_itemInfo.ItemName);

            m_abInfo = m_itemInfo.IconABInfo;
            m_loadingIconID = AssetBundleLoader.Inst.ID;
            AssetBundleLoader.Inst.LoadTexture(m_abInfo, m_abInfo.Path, m_loadingIconID, LoadedIcon);
        }
        else
        {
            // A null item hides the slot and leaves every field unset.
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    void LoadedIcon(Texture tex, string str)
    {
        m_loadingIconID = -1;

        Icon.mainTexture = tex;
        CustomFunction.SetDimension(m_itemInfo, Icon, 148, 88);
    }
}
