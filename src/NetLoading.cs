using UnityEngine;

/// <summary>
/// The loading overlay shown while the game server is asked.
/// </summary>
public class NetLoading : Singleton<NetLoading>
{
    public GameObject m_Overlay = new GameObject("NetLoading");

    public NetLoading()
    {
        m_Overlay.SetActive(false);
    }

    public void StartLoading()
    {
        m_Overlay.SetActive(true);
    }

    public void EndLoadingImmediately()
    {
        m_Overlay.SetActive(false);
    }
}
