/// <summary>
/// Two level kinds, NORMAL (0) and SPECIAL (1), held in LevelObject.type.
/// </summary>
public enum LevelType
{
    NORMAL,
    SPECIAL
}
