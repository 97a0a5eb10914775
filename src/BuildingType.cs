/// <summary>
/// The level editor saves building slot i as type i.
/// </summary>
public enum BuildingType
{
    DoughMachine = 0,
    BaconMachine,
    CheeseMachine,
    PizzaMachine,
    CheeseCakeMachine,
    BurgerMachine
}
