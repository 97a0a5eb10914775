/// <summary>
/// Animal kinds, numbered from 100 so Chicken is 100 and Cat 104.
/// </summary>
public enum AnimalType
{
    Chicken = 100,
    Pig,
    Cow,
    Dog,
    Cat
}
