/// <summary>
/// One item the player owns: its table ID, when it may next be used ("" when free) and when it
/// expires ("무기한" when never, else "yyyy/MM/dd-HH:mm:ss.fff").
/// </summary>
public class ItemTableClass
{
    public int ID;
    public string NextDiyTime = string.Empty;
    public string Expiration = string.Empty;
}
