/// <summary>
/// Modes a rotation can run, with NONE first.
/// </summary>
public enum RotationGameMode
{
    NONE,
    NORMAL,
    TEAM,
    SMTB,
    BOMB,
    ZOMBIE,
}
