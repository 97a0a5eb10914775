/// <summary>
/// Goods stay below 100. The machine and fixed building members are the level editor's slot
/// numbers, so they share values with goods.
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

    Egg = 0,
    Meat = 1,
    Milk = 2,
    Flower = 3,
    Grass = 4,
    Wheat = 5,
    Flour = 6,
    Tomat = 7,
    Strawberry = 8,
    Dough = 9,
    Bread = 10,
    Bacon = 11,
    Toast = 12,
    Cheese = 13,
    Pizza = 14,
    CheeseCake = 15,
    Burger = 16,
    Suger = 17,
    Lettuce = 18,
    Plan = 19,
    MilkShake = 20,
    Sauce = 21,
    Ketchup = 22
}
