/// <summary>
/// A blueprint's row of the item table.
/// </summary>
[System.Serializable]
public class BlueprintInfo : ItemInfo
{
    public bool IsReloadEnable;
}
