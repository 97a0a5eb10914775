/// <summary>
/// Goods stay below 100. The machine and fixed building members are the level editor's slot
/// numbers; Shop shares its value with Dough, the good the editor saves for slot 0.
/// </summary>
public enum ItemType
{
    DoughMachine = 0,
    BreadMachine = 1,
    ToastMachine = 2,
    WareHousHangar = 6,
    WaterWell = 7,
    Transporter = 8,
    Shop = 9,

    Flower = 3,
    Grass = 4,
    Wheat = 5,
    Dough = 9,
    Bread = 10,
    Flour = 11,
    Toast = 12,
    Egg = 13,
    Meat = 14,
    Milk = 15,
    Tomat = 16,
    Strawberry = 17,
    Bacon = 18,
    Cheese = 19,
    Pizza = 20,
    CheeseCake = 21,
    Burger = 22,
    Suger = 23,
    Lettuce = 24,
    Plan = 25,
    MilkShake = 26,
    Sauce = 27,
    Ketchup = 28
}
