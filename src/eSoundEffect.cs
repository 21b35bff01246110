/// <summary>
/// Sound effect names; SoundManager.PlaySE plays a clip named after the member.
/// </summary>
public enum eSoundEffect
{
    SE_ButtonType1,
    SE_ItemBuy_02,
    Roll_Lock,
}
