using UnityEngine;

/// <summary>
/// The server settings, read from Resources/Server.json.
/// </summary>
public class Server : Singleton<Server>
{
    public string AssetURL;
    public string GameServerIP;
    public int GameServerPort;

    public Server()
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Server").text, this);
    }
}
