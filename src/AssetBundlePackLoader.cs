/*
 * Downloads a table that describes a single full-icon asset bundle, loads that bundle through
 * Unity's version-aware cache, and hands textures from it to callers. Co_DownLoadTable must run
 * first: it fills the shared info with the asset name, CRC, path and version. Co_DownLoadCacheIcon
 * then reads info to build the URL and load the bundle. Co_LoadIconTexture can deliver textures
 * only once the bundle is loaded. Callers poll IsLoading, GetProgress and IsFullIconLoadSuccess
 * while the download runs, and ContainIcon tells them which icons have already been delivered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class AssetBundlePackLoader : MonoBehaviour
{
    #region define
    /// <summary>
    /// These PlayerPrefs keys hold the loaded bundle's CRC and version, and they are written only
    /// after a successful download.
    /// </summary>
    const string FULL_ICON_CRC = "full_icon_crc";
    const string FULL_ICON_VER = "full_icon_ver";
    #endregion

    #region 변수는 그냥 변수
    /// <summary>
    /// Co_DownLoadTable fills this, and GetPath and Co_DownLoadCacheIcon read its Path, Version and
    /// CRC, so it stays empty until the table has loaded.
    /// </summary>
    private ABInfo info = new ABInfo();
    /// <summary>
    /// Prefix for asset paths that lack the "(os)" marker; it starts empty.
    /// </summary>
    private string URL = string.Empty;

    private WWW downLoad;
    private AssetBundle fullIconBundle;

    /// <summary> Asset 파일 새로 받아서 로딩 중 인지 </summary>
    private bool bIsLoading = false;
    /// <summary> Asset 로딩이 성공했는지 </summary>
    private bool bFullIconLoadSuccess = false;

    /// <summary>
    /// Holds the asset names (with their "_icon" suffix) of icons that Co_LoadIconTexture has
    /// delivered; it is cleared when the bundle is loaded again.
    /// </summary>
    private List<string> listAssetName = new List<string>();
    #endregion

    #region public funtion

    public bool ContainIcon(string assetname)
    {
        return listAssetName.Contains(assetname);
    }
    public bool IsLoading()
    {
        return bIsLoading;
    }

    public bool IsFullIconLoadSuccess()
    {
        return bFullIconLoadSuccess;
    }

    public ABInfo GetInfo()
    {
        return info;
    }

    public void Awake()
    {
        // Only the CRC key is reset here; the version key keeps its old value until the next
        // successful download overwrites both.
        PlayerPrefs.SetInt(FULL_ICON_CRC, 0);    // 에셋 로딩이 실패했는데, CRC와 버전이 저장될 이유는 없기에..
    }

    public float GetProgress()
    {
        // Reports 0 before any bundle download has started.
        if (downLoad == null)
            return 0;
        return downLoad.progress;
    }

    #endregion




    #region 엑셀 데이타에 의존하는 함수
    public string GetPath( ABInfo _info )
    {
        return GetPath( _info.Path );
    }

    private string GetTablePath( string _path )
    {
        string tablepath;
        // Paths with "(os)" are served from Server.Inst.AssetURL with the marker set to android,
        // so "/lovebeatm/(os)/datatable/fulliconinfo" becomes AssetURL +
        // "/lovebeatm/android/datatable/fulliconinfo.txt".
        if(_path.Contains( "(os)" ) == true)
        {
            tablepath = Server.Inst.AssetURL + _path + ".txt";
            tablepath = tablepath.Replace( "(os)", "android" );
        }
        else
        {
           tablepath = URL + _path + ".txt";
        }

        // The whole URL is lowercased, including the server prefix, so the files on the server
        // must have lowercase names.
        return tablepath.ToLower();
    }

    private string GetPath( string _path )
    {
        string path;
        // Same rule as GetTablePath, with the bundle extension .unity3d.
        if(_path.Contains( "(os)" ) == true)
        {
            path = Server.Inst.AssetURL + _path + ".unity3d";
            path = path.Replace( "(os)", "android" );
        }
        else
        {
            path = URL + _path + ".unity3d";
        }

        return path.ToLower();
    }

    private string GetDecryptedPath( ABInfo _info )
    {
        string path;
        if(_info.Path.Contains( "(os)" ) == true)
        {
            // Same rule as GetPath, with the extension .bytes.
            path = Server.Inst.AssetURL + _info.Path + ".bytes";
            path = path.Replace( "(os)", "android" );
        }
        else
        {
            path = URL + _info.Path + ".bytes";
        }

        return path.ToLower();
    }


    #endregion
    #region Check
    public bool CheckVersion()
    {
        return false;
    }

    #endregion

    #region Download
    public IEnumerator Co_DownLoadTable()
    {
        string tablepath = GetTablePath( "/lovebeatm/(os)/datatable/fulliconinfo" );

        WWW wwwtable = new WWW( AntiCache.URLAntiCacheRandomizer( tablepath ) );
        while ( !wwwtable.isDone )
        {
            yield return null;
        }

        // On any error this logs it and waits one frame, then the check below decides between
        // retrying and showing a popup.
        if ( !string.IsNullOrEmpty( wwwtable.error ) )
        {
            DEBUG.Log( wwwtable.error );
            yield return null;
        }

        // On a timeout the coroutine restarts itself with no limit on retries; any other error
        // shows a popup and leaves the info empty.
        if ( wwwtable.error != null )
        {
            DEBUG.Log( wwwtable.error );

            if ( wwwtable.error.ToLower().Contains( "timed out" ) )
            {
                ErrorPopup.Popup(wwwtable.error + "fulliconinfo");
                StartCoroutine(Co_DownLoadTable());
                yield break;
            }

            ErrorPopup.Popup(wwwtable.error + "fulliconinfo");
            yield break;
        }
        // The table is one comma-separated line: asset name, CRC, path, version. Fewer than four
        // fields throws IndexOutOfRangeException, and a non-numeric CRC or version throws
        // FormatException.
        char[] delimiterChars = { ',' };

        string[] strs = wwwtable.text.Split( delimiterChars );
        wwwtable.Dispose();

        info.AssetName = strs[0];
        info.CRC = Convert.ToUInt32( strs[1] );
        info.Path = strs[2];
        info.Version = Convert.ToInt32( strs[3] );

        yield return null;
    }

    void OnDestroy()
    {
        // Unload(true) also destroys objects already loaded from the bundle, so textures handed
        // out by Co_LoadIconTexture are destroyed along with it.
        if ( fullIconBundle != null )
        {
            fullIconBundle.Unload( true );
            downLoad.Dispose();
        }
    }

    public IEnumerator Co_DownLoadCacheIcon()
    {
        // Once a bundle is held, later calls return at once and reuse it.
        if ( fullIconBundle != null )
        {
            yield break;
        }
        // A non-null downLoad means an earlier attempt ran, so the delivered-icon list is reset
        // before loading again.
        if ( downLoad != null )
        {
            listAssetName.Clear();
            if ( fullIconBundle != null )
                fullIconBundle.Unload( true );
        }
        // Unity's cache must be ready before LoadFromCacheOrDownload can check for a stored copy.
        while ( !Caching.ready )
            yield return null;

        bIsLoading = true;

        string path = GetPath( info );

        // The cache entry is matched by URL and info.Version, and a CRC mismatch makes the load
        // fail. The using block disposes downLoad on every exit, including the yield break used on
        // retry.
        using ( downLoad = WWW.LoadFromCacheOrDownload( AntiCache.URLAntiCacheRandomizer( path ), info.Version, info.CRC ) )
        {
            yield return downLoad;
            if ( downLoad.error != null )
            {
                DEBUG.Log( path );
                DEBUG.Log( info.AssetName + " : " + downLoad.error );
                // A timeout restarts the whole coroutine. bIsLoading stays true across the
                // retries, and this run never updates bFullIconLoadSuccess.
                if ( downLoad.error.ToLower().Contains( "timed out" ) )
                {
                    DEBUG.Log( string.Format( "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ 에셋다운로드 실패 {0} : {1} $$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$", info.AssetName, "Timed out" ) );
                    StartCoroutine( Co_DownLoadCacheIcon() );
                    yield break;
                }

                DEBUG.Log( string.Format( "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ 에셋다운로드 실패 {0} : {1} $$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$", info.AssetName, downLoad.error ) );

                // Asset 다운 실패
            }
            else
            {
                // The CRC is stored with a cast to int, so values above int.MaxValue are stored as
                // negative numbers in an unchecked context.
                fullIconBundle = downLoad.assetBundle;

                // Cache CRC & Version 저장
                PlayerPrefs.SetInt( FULL_ICON_CRC, (int)info.CRC );
                PlayerPrefs.SetInt( FULL_ICON_VER, info.Version );
                downLoad.Dispose();
            }
        }

        // False after a non-timeout failure, when no bundle was loaded.
        bFullIconLoadSuccess = fullIconBundle != null;
        bIsLoading = false;
    }
    #endregion
    #region Icon

    // 아이콘 에셋으로 로딩하는 함수
    public IEnumerator Co_LoadIconTexture(ABInfo info, string textureName, string targetAssetName, int id, Action<Texture, string> setTextureFunction)
    {
        float starttime = Time.time;
        Texture iconTexture = null;

        // This value is overwritten below: the bundle lookup uses info.AssetName, and textureName
        // is only passed back to the callback.
        string filename = Path.GetFileName(textureName);

        // Only assets whose path contains "/itemicon" are served from the bundle; the check
        // ignores case.
        if (info.Path.ToLower().Contains("/itemicon") == false)
        {
            yield break;
        }

        filename = info.AssetName;
        // The bundle stores icons without the "_icon" suffix, so an asset name of "sword_icon" is
        // looked up as "sword".
        filename = filename.Replace("_icon", string.Empty);

        if (fullIconBundle == null)
        {
            yield break;
        }

        // A missing bundle or a missing entry ends the coroutine without calling
        // setTextureFunction.
        if (fullIconBundle.Contains(filename) == false)
        {
        yield break;
        }

        iconTexture = fullIconBundle.LoadAsset<Texture>( filename );
            
        while(iconTexture == null)
        {
            yield return null;
        }


        if(iconTexture != null)
        {
            // ContainIcon later checks the name recorded here, which is the full asset name
            // including "_icon".
            setTextureFunction(iconTexture, textureName);
            listAssetName.Add(info.AssetName);
        }

        yield return null;
    }
    #endregion
}
