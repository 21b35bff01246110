using UnityEngine;

/// <summary>
///  텍스쳐를 받아서 적용하는 인터페이스
///  중계만 한다.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class TextureAsset : MonoBehaviour
{
    UITexture m_Tex;

    // 로딩 중인 에셋번들의 정보
    ABInfo m_LoadingInfo;
    // 이미 로딩이 끝난 에셋번들의 정보
    ABInfo m_NowInfo;
    // 로딩 중인 요청의 아이디
    int m_ID = -1;

    /// <summary>
    /// Size and alpha read as zero, and writes are ignored, until Awake has found the UITexture.
    /// </summary>
    public int width
    {
        get { if(m_Tex != null) return m_Tex.width; return 0; }
        set { if(m_Tex != null) m_Tex.width = value; }
    }
    public int height
    {
        get { if(m_Tex != null) return m_Tex.height; return 0; }
        set { if(m_Tex != null) m_Tex.height = value; }
    }

    public float alpha
    {
        get { if(m_Tex != null) return m_Tex.alpha; return 0.0f; }
        set { if(m_Tex != null) m_Tex.alpha = value; }
    }

    void Awake()
    {
        m_Tex = this.GetComponent<UITexture>();
    }

    /// <summary>
    /// The pending fetch is cancelled first, then the loaded picture is freed.
    /// </summary>
    void OnDestroy()
    {
        // 로딩이 끝나지 않은 경우는 취소 처리를 한다.
        DestoryLoadingAssetbundle();
        // 로딩위 이미 끝났을 경우 내용물을 파괴
        DestoryLoadedAssetbundle();
    }
    /// <summary>
    /// Cancels any pending fetch and frees the shown picture before starting a new one, so at most
    /// one request is tracked at a time.
    /// </summary>
    public void SetTexture(ABInfo _info)
    {
        // 로딩 도는 중인 애를 지우기
        DestoryLoadingAssetbundle();
        DestoryLoadedAssetbundle();
        // 저도 로딩 중인 놈으로 사용도죠
        m_LoadingInfo = _info;
        // 그리고 기억도죠
        m_ID = AssetBundleLoader.Inst.ID;
        // 로딩 시작
        AssetBundleLoader.Inst.LoadTexture(
            _info,
            LoadedTexture);
    }
    /// <summary>
    /// Same as SetTexture, but passes the remembered ID and an empty string to the loader, and the
    /// callback arrives through the two-argument overload.
    /// </summary>
    public void SetTexture_Icon(ABInfo _info)
    {
        // 로딩 도는 중인 애를 지우기
        DestoryLoadingAssetbundle();
        DestoryLoadedAssetbundle();
        // 저도 로딩 중인 놈으로 사용도죠
        m_LoadingInfo = _info;
        // 그리고 기억도죠
        m_ID = AssetBundleLoader.Inst.ID;
        // 로딩 시작
        AssetBundleLoader.Inst.LoadTexture(
            _info, string.Empty, m_ID,
            LoadedTexture);
    }
    public void Remove()
    {
        // 로딩 도는 중인 애를 지우기
        DestoryLoadingAssetbundle();
        DestoryLoadedAssetbundle();
    }
    /// <summary>
    /// Clearing m_ID here means a later cancel will not send this finished request to SetUnload.
    /// </summary>
    void LoadedTexture(Texture _tex)
    {
        // 아이디 리셋
        m_ID = -1;
        // 텍스쳐 적용
        m_Tex.mainTexture = _tex;
        // 로딩된 놈으로 승급
        m_NowInfo = m_LoadingInfo;
    }
    void LoadedTexture(Texture _tex, string _str)
    {
        LoadedTexture(_tex);
    }
    void DestoryLoadingAssetbundle()
    {
        // 지우려는 아이디를 전송
        if(m_ID != -1)
        {
            AssetBundleLoader.Inst.SetUnload(m_ID);
            m_ID = -1;
            m_LoadingInfo = null;
        }
    }
    void DestoryLoadedAssetbundle()
    {
        // 로딩된 에셋번들의 경우
        if(m_NowInfo != null)
        {
            // Detaches the texture from the widget before its asset is unloaded.
            m_Tex.mainTexture = null;
            AssetBundleLoader.Inst.UnloadAsset(m_NowInfo);
            m_NowInfo = null;
        }
    }
}
