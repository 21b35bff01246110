using System.Collections;
using UnityEngine;

/// <summary>
/// The start, put by the host on the first object: connects to the game server, creates the
/// one-way receivers and downloads the full icon pack.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        gameObject.AddComponent<SoundManager>();
        NetworkManager.Inst.SetIPAdress(Server.Inst.GameServerIP, Server.Inst.GameServerPort);
        NetworkManager.Inst.Connect();
        new NetComponent_RecvQuizEventInfo();
        AssetBundleLoader.Inst.StartCoroutine(Co_LoadFullIcon(AssetBundleLoader.Inst.GetComponent<AssetBundlePackLoader>()));
    }

    IEnumerator Co_LoadFullIcon(AssetBundlePackLoader _pack)
    {
        yield return _pack.Co_DownLoadTable();
        yield return _pack.Co_DownLoadCacheIcon();
    }
}
