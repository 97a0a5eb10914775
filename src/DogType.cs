/// <summary>
/// Dog kinds; the single kind Dog1 has the value 300.
/// </summary>
public enum DogType
{
    Dog1 = 300
}
