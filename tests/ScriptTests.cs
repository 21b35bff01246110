/*
 * Checks small game scripts one at a time on bare GameObjects. They are mode sprites, name tag
 * depth, a prefs-clearing button, sound and popup helpers, file saving, disk space, text helpers,
 * bone poses, shoe heights and repeated particles. Each test sets the script's inputs, runs a
 * frame or a call, and compares the visible result.
 */
using System.Runtime.Serialization;
using UnityEngine;

public class ScriptTests
{
    [Fact]
    public void RotationModeSprite_SetsButtonSpritesOfListedModes()
    {
        RotationModeSprite mode = new GameObject("week").AddComponent<UIButton>().gameObject.AddComponent<RotationModeSprite>();
        UIButton button = mode.GetComponent<UIButton>();
        foreach (var (m, art) in new[] { (RotationGameMode.NORMAL, "classic"), (RotationGameMode.TEAM, "survival"), (RotationGameMode.SMTB, "smtb"), (RotationGameMode.BOMB, "bomb"), (RotationGameMode.ZOMBIE, "zombie") })
        {
            // Each listed mode sets both the normal sprite and the _click pressed sprite from the
            // mode's art name.
            mode.SetMode(m);
            Assert.Equal("lobby_slot_week_" + art, button.normalSprite);
            Assert.Equal("lobby_slot_week_" + art + "_click", button.pressedSprite);
        }
        // NONE leaves the sprites of the previous mode, zombie, in place.
        mode.SetMode(RotationGameMode.NONE);
        Assert.Equal("lobby_slot_week_zombie", button.normalSprite);
    }

    [Fact]
    public void MeetingRoomModeSprite_FollowsRankingModeUntilDestroyed()
    {
        PlayerInfo.Inst.RankingMode = GAMEMODE.RANK_BUBBLE;
        GameObject go = new GameObject("meeting");
        UISprite sprite = go.AddComponent<UISprite>();
        go.AddComponent<MeetingRoomModeSprite>();
        // Adding the script sets the base sprite at once.
        Assert.Equal("lobby_slot_meeting_base", sprite.spriteName);
        sprite.spriteName = "other";
        PlayerInfo.Inst.RankingMode = GAMEMODE.RANK_CLASSIC;
        // A change of RankingMode puts the base sprite back over the changed name.
        Assert.Equal("lobby_slot_meeting_base", sprite.spriteName);
        GameObject.Destroy(go);
        sprite.spriteName = "other";
        PlayerInfo.Inst.RankingMode = GAMEMODE.RANK_BUBBLE;
        // After Destroy the script no longer reacts to RankingMode, so the changed name stays.
        Assert.Equal("other", sprite.spriteName);
    }

    [Fact]
    public void CharNameTag_Depth_FollowsParentZ()
    {
        GameObject parent = new GameObject("char");
        parent.transform.localPosition = new Vector3(0, 0, 1.25f);
        UIPanel panel = Host.Child<UIPanel>(parent, "tag");
        panel.gameObject.AddComponent<CharNameTag_Depth>();
        PlayerLoop.Frame();
        // Depth is the parent's z times -100: 1.25 gives -125.
        Assert.Equal(-125, panel.depth);
        GameObject.Destroy(parent);
    }

