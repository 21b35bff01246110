// The start, as the host runs it: room punching for the room and guess given.
using System.Text.RegularExpressions;
using UnityEngine;

// Connects to the game server and waits for the icon pack. It then puts up the room punching
// screen for the given room, turns its wheels to the guess and challenges. Last, it prints the
// hint or the room entered, and any popups left. The guess must be exactly four digits because
// Host.Turn reads guess[0] to guess[3].
if (args.Length < 2 || !int.TryParse(args[0], out int room) || !Regex.IsMatch(args[1], "^[0-9]{4}$"))
{
    Console.WriteLine("usage: dotnet run --project example -- <room number> <4-digit guess>");
    return 1;
}
Host.StartServers();
bool connected = false;
// This records only success or failure. The wait below also needs the full icon pack, and it gives
// up after 10 seconds without stopping the run.
NetworkManager.OnConnectCallback += ok => connected = ok;
new GameObject("GameStart").AddComponent<GameStart>();
AssetBundlePackLoader pack = AssetBundleLoader.Inst.GetComponent<AssetBundlePackLoader>();
Host.Frames(() => connected && pack.IsFullIconLoadSuccess());

PlayerPrefsManager.SetRoomNumber(room);
RoomPunchingGuest screen = Host.BuildRoomPunchingGuest();
SceneManager.Inst.AddUI(UITYPE.ROOM_PUNCHING_GUEST, screen.gameObject);
// The screen may be destroyed before its icon arrives, so screen == null also ends the wait.
Host.Frames(() => screen == null || screen.ItemIconTexture.mainTexture != null);
if (screen != null)
{
    Console.WriteLine(screen.TitleLabel.text);
    Console.WriteLine($"Item: {screen.ItemNameLabel.GetComponent<UILabel>().text}, price {screen.ItemPriceLabel.text} ({screen.ItemPriceTypeSprite.spriteName})");
    Console.WriteLine($"Challenge cost: {screen.ChallengeCostLabel.text}");
    Host.Turn(screen, args[1]);
    screen.ChallengeEvent();
    // The wait ends on a first hint paragraph or on the screen going away. In the second case, the
    // code then waits for PlayerInfo to record the room as entered.
    Host.Frames(() => screen == null || screen.HintLog.paragraphs.Count > 0);
    if (screen != null)
        Console.Write(screen.HintLog.paragraphs[0]);
    else if (Host.Frames(() => PlayerInfo.Inst.m_EnteredRoom == room))
        Console.WriteLine($"Entered room {room}");
}
foreach (string popup in Host.Popups())
    Console.WriteLine("Popup: " + popup);
return 0;
