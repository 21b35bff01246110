/*
 * Keeps the chosen room number in PlayerPrefs; an unset key reads as 0.
 */
using UnityEngine;

public static class PlayerPrefsManager
{
    const string ROOM_NUMBER = "room_number";

    public static int GetRoomNumber()
    {
        return PlayerPrefs.GetInt(ROOM_NUMBER);
    }

    public static void SetRoomNumber(int _room)
    {
        PlayerPrefs.SetInt(ROOM_NUMBER, _room);
    }
}
