/*
 * Drives the room punching guest screen and the blueprint slot inside the game from World.Start.
 * PutUp stores the room number and resets that room's try count before building and registering
 * the screen. WrongGuess plays one failed challenge and measures its cooldown. The blueprint tests
 * build a slot from named child widgets and check its labels, icon, cooldown overlay and cleanup.
 */
using UnityEngine;

public class ScreenTests
{
    static RoomPunchingGuest PutUp(int room)
    {
        World.Start();
        PlayerPrefsManager.SetRoomNumber(room);
        PlayerInfo.Inst.InitRoomPunchingCount(room);
        RoomPunchingGuest screen = Host.BuildRoomPunchingGuest();
        SceneManager.Inst.AddUI(UITYPE.ROOM_PUNCHING_GUEST, screen.gameObject);
        return screen;
    }

    /// <summary>Guesses, waits for the hint, then for the cooldown; gives the seconds waited.</summary>
    static float WrongGuess(RoomPunchingGuest screen, string guess)
    {
        Host.Turn(screen, guess);
        screen.ChallengeEvent();
        // Hints are prepended, as the two-guess log below shows, so the newest is paragraph 0; the
        // wait ends when it starts with this guess.
        Assert.True(Host.Frames(() => screen.HintLog.paragraphs.Count > 0 && screen.HintLog.paragraphs[0].StartsWith(guess)));
        Assert.False(screen.ChallengeButton.activeSelf);
        Assert.True(screen.CooltimeButton.activeSelf);
        float start = Time.time;
        int shown = int.Parse(screen.CooltimeCountLabel.text);
        // The start time is taken before the count first drops, and the wait ends when the
        // challenge button returns, so the result covers most of the cooldown.
        Assert.True(Host.Frames(() => int.Parse(screen.CooltimeCountLabel.text) < shown));
        Assert.True(Host.Frames(() => screen.ChallengeButton.activeSelf));
        return Time.time - start;
    }

    [Fact]
    public void RoomPunching_ShowsEvent_HintsWrongGuesses_EntersOnRightOne()
    {
        Host.Game.Beat = 1000;
        PlayerInfo.Inst.m_EnteredRoom = 0;
        RoomPunchingGuest screen = PutUp(1);
        Assert.True(Host.Frames(() => screen.ItemIconTexture.mainTexture != null));
        Assert.Equal("Rose's room", screen.TitleLabel.text);
        Assert.Equal("Rose Hairpin", screen.ItemNameLabel.GetComponent<UILabel>().text);
        Assert.Equal("500", screen.ItemPriceLabel.text);
        Assert.Equal("icon_price_beat", screen.ItemPriceTypeSprite.spriteName);
        Assert.Equal("100", screen.ChallengeCostLabel.text);
        Assert.Equal("item_slot_grade_2", screen.ItemSlotSprite.spriteName);
        Assert.Equal("hairpin", screen.ItemIconTexture.mainTexture.name);

        List<string> played = SoundManager.Inst.GetComponent<AudioSource>().played;
        Host.Turn(screen, "1234");
        // Only the sounds of the next turn are kept: moving one dial from 1234 to 3234 should play
        // a single Roll_Lock.
        played.Clear();
        Host.Turn(screen, "3234");
        Assert.Equal(new[] { "Roll_Lock" }, played);

        float first = WrongGuess(screen, "3234");
        // Against the secret 3582 used below, 3234 has one of four digits in place (25%) and two
        // of its digits found in the secret (50%).
        Assert.Equal("3234: 25% in place, 50% of the digits\n", screen.HintLog.paragraphs[0]);
        Assert.Contains("SE_ItemBuy_02", played);
        // The wrong guess takes the challenge cost of 100: 1000 - 100 = 900.
        Assert.Equal(900u, PlayerInfo.Inst.m_Beat);
        float second = WrongGuess(screen, "3825");
        Assert.Equal("3825: 25% in place, 100% of the digits\n3234: 25% in place, 50% of the digits\n", screen.HintLog.paragraphs[0]);
        // The second cooldown is expected to last more than a second longer than the first.
        Assert.True(second > first + 1);

        Host.Turn(screen, "3582");
        screen.ChallengeEvent();
        Assert.True(Host.Frames(() => screen == null && PlayerInfo.Inst.m_EnteredRoom == 1));
        Assert.Equal(0, PlayerInfo.Inst.GetRoomPunchingCount(1));
    }

    [Fact]
    public void RoomPunching_UnknownRoomOrTooLittleBeat_PopupAndClose()
    {
        RoomPunchingGuest screen = PutUp(9);
        // Room 9 is unknown, so the screen closes by itself and leaves the event-ended popup.
        Assert.True(Host.Frames(() => screen == null));
        Assert.Equal("The event has ended. (1)", World.Popup());

        Host.Game.Beat = 1000;
        screen = PutUp(2);
        Assert.True(Host.Frames(() => screen.TitleLabel.text != ""));
        Host.Turn(screen, "0419");
        screen.ChallengeEvent();
        Assert.True(Host.Frames(() => screen == null));
        Assert.Equal("Not enough beat.", World.Popup());
    }

