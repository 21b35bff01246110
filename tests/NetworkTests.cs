/*
 * Drives network commands and scenarios against the game server that World.Start brings up. It
 * covers the program's entry point playing a room punching round from its arguments, logout with
 * and without an address, room entry with a wrong password, the secret shop list, and a pushed
 * quiz event filling PlayerInfo.
 */
using UnityEngine;

public class NetworkTests
{
    [Fact]
    public void Start_PlaysRoomPunchingFromTheCommandLine()
    {
        World.Start();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so the text of both entry-point runs can be checked; the
        // finally restores the real writer even if an invoke throws.
        Console.SetOut(output);
        try
        {
            object exit = typeof(Host).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "1", "3582" } });
            // This second argument list is expected to be refused with exit code 1 and to print a
            // usage line.
            object refused = typeof(Host).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "1", "12" } });
            Assert.Equal((0, 1), ((int)exit, (int)refused));
        }
        finally
        {
            Console.SetOut(console);
        }
        // One Contains over the joined text also checks that the second run's usage line directly
        // follows the first run's output.
        Assert.Contains("Rose's room\nItem: Rose Hairpin, price 500 (icon_price_beat)\nChallenge cost: 100\nEntered room 1\nusage:", output.ToString());
    }

    [Fact]
    public void DisconnectGameServer_LogsOutWithTheKey_OrFailsWithoutIP()
    {
        World.Start();
        long key = NetworkManager.Network_Key;
        NetComponent_DisconnectGameServer failing = new NetComponent_DisconnectGameServer();
        bool failed = false;
        failing.OnFailure = () => failed = true;
        // Without SetIP the command is expected to report failure and leave the network key
        // unchanged.
        failing.Execute();
        Assert.True(failed);
        Assert.Equal(key, NetworkManager.Network_Key);

        NetComponent_DisconnectGameServer logout = new NetComponent_DisconnectGameServer();
        bool answered = false;
        logout.OnDisconnectGameServer = () => answered = true;
        logout.SetIP(Server.Inst.GameServerIP, Host.Game.Port);
        logout.Execute();
        Assert.True(Host.Frames(() => answered));
        // After the logout command is disposed, a shop request is still expected to get its
        // answer.
        logout.Dispose();
        NetComponent_ReqShopSecret shop = new NetComponent_ReqShopSecret();
        bool listed = false;
        shop.OnRecvData = list => listed = true;
        shop.Execute();
        Assert.True(Host.Frames(() => listed));
    }

    [Fact]
    public void EnterRoom_WrongPasswordEntersNothing()
    {
        World.Start();
        PlayerInfo.Inst.m_EnteredRoom = 0;
        GameObject go = new GameObject("Enter Room");
        go.AddComponent<NetScenario_EnterRoom>().SetRoom(1, "0000", ENTER_TYPE.PLAYER, true, true, GAMEMODE.NONE);
        // The wait ends once the scenario's GameObject is destroyed, which Unity's == null
        // reports; the entered room must stay 0.
        Assert.True(Host.Frames(() => go == null));
        Assert.Equal(0, PlayerInfo.Inst.m_EnteredRoom);
    }

    [Fact]
    public void ReqShopSecret_GetsListOnce_RefreshAsksAgain()
    {
        World.Start();
        NetComponent_ReqShopSecret shop = new NetComponent_ReqShopSecret();
        List<ShopSecretData> first = null, again = null;
        int calls = 0;
        shop.OnRecvData = list =>
        {
            first = list;
            calls++;
        };
        shop.Execute();
        Assert.True(Host.Frames(() => first != null));
        Assert.Equal(new[] { 101u, 201u, 102u }, first.Select(d => d.id));
        Assert.Equal(new[] { true, false, true }, first.Select(d => d.isSell));
        // For the second entry, tick counts rather than DateTime values are compared, together
        // with its type byte.
        Assert.Equal((new DateTime(2026, 12, 10).Ticks, new DateTime(2026, 12, 20).Ticks, (byte)2), (first[1].startTick, first[1].endTick, first[1].type));
        shop.OnRecvData = list => again = list;
        // Refresh reports to whichever handler is set now, so the first handler's count stays 1
        // while the new one receives an equal list.
        shop.Refresh();
        Assert.True(Host.Frames(() => again != null));
        Assert.Equal(first, again);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void RecvQuizEventInfo_FillsPlayerInfoFromPushedEvent()
    {
        World.Start();
        int raised = 0;
        Action<QuizEventInfo> count = info => raised++;
        EventHub.OnQuizEventInfo += count;
        Host.Game.QuizState = (byte)EventRoomState.START;
        // The event time is 2 days, 30 minutes and 30 seconds ahead; the extra 30 seconds keep the
        // minutes at 30 while frames pass before it is read.
        Host.Game.QuizTime = (DateTime.Now + new TimeSpan(2, 0, 30, 30)).ToString("yyyy/MM/dd-HH:mm:ss.fff");
        Host.Game.QuizUsers = 12;
        Host.Game.PushQuizEvent(3);
        Assert.True(Host.Frames(() => raised == 1));
        QuizEventInfo quiz = PlayerInfo.Inst.QuizEventInfo;
        Assert.Equal((EventRoomState.START, 12u, eItemType.GOLD, 500u, 20u), (quiz.State, quiz.NowUser, quiz.RewardType, quiz.TotalReward, quiz.Prize));
        Assert.Equal((2, 30), (quiz.Day, quiz.Minutes));

        Host.Game.QuizState = (byte)EventRoomState.BEFORE;
        Host.Game.QuizUsers = 7;
        Host.Game.PushQuizEvent(9);
        Host.Game.PushQuizEvent(3);
        Assert.True(Host.Frames(() => raised == 2));
        // Later pushes update the same QuizEventInfo object in place rather than replacing it.
        Assert.Same(quiz, PlayerInfo.Inst.QuizEventInfo);
        Assert.Equal((new DateTime(1985, 7, 14, 11, 59, 0), 7u, 20u), (quiz.EventTime, quiz.NowUser, quiz.Prize));
        EventHub.OnQuizEventInfo -= count;
    }
}
