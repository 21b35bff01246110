/*
 * Checks the icon pack loader and the texture users built on it, inside the game that World.Start
 * brings up. Downloading the table fills the pack's bundle info. Downloading the pack checks its
 * CRC and stores the CRC and version in PlayerPrefs, and single icons are then served from the
 * pack. The TextureAsset tests check that a bundle lives while any widget still shows its texture,
 * and that a newer request wins over one still pending.
 */
using UnityEngine;

public class AssetTests
{
    static AssetBundlePackLoader NewPack()
    {
        World.Start();
        return new GameObject("pack").AddComponent<AssetBundlePackLoader>();
    }

    [Fact]
    public void FullIconPack_LoadsTableThenPack_KeepsCrcAndVersion()
    {
        PlayerPrefs.SetInt("full_icon_crc", 5);
        AssetBundlePackLoader pack = NewPack();
        // Creating the loader is expected to reset the stored pack CRC, here from 5 to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("full_icon_crc"));
        World.Run(pack, pack.Co_DownLoadTable());
        ABInfo info = pack.GetInfo();
        Assert.Equal(("fulliconpack", 2381523286u, "/cdn/(os)/fulliconpack", 3), (info.AssetName, info.CRC, info.Path, info.Version));
        pack.StartCoroutine(pack.Co_DownLoadCacheIcon());
        // StartCoroutine runs the routine up to its first yield, so IsLoading is already true
        // before any frame, and the next line waits for it to drop.
        Assert.True(pack.IsLoading());
        Assert.True(Host.Frames(() => !pack.IsLoading()));
        Assert.True(pack.IsFullIconLoadSuccess());
        // PlayerPrefs holds only int, so the uint CRC is kept by its bits: 2381523286 exceeds
        // int.MaxValue and reads back as -1913444010, which the unchecked cast reproduces.
        Assert.Equal(unchecked((int)2381523286u), PlayerPrefs.GetInt("full_icon_crc"));
        Assert.Equal(3, PlayerPrefs.GetInt("full_icon_ver"));
        GameObject.Destroy(pack.gameObject);
    }

    [Fact]
    public void FullIconPack_CrcMismatch_KeepsNoBundleNorCrc()
    {
        AssetBundlePackLoader pack = NewPack();
        World.Run(pack, pack.Co_DownLoadTable());
        // Raising the expected CRC by one after the table load makes the downloaded pack fail its
        // check.
        pack.GetInfo().CRC++;
        World.Run(pack, pack.Co_DownLoadCacheIcon());
        Assert.Equal(0, PlayerPrefs.GetInt("full_icon_crc"));
        ABInfo hairpin = World.Icon("itemicon", "hairpin_icon");
        // The callback fails the test if it runs, so no icon may come from the rejected pack.
        World.Run(pack, pack.Co_LoadIconTexture(hairpin, "hairpin", "hairpin", 0, (tex, name) => Assert.Fail("no bundle")));
        Assert.False(pack.ContainIcon("hairpin_icon"));
        GameObject.Destroy(pack.gameObject);
    }

    [Fact]
    public void FullIconPack_MissingTable_PopsUpError()
    {
        AssetBundlePackLoader pack = NewPack();
        string url = Server.Inst.AssetURL;
        // Server.Inst is shared by every test, so the URL is put back in finally even if the run
        // fails.
        Server.Inst.AssetURL = url + "/missing";
        try
        {
            World.Run(pack, pack.Co_DownLoadTable());
        }
        finally
        {
            Server.Inst.AssetURL = url;
        }
        Assert.Equal("404 Not Foundfulliconinfo", World.Popup());
        GameObject.Destroy(pack.gameObject);
    }

    [Fact]
    public void ItemIcon_ComesFromFullIconPack()
    {
        World.Start();
        Texture got = null;
        // The request takes the loader's current ID, and the callback keeps whatever texture the
        // frame loop later delivers.
        AssetBundleLoader.Inst.LoadTexture(World.Icon("itemicon", "earring_icon"), "earring", AssetBundleLoader.Inst.ID, (Texture tex, string name) => got = tex);
        Assert.True(Host.Frames(() => got != null));
        Assert.Equal("earring", got.name);
        Assert.True(AssetBundleLoader.Inst.GetComponent<AssetBundlePackLoader>().ContainIcon("earring_icon"));
    }

