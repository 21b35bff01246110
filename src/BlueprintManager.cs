using UnityEngine;

/// <summary>
/// The blueprint screen: keeps the chosen blueprint and shows its name.
/// </summary>
public class BlueprintManager : MonoBehaviour
{
    public UILabel NameLabel;

    public ItemTableClass m_Selected;

    public void OnBlueprint(ItemTableClass _item)
    {
        m_Selected = _item;
        NameLabel.text = ItemManager.Item.GetBlueprintInfo(_item.ID).ItemName;
    }
}