    [Fact]
    public void ClearUserData_ClickInsideButtonClearsPrefs()
    {
        GameObject go = new GameObject("clear");
        go.AddComponent<ClearUserData>();
        PlayerPrefs.SetInt("key", 1);
        GUI.hostClick = new Vector2(600, 10);
        PlayerLoop.Frame();
        // A click at x 600 falls outside the button and leaves prefs alone; one at x 499 is inside
        // and clears them.
        Assert.Equal(1, PlayerPrefs.GetInt("key"));
        GUI.hostClick = new Vector2(499, 10);
        PlayerLoop.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("key"));
        GameObject.Destroy(go);
    }

    [Fact]
    public void DailyChallengeButton_OpensPanel()
    {
        new GameObject("daily").AddComponent<DailyChallengeButton>().OnDailyChallenge();
        Assert.True(DailyChallengeManager.Inst.m_Panel.activeSelf);
    }

    [Fact]
    public void SoundButton_PlaysItsEffect_SilentWithoutSoundManager()
    {
        GameObject sound = new GameObject("sound");
        sound.AddComponent<SoundManager>();
        GameObject button = new GameObject("button");
        button.AddComponent<SoundButton>().SoundEffect = eSoundEffect.Roll_Lock;
        button.SendMessage("OnClick");
        Assert.Equal(new[] { "Roll_Lock" }, sound.GetComponent<AudioSource>().played);
        GameObject.Destroy(sound);
        Assert.True(SoundManager.Inst == null);
        // With the SoundManager destroyed, this click only has to complete without throwing.
        button.SendMessage("OnClick");
    }

    [Fact]
    public void ErrorPopup_ShowsMessages_ButNotTimeoutsBundlesOrLive()
    {
        UIManager.Inst.m_Popups.Clear();
        ErrorPopup.Popup("Bad data");
        Assert.Equal("Bad data", World.Popup());
        // The popup is placed 150 units above its parent's origin.
        Assert.Equal(new Vector3(0, 150, 0), UIManager.Inst.m_Popups[0].transform.localPosition);
        ErrorPopup.PopupWWW("404 Not Found", "http://host/cdn/android/pack.unity3d");
        // The WWW popup puts the last path part of the URL before the error text.
        Assert.Equal("pack.unity3d404 Not Found", World.Popup());
        ErrorPopup.PopupPasswordWarning();
        Assert.Equal("Enter the room's password.", World.Popup());
        ErrorPopup.Popup("Request Timed Out");
        ErrorPopup.PopupWWW("The AssetBundle can't be loaded", "x");
        PlayerInfo.Inst.m_isLive = true;
        ErrorPopup.Popup("Bad data");
        PlayerInfo.Inst.m_isLive = false;
        // A timeout, a bundle-load error and any popup while live add nothing, so only the three
        // earlier popups remain.
        Assert.Equal(3, UIManager.Inst.m_Popups.Count);
    }

    [Serializable]
    public class Foreign
    {
        public int Value;
    }

    [Fact]
    public void MobileSaveLoad_WritesAndReadsBack()
    {
        MobileSaveLoad.writeBinaryToFile("save.bin", new byte[] { 1, 2, 3 });
        using (FileStream file = MobileSaveLoad.readBinaryFromFilestream("save.bin"))
            Assert.Equal(new byte[] { 1, 2, 3 }, new BinaryReader(file).ReadBytes(4));
        MobileSaveLoad.writeBinaryToFile("save.obj", new ABInfo { AssetName = "a", CRC = 7 });
        Assert.Equal(7u, MobileSaveLoad.readBinaryFromFile<ABInfo>("save.obj").CRC);
        MobileSaveLoad.writeStringToFile("한글 text", "save.txt");
        // Text with non-ASCII characters comes back unchanged.
        Assert.Equal("한글 text", MobileSaveLoad.readStringFromFile("save.txt"));
        Assert.True(MobileSaveLoad.Exists("save.txt"));
        MobileSaveLoad.deletBinaryToFile("save.txt");
        Assert.False(MobileSaveLoad.Exists("save.txt"));
        // A missing file gives null for text, objects and streams alike.
        Assert.Null(MobileSaveLoad.readStringFromFile("save.txt"));
        Assert.Null(MobileSaveLoad.readBinaryFromFile<ABInfo>("none.obj"));
        Assert.Null(MobileSaveLoad.readBinaryFromFilestream("none.bin"));
    }

    [Fact]
    public void MobileSaveLoad_RefusesTypesFromOtherAssemblies()
    {
        MobileSaveLoad.writeBinaryToFile("foreign.obj", new Foreign { Value = 1 });
        // Reading back a type from another assembly, even as object, throws
        // SerializationException.
        Assert.Throws<SerializationException>(() => MobileSaveLoad.readBinaryFromFile<object>("foreign.obj"));
    }

    [Fact]
    public void DiskUtil_GivesFreeBytesOfDataPath()
    {
        long free = new DriveInfo(Application.persistentDataPath).AvailableFreeSpace;
        // Free space may change between the two reads, so 64 << 20 bytes (64 MiB) either way is
        // allowed.
        Assert.InRange(DiskUtil.GetDiskSpace(), free - (64 << 20), free + (64 << 20));
    }

    [Fact]
    public void TextUtilities_GiveTextBackUnchanged()
    {
        const string text = "비밀번호 password";
        Assert.Equal(text, EncodingUtil.Unicode_to_utf8(text));
        Assert.Equal(text, LanguageInput.Inst.CharFiter(text));
        Assert.Equal(text, AntiCache.URLAntiCacheRandomizer(text));
    }

    [Fact]
    public void NewBoneInfo_RestoresPose_WithAndWithoutScale()
    {
        Transform bone = new GameObject("bone").transform;
        bone.parent = new GameObject("body").transform;
        bone.localPosition = new Vector3(1, 2, 3);
        NewBoneInfo info = new NewBoneInfo(bone);
        bone.localPosition = new Vector3(9, 9, 9);
        bone.localRotation = new Quaternion(0, 1, 0, 0);
        bone.localScale = new Vector3(2, 2, 2);
        // Init_NotScale puts back the stored position and rotation, here (1,2,3) and identity, but
        // leaves the scale at 2.
        info.Init_NotScale();
        Assert.Equal(new Vector3(1, 2, 3), bone.localPosition);
        Assert.Equal(new Quaternion(0, 0, 0, 1), bone.localRotation);
        Assert.Equal(new Vector3(2, 2, 2), bone.localScale);
        // Init also puts the scale back to the stored 1.
        info.Init();
        Assert.Equal(new Vector3(1, 1, 1), bone.localScale);
    }

    [Fact]
    public void ShoesHeightManager_StoresOverwritesAndDefaults()
    {
        ShoesHeightManager.SetShoesHeight(1, 0.3f);
        ShoesHeightManager.SetShoesHeight(1, 0.5f);
        ShoesHeightManager.SetStartHeight(1, 0.2f);
        // A second SetShoesHeight overwrites the first: 0.3 then 0.5 reads 0.5.
        Assert.Equal(0.5f, ShoesHeightManager.GetShoesHeightDictionary(1));
        Assert.Equal(0.2f, ShoesHeightManager.GetStartYDictionary(1));
        // Unknown ids give 0.1 for height and 0 for start Y.
        Assert.Equal(0.1f, ShoesHeightManager.GetShoesHeightDictionary(99));
        Assert.Equal(0.0f, ShoesHeightManager.GetStartYDictionary(99));
    }

    [Fact]
    public void RepeatParticle_ReplaysCountingMoreTimesThenStops_OrLoops()
    {
        ParticleSystem counted = Host.Child<ParticleSystem>(new GameObject("fx"), "p");
        RepeatParticle repeat = counted.gameObject.AddComponent<RepeatParticle>();
        repeat.MainParticle = counted;
        repeat.RepeatTime = 1;
        repeat.Counting = 2;
        ParticleSystem looped = Host.Child<ParticleSystem>(new GameObject("fx"), "p");
        looped.playOnAwake = true;
        RepeatParticle loop = looped.gameObject.AddComponent<RepeatParticle>();
        loop.MainParticle = looped;
        loop.RepeatTime = 1;
        loop.Looping = true;
        // Both start once; over the same 165 frames the counted one is expected to stop at 4
        // plays, while the looping one reaches 5.
        repeat.PlayParticle();
        loop.PlayParticle();
        for (int frame = 0; frame < 165; ++frame)
            PlayerLoop.Frame();
        Assert.Equal(4, counted.playCount);
        Assert.Equal(5, looped.playCount);
    }
}