    /// <summary>
    /// Wires the slot's five child widgets by name, then fills it from the item and the manager,
    /// which may be null.
    /// </summary>
    static BlueprintSlot Slot(ItemTableClass item, BlueprintManager manager)
    {
        World.Start();
        GameObject go = new GameObject("slot");
        BlueprintSlot slot = go.AddComponent<BlueprintSlot>();
        slot.Type = Host.Child<UISprite>(go, "Type");
        slot.Icon = Host.Child<UITexture>(go, "Icon");
        slot.Cooltime = Host.Child<UISprite>(go, "Cooltime");
        slot.Limit = Host.Child<UILabel>(go, "Limit");
        slot.Name = Host.Child<MoveLabel>(go, "Name");
        slot.SetBlueprint(item, manager);
        return slot;
    }

    /// <summary>
    /// Expiration holds the text the slot shows as Indefinite; next is the next DIY time, empty by
    /// default.
    /// </summary>
    static ItemTableClass Owned(int id, string next = "") => new ItemTableClass { ID = id, NextDiyTime = next, Expiration = "무기한" };

    static string FromNow(TimeSpan span) => (DateTime.Now + span).ToString("yyyy/MM/dd-HH:mm:ss.fff");

    [Fact]
    public void BlueprintSlot_ShowsBlueprint_ClickReachesManager()
    {
        BlueprintManager manager = new GameObject("blueprints").AddComponent<BlueprintManager>();
        manager.NameLabel = manager.gameObject.AddComponent<UILabel>();
        ItemTableClass hat = Owned(301, FromNow(TimeSpan.FromHours(1)));
        BlueprintSlot slot = Slot(hat, manager);
        // A next DIY time an hour ahead, with a manager set, shows the cooldown overlay at full
        // alpha.
        Assert.Equal(1f, slot.Cooltime.alpha);
        Assert.Equal("Indefinite", slot.Limit.text);
        Assert.Equal("Hat Blueprint", slot.Name.GetComponent<UILabel>().text);
        Assert.Equal("slot_bg_blueprint", slot.Type.spriteName);
        Assert.True(Host.Frames(() => slot.Icon.mainTexture != null));
        Assert.Equal("bp_hat_icon", slot.Icon.mainTexture.name);
        Assert.Equal((148, 88), (slot.Icon.width, slot.Icon.height));
        slot.gameObject.SendMessage("OnClick");
        Assert.Same(hat, manager.m_Selected);
        Assert.Equal("Hat Blueprint", manager.NameLabel.text);

        Texture icon = slot.Icon.mainTexture;
        GameObject.Destroy(slot.gameObject);
        Assert.True(icon == null);
    }

    [Fact]
    public void BlueprintSlot_CooltimeOverlayNeedsTimeAheadAndReload_LimitShowsTimeLeft()
    {
        BlueprintSlot[] slots = { Slot(Owned(302, FromNow(TimeSpan.FromHours(1))), null), Slot(Owned(301, FromNow(TimeSpan.FromHours(-1))), null), Slot(Owned(301), null) };
        // None of these shows the overlay: item 302, a next time an hour past, and no next time at
        // all.
        Assert.All(slots, slot => Assert.Equal(0f, slot.Cooltime.alpha));
        BlueprintSlot expiring = Slot(new ItemTableClass { ID = 301, Expiration = FromNow(new TimeSpan(2, 3, 30, 0)) }, null);
        // Expiration is 2 days, 3 hours and 30 minutes ahead; a little time passes before it is
        // read, so the whole minutes come to 29.
        Assert.Equal("2d 3h 29m left", expiring.Limit.text);
        foreach (BlueprintSlot slot in slots.Append(expiring))
            GameObject.Destroy(slot.gameObject);
    }

    [Fact]
    public void BlueprintSlot_NullItemHides_DestroyWhileLoadingCancels()
    {
        Assert.False(Slot(null, null).gameObject.activeSelf);
        BlueprintSlot slot = Slot(Owned(301), null);
        UITexture icon = slot.Icon;
        GameObject.Destroy(slot.gameObject);
        BlueprintSlot other = Slot(Owned(301), null);
        // The destroyed slot's request must not deliver: another slot loads the same icon, yet the
        // old widget stays without a texture.
        Assert.True(Host.Frames(() => other.Icon.mainTexture != null));
        Assert.Null(icon.mainTexture);
        GameObject.Destroy(other.gameObject);
    }
}
