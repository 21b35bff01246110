/*
 * Loads textures for callers by id. Each request stores a LoadingItem in m_Loading and runs
 * Co_Load. Co_Load tries the icon pack first for paths containing "/itemicon". Otherwise, or when
 * the pack gives nothing, it downloads or reuses the bundle at the pack loader's path and counts
 * one more user of it. SetUnload removes the entry, so the texture is never delivered, and a load
 * cancelled this way gives its user back at once. UnloadAsset takes a user away and unloads the
 * bundle when the count reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads textures from asset bundles on the asset server, one pending request a LoadingItem.
/// Item icons come from the full icon pack when it holds them. A bundle stays loaded while
/// anyone uses it.
/// </summary>
public class AssetBundleLoader : MonoBehaviour
{
    static AssetBundleLoader m_inst;

    /// <summary>The id the next request takes.</summary>
    public int ID = 1;

    AssetBundlePackLoader m_PackLoader;
    Dictionary<int, LoadingItem> m_Loading = new Dictionary<int, LoadingItem>();
    Dictionary<string, AssetBundle> m_Bundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Per bundle path, this counts the loaded textures still holding that bundle. A path's entry
    /// here and in m_Bundles are added and removed together.
    /// </summary>
    Dictionary<string, int> m_Users = new Dictionary<string, int>();

    public static AssetBundleLoader Inst
    {
        get
        {
            if (m_inst == null)
                m_inst = new GameObject("AssetBundleLoader").AddComponent<AssetBundleLoader>();
            return m_inst;
        }
    }

    void Awake()
    {
        // The pack loader sits on this same object, so GetComponent<AssetBundlePackLoader> on Inst
        // finds it.
        m_PackLoader = gameObject.AddComponent<AssetBundlePackLoader>();
    }

    public void LoadTexture(ABInfo _info, Action<Texture> _onLoaded)
    {
        // This keys the request with the running ID. Load bumps ID after every request, even one
        // made with a caller's own id.
        Load(_info, ID, _onLoaded);
    }

    public void LoadTexture(ABInfo _info, string _name, int _id, Action<Texture, string> _onLoaded)
    {
        Load(_info, _id, tex => _onLoaded(tex, _name));
    }

    public void LoadTexture(ABInfo _info, string _name, int _id, Action<Texture, string, int> _onLoaded)
    {
        Load(_info, _id, tex => _onLoaded(tex, _name, _id));
    }

    /// <summary>Cancels a pending request: its texture never lands.</summary>
    public void SetUnload(int _id)
    {
        m_Loading.Remove(_id);
    }

    /// <summary>Lets go of a loaded texture's bundle, unloaded when its last user lets go.</summary>
    public void UnloadAsset(ABInfo _info)
    {
        string path = m_PackLoader.GetPath(_info);
        // Unknown or fully released paths are ignored. Two textures from one bundle make the count
        // 2: the first release leaves 1, and the second unloads the bundle.
        if (m_Users.ContainsKey(path) && --m_Users[path] == 0)
        {
            m_Bundles[path].Unload(true);
            m_Bundles.Remove(path);
            m_Users.Remove(path);
        }
    }

    void Load(ABInfo _info, int _id, Action<Texture> _onLoaded)
    {
        LoadingItem item = new LoadingItem(_info);
        item.m_KeyID = _id;
        item.m_OnLoaded = _onLoaded;
        m_Loading[_id] = item;
        ID++;
        StartCoroutine(Co_Load(item));
    }

    IEnumerator Co_Load(LoadingItem _item)
    {
        ABInfo info = _item.m_ABInfo;
        Texture tex = null;
        if (info.Path.ToLower().Contains("/itemicon"))
        {
            // Waits out any pack download in progress so the icon lookup sees the finished pack.
            while (m_PackLoader.IsLoading())
                yield return null;
            yield return m_PackLoader.Co_LoadIconTexture(info, info.Path, info.AssetName, _item.m_KeyID, (t, name) => tex = t);
        }
        // Null when the path is not an icon or the pack did not yield the texture; the bundle
        // itself is used then.
        if (tex == null)
        {
            string path = m_PackLoader.GetPath(info);
            if (!m_Bundles.ContainsKey(path))
            {
                WWW www = WWW.LoadFromCacheOrDownload(path, info.Version, info.CRC);
                yield return www;
                if (www.error != null)
                {
                    ErrorPopup.PopupWWW(www.error, path);
                    // A failed download drops the request without calling back.
                    m_Loading.Remove(_item.m_KeyID);
                    yield break;
                }
                // Another request for this path may have finished during the download. Its bundle
                // is kept and this copy is unloaded.
                if (m_Bundles.ContainsKey(path))
                {
                    www.assetBundle.Unload(true);
                }
                else
                {
                    m_Bundles[path] = www.assetBundle;
                    m_Users[path] = 0;
                }
            }
            // The user is counted before the cancellation check, so UnloadAsset can give it back
            // right away.
            m_Users[path]++;
            tex = m_Bundles[path].LoadAsset<Texture>(info.AssetName);
            if (!m_Loading.ContainsKey(_item.m_KeyID))
                UnloadAsset(info);
        }
        // Remove is false for a cancelled request, so only live requests reach their callback.
        if (m_Loading.Remove(_item.m_KeyID))
            _item.m_OnLoaded(tex);
    }
}
