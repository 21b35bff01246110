/// <summary>
/// Kinds of user info; CASH_INFO, its only member, is value 0.
/// </summary>
public enum USERINFO_TYPE
{
    CASH_INFO,
}
