/// <summary>
/// Names four table kinds; NONE comes first, so it is the default value.
/// </summary>
public enum TABLE_TYPE
{
    NONE,
    ACCESSORY,
    COSTUME,
    BLUEPRINT,
}
