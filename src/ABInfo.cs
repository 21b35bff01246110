/// <summary>
/// Where an asset lives: its bundle's path on the asset server, the bundle's CRC (0: not
/// checked) and version, and the asset's name in the bundle.
/// </summary>
[System.Serializable]
public class ABInfo
{
    public string AssetName;
    public uint CRC;
    public string Path;
    public int Version;
}
