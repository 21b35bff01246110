/*
 * Pairs an ABInfo with a key, the loaded GameObject and a texture callback.
 */
using UnityEngine;

internal class LoadingItem
{
	public LoadingItem(ABInfo _info)
	{
		this.m_ABInfo = _info;
	}

	public int m_KeyID;

	public ABInfo m_ABInfo;

	public GameObject m_GameObject;

	public System.Action<Texture> m_OnLoaded;
}
