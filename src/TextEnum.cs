/// <summary>
/// Keys for TextManager.GetText, which looks each one up by its name.
/// </summary>
public enum TextEnum
{
    RoomPunching_Title,
    RoomPunching_Hint,
    End_Event,
    Trade_Error_NotEnoughBeat,
    Expiration_Indefinite,
    Expiration_Remain,
    WaitingRoom_PasswordWarnning,
}
