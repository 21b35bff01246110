// The host's part, which the engine and the scenes do in the game: the stand-in servers, the
// frames, and the room-punching screen's objects as its prefab builds them.
using System.Diagnostics;
using Servers;
using UnityEngine;

public static class Host
{
    public static GameServer Game;
    public static AssetServer Assets;

    /// <summary>Starts the two stand-in servers on the ports of Server's settings, once.</summary>
    public static void StartServers()
    {
        if (Game != null)
            return;
        Assets = new AssetServer(new Uri(Server.Inst.AssetURL).Port);
        Game = new GameServer(Server.Inst.GameServerPort);
    }

    /// <summary>Runs frames until the condition holds; false when it didn't within 10 seconds.</summary>
    public static bool Frames(Func<bool> until)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!until())
        {
            if (watch.Elapsed.TotalSeconds > 10)
                return false;
            PlayerLoop.Frame();
            Thread.Sleep(1);
        }
        return true;
    }

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    public static RoomPunchingGuest BuildRoomPunchingGuest()
    {
        GameObject root = new GameObject("RoomPunchingGuest");
        RoomPunchingGuest screen = root.AddComponent<RoomPunchingGuest>();
        screen.ItemNameLabel = Child<MoveLabel>(root, "ItemName");
        screen.ItemPriceLabel = Child<UILabel>(root, "ItemPrice");
        screen.ItemSlotSprite = Child<UISprite>(root, "ItemSlot");
        screen.ItemPriceTypeSprite = Child<UISprite>(root, "ItemPriceType");
        screen.ItemIconTexture = Child<UITexture>(root, "ItemIcon");
        screen.Thousand = Wheel(root, "Thousand");
        screen.Hundred = Wheel(root, "Hundred");
        screen.Ten = Wheel(root, "Ten");
        screen.Unit = Wheel(root, "Unit");
        screen.TitleLabel = Child<UILabel>(root, "Title");
        screen.HintLabel = Child<UILabel>(root, "Hint");
        screen.HintLog = Child<UITextList>(screen.HintLabel.gameObject, "HintLog");
        screen.ChallengeButton = Child<UIButton>(root, "Challenge").gameObject;
        screen.CooltimeButton = Child<UIButton>(root, "Cooltime").gameObject;
        screen.ChallengeCostLabel = Child<UILabel>(screen.ChallengeButton, "Cost");
        screen.CooltimeCountLabel = Child<UILabel>(screen.CooltimeButton, "Count");
        return screen;
    }

    /// <summary>A digit wheel: a scroll view whose children are named 0 to 9.</summary>
    static UICenterOnChild Wheel(GameObject root, string name)
    {
        UICenterOnChild wheel = Child<UICenterOnChild>(root, name);
        wheel.gameObject.AddComponent<UIScrollView>();
        for (int digit = 0; digit < 10; ++digit)
            Child<UISprite>(wheel.gameObject, digit.ToString());
        return wheel;
    }

    /// <summary>Centers the wheels on the guess's digits.</summary>
    public static void Turn(RoomPunchingGuest screen, string guess)
    {
        UICenterOnChild[] wheels = { screen.Thousand, screen.Hundred, screen.Ten, screen.Unit };
        for (int i = 0; i < 4; ++i)
            wheels[i].CenterOn(wheels[i].transform.Find(guess[i].ToString()));
    }

    /// <summary>What the popups still up show.</summary>
    public static string[] Popups() =>
        UIManager.Inst.m_Popups.Where(p => p != null).Select(p => p.GetComponent<UILabel>().text).ToArray();
}
