/*
 * Shows a game mode's room-list icon on this object's UITexture, loaded asynchronously through
 * AssetBundleLoader. SetMode records a loading ID and requests the texture; LoadedTexture clears
 * that ID, unloads the previously held asset and keeps the new one; OnDestroy calls SetUnload
 * while a load is pending, otherwise unloads the held asset.
 */
using UnityEngine;

public class RoomListModeTexture : MonoBehaviour
{
	private UITexture m_Texture;

	private MODEINFO m_Info;

	private ABInfo m_NowABInfo;

	/// <summary>
	/// -1 means no load is pending.
	/// </summary>
	private int m_LoadingID = -1;

	private void Awake()
	{
		m_Texture = GetComponent<UITexture>();
	}

	private void OnDestroy()
	{
		if (m_LoadingID != -1)
		{
			AssetBundleLoader.Inst.SetUnload(m_LoadingID);
			return;
		}
		if (m_NowABInfo != null)
		{
			AssetBundleLoader.Inst.UnloadAsset(m_NowABInfo);
		}
	}

	public void SetMode(GAMEMODE _mode)
	{
		// Returns early when the mode is already set, even if its load is still pending.
		if (m_Info != null && m_Info.MODE == _mode)
		{
			return;
		}
		if (m_LoadingID != -1)
		{
			AssetBundleLoader.Inst.SetUnload(m_LoadingID);
		}
		m_Info = TableManager.Inst.GetModeInfo(_mode);
		if (m_Info != null)
		{
			m_LoadingID = AssetBundleLoader.Inst.ID;
			AssetBundleLoader.Inst.LoadTexture(m_Info.Icon_RoomList, string.Empty, m_LoadingID, LoadedTexture);
		}
	}

	private void LoadedTexture(Texture _tex, string _str, int _id)
	{
		m_LoadingID = -1;
		if (m_NowABInfo != null)
		{
			AssetBundleLoader.Inst.UnloadAsset(m_NowABInfo);
		}
		if (m_Texture != null)
		{
			m_Texture.mainTexture = _tex;
			m_NowABInfo = m_Info.Icon_RoomList;
		}
		else
		{
			DEBUG.Log("UITexture가 없습니다.(RoomListModeTexture)");
			AssetBundleLoader.Inst.UnloadAsset(m_Info.Icon_RoomList);
			// Clearing m_Info stops a later SetMode with the same mode from returning early, so it
			// loads again.
			m_Info = null;
		}
	}
}
