// Stand-in for Unity's downloads and asset bundles (WWW, AssetBundle, Caching). Downloads are
// real HTTP requests; an asset bundle here is a zip file with one entry an asset, named by it.
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new();
        readonly Task m_task;
        readonly uint m_crc;
        bool m_isBundle;

        public WWW(string url) => m_task = Fetch(url);

        WWW(string url, uint crc)
        {
            m_crc = crc;
            m_isBundle = true;
            m_task = Fetch(url);
        }

        async Task Fetch(string url)
        {
            try
            {
                HttpResponseMessage r = await s_http.GetAsync(url);
                bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode)
                    error = (int)r.StatusCode + " " + r.ReasonPhrase;
                else if (m_isBundle && m_crc != 0 && Crc32.HashToUInt32(bytes) != m_crc)
                    error = "CRC mismatch: " + url;
                else if (m_isBundle)
                    assetBundle = new AssetBundle(bytes);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>Downloads a bundle; with a crc other than 0, one whose CRC32 differs is refused.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url, crc);

        public bool isDone => m_task.IsCompleted;
        public float progress => isDone ? 1f : 0f;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text => bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
        public AssetBundle assetBundle { get; private set; }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        readonly HashSet<string> m_names;
        readonly List<Object> m_loaded = new();

        internal AssetBundle(byte[] zip)
        {
            using ZipArchive archive = new ZipArchive(new MemoryStream(zip));
            m_names = archive.Entries.Select(e => e.FullName).ToHashSet();
        }

        public bool Contains(string name) => m_names.Contains(name);

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!Contains(name))
                return null;
            Texture t = new Texture { name = name };
            m_loaded.Add(t);
            return t as T;
        }

        /// <summary>With unloadAllLoadedObjects, the assets it gave out are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_names.Clear();
            if (unloadAllLoadedObjects)
                m_loaded.ForEach(o => o.m_destroyed = true);
        }
    }

    public static class Caching
    {
        public static bool ready => true;
    }
}
