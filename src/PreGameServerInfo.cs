/// <summary>
/// Holds the network key as a static string, sent by the disconnect component.
/// </summary>
internal class PreGameServerInfo
{
    public static string network_key;

    public PreGameServerInfo()
    {
    }
}