    [Fact]
    public void TextureAsset_ShowsTexture_RemoveReleasesBundle()
    {
        World.Start();
        TextureAsset asset = new GameObject("texture").AddComponent<TextureAsset>();
        UITexture widget = asset.GetComponent<UITexture>();
        asset.SetTexture(World.Icon("modeicon", "mode_classic_roomlist"));
        Assert.True(Host.Frames(() => widget.mainTexture != null));
        Texture shown = widget.mainTexture;
        asset.Remove();
        Assert.Null(widget.mainTexture);
        // Unity objects compare equal to null once destroyed, so == rather than Assert.Null checks
        // that Remove destroyed the texture that was shown.
        Assert.True(shown == null);
        asset.SetTexture_Icon(World.Icon("modeicon", "mode_survival_roomlist"));
        Assert.True(Host.Frames(() => widget.mainTexture != null));
        Assert.Equal("mode_survival_roomlist", widget.mainTexture.name);
        GameObject.Destroy(asset.gameObject);
    }

    [Fact]
    public void SharedBundle_StaysUntilLastUserLetsGo()
    {
        World.Start();
        TextureAsset[] assets = { new GameObject("a").AddComponent<TextureAsset>(), new GameObject("b").AddComponent<TextureAsset>() };
        foreach (TextureAsset asset in assets)
            asset.SetTexture(World.Icon("modeicon", "mode_survival_roomlist"));
        Assert.True(Host.Frames(() => assets.All(a => a.GetComponent<UITexture>().mainTexture != null)));
        Texture second = assets[1].GetComponent<UITexture>().mainTexture;
        // Both widgets share one bundle, so releasing and destroying the first must leave the
        // second's texture alive; only the last Remove destroys it.
        assets[0].Remove();
        GameObject.Destroy(assets[0].gameObject);
        Assert.False(second == null);
        assets[1].Remove();
        Assert.True(second == null);
    }

    [Fact]
    public void TextureAsset_NewRequestCancelsPendingOne()
    {
        World.Start();
        TextureAsset asset = new GameObject("texture").AddComponent<TextureAsset>();
        UITexture widget = asset.GetComponent<UITexture>();
        asset.SetTexture(World.Icon("modeicon", "mode_classic_roomlist"));
        asset.SetTexture(World.Icon("modeicon", "mode_survival_roomlist"));
        Assert.True(Host.Frames(() => widget.mainTexture != null));
        // After the newer icon shows, 200 more frames with short sleeps give a late result of the
        // first request time to overwrite it.
        for (int frame = 0; frame < 200; ++frame)
        {
            PlayerLoop.Frame();
            Thread.Sleep(1);
        }
        Assert.Equal("mode_survival_roomlist", widget.mainTexture.name);
        GameObject.Destroy(asset.gameObject);
    }

    [Fact]
    public void RoomListModeTexture_ShowsModeIconFromTable()
    {
        World.Start();
        GameObject go = new GameObject("mode");
        UITexture widget = go.AddComponent<UITexture>();
        RoomListModeTexture mode = go.AddComponent<RoomListModeTexture>();
        mode.SetMode(GAMEMODE.CLASSIC);
        Assert.True(Host.Frames(() => widget.mainTexture != null));
        Assert.Equal("mode_classic_roomlist", widget.mainTexture.name);
        // Keeps the loader's ID to check that neither repeating the mode nor switching to
        // RANK_BUBBLE takes a new ID, and that the classic icon stays.
        int next = AssetBundleLoader.Inst.ID;
        mode.SetMode(GAMEMODE.CLASSIC);
        mode.SetMode(GAMEMODE.RANK_BUBBLE);
        Assert.Equal(next, AssetBundleLoader.Inst.ID);
        Assert.Equal("mode_classic_roomlist", widget.mainTexture.name);
        GameObject.Destroy(go);
    }
}
