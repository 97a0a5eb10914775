/// <summary>
/// Lists five achievement kinds, valued 0 to 4 in declaration order.
/// </summary>
public enum AchievementType
{
    CHICKEN1,
    PIG1,
    COW1,
    GOLD5000,
    BIRDS10
}
