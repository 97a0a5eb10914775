/// <summary>
/// Bird kinds; the single kind Bird1 has the value 200.
/// </summary>
public enum BirdType
{
    Bird1 = 200
}
