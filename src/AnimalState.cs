public enum AnimalState
{
    WALK,
    EAT,
    DEAD
}
