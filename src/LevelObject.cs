/// <summary>
/// The saved result of one level: stars and best time in seconds.
/// </summary>
public class LevelObject
{
    public LevelType type;
    public int Stars;
    public int bestTime;
}
