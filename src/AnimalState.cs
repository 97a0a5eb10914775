/// <summary>
/// Movement states of an animal; only WALK is defined.
/// </summary>
public enum AnimalState
{
    WALK
}
