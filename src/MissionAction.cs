/// <summary>
/// Collect counts goods stored in the warehouse, Have counts animals bought, Gold follows the gold
/// held (coin goals, type -1).
/// </summary>
public enum MissionAction
{
    Collect = 0,
    Have = 1,
    Gold = 2
}
