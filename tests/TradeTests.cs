/*
 * Checks selling by boat from the warehouse panel and buying by plane from the shop panel, each of
 * which fills two slots read through ISlotsDatasource. Sold goods leave stock at once, and their
 * price is paid when the boat returns about 20 seconds later. Bought goods cost gold at once and
 * land in the field after the flight. Stock or gold caps how much a slot can hold, extra presses
 * are refused, and closing a panel hands its slot contents back.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class TradeTests
    {
        const string Sell = "UI/WarehousePanel/", Shop = "UI/ShopPanel/";

        /// <summary>
        /// Warehouse count of one item type.
        /// </summary>
        static int Stock(ItemType t) => Play.Mapper.warehouseScript.GetItemNumberInWarehouse(new ItemObject(t));

        static string Text(string path) => Play.Get<TMPro.TextMeshProUGUI>(path).text;

        /// <summary>
        /// Quantities held in slots 0 and 1.
        /// </summary>
        static int[] Slots(ISlotsDatasource s) => Enumerable.Range(0, 2).Select(s.GetItemQuantityByPosition).ToArray();

        // Presses a button and tells whether it was enabled.
        static bool Press(string button) => Play.Run("press " + button + " Press").Trim() == "True";

        [Fact]
        public void EggsAndChickenSoldByBoat()
        {
            Play.Level(4);
            Mapper mapper = Play.Mapper;
            mapper.warehouseScript.AddItems(new ItemObject(ItemType.Egg), 3);
            // Clicking the warehouse opens its panel; the chicken count of 2 comes from the
            // level's animals.
            Play.Run("click 12 2");
            Assert.Equal("x3", Text(Sell + "Lists/Items/Item0/Count"));
            Assert.Equal("x2", Text(Sell + "Lists/Animals/Animal0/Count"));
            // Add5 with only 3 eggs puts all 3 in slot 0, worth 30 at 10 each; Add1 puts one
            // chicken in slot 1.
            Press(Sell + "Lists/Items/Item0/Add5");
            Press(Sell + "Lists/Animals/Animal0/Add1");
            Assert.Equal("x3", Text(Sell + "Slots/Slot0/Count"));
            Assert.Equal("30", Text(Sell + "Slots/Slot0/Total"));
            // Selling takes the goods out of stock, leaving 1 of the 2 chickens, and the Underway
            // mark appears.
            Press(Sell + "PanelSell/Sell");
            Assert.Equal(0, Stock(ItemType.Egg));
            Assert.Equal(1, mapper.animalsManager.Getanimals()[new AnimalObject(AnimalType.Chicken)]);
            Assert.Equal(Vector3.one, EngineHost.FindPath(Sell + "Underway").transform.localScale);
            // Payment is due at 20 seconds: at 19.9 gold is still 300 and at 20.1 it is 380, which
            // is 30 for the eggs plus 50 for the chicken; slot 0 is then emptied.
            Play.Run("wait 19.9");
            Assert.Equal(300, mapper.gameManager.Gold);
            Play.Run("wait 0.2");
            Assert.Equal(380, mapper.gameManager.Gold);
            Assert.Null(mapper.transporterScript.slots[0]);
        }

        [Fact]
        public void TransporterSlotsCancelAndBusyBoat()
        {
            Play.Level(4);
            Mapper mapper = Play.Mapper;
            mapper.warehouseScript.AddItems(new ItemObject(ItemType.Egg), 12);
            mapper.warehouseScript.AddItems(new ItemObject(ItemType.Meat), 1);
            Play.Run("click 12 2");
            // Sell with empty slots starts no transport.
            Press(Sell + "PanelSell/Sell");
            Assert.False(mapper.gameManager.transportationInProgress);

            // Add10 fills slot 0 with 10 eggs, and Add5 finds only 2 eggs left and puts them in
            // slot 1; with both slots taken, the meat stays in the list at x1.
            Press(Sell + "Lists/Items/Item0/Add10");
            Press(Sell + "Lists/Items/Item0/Add5");
            Press(Sell + "Lists/Items/Item1/Add1");
            Assert.Equal(new[] { 10, 2 }, Slots(mapper.transporterScript));
            Assert.Equal("x1", Text(Sell + "Lists/Items/Item1/Count"));

            // Closing hands the slot goods back to the list, so the eggs show x12 again.
            Press(Sell + "Close");
            Assert.Equal(new[] { 0, 0 }, Slots(mapper.transporterScript));
            Play.Run("click 12 2");
            Assert.Equal("x12", Text(Sell + "Lists/Items/Item0/Count"));
            Press(Sell + "Lists/Items/Item0/Add10");
            // This sale leaves the boat away, so the next Sell is refused with the Underway shake
            // and the meat stays in stock.
            Press(Sell + "PanelSell/Sell");
            Play.Run("click 12 2");
            Press(Sell + "Lists/Items/Item1/Add1");
            Press(Sell + "PanelSell/Sell");
            Assert.Equal("shake", Play.Get<Animator>(Sell + "Underway").GetState());
            Assert.Equal(1, Stock(ItemType.Meat));
            Play.Run("press " + Sell + "Close Press", "wait 21");
            // After the boat returns, 300 + 10 eggs at 10 each = 400 gold.
            Assert.Equal(400, mapper.gameManager.Gold);
        }

        [Fact]
        public void TomatoesBoughtByPlaneLandInField()
        {
            Play.Level(5);
            Mapper mapper = Play.Mapper;
            // Clicks the shop; level 5's 100 gold buys exactly 5 tomatoes, so Buy5 is enabled and
            // the following Buy1 is not.
            Play.Run("click -12 -4");
            Assert.True(Press(Shop + "List/ShopItem0/Buy5"));
            Assert.Equal("x5", Text(Shop + "Slots/Slot0/Count"));
            Assert.False(Press(Shop + "List/ShopItem0/Buy1"));
            Press(Shop + "Buy");
            Assert.Equal(0, mapper.gameManager.Gold);
            // Buying spends all 100 gold and plays the plane's turn on animator layer 1.
            Assert.Equal("turn", Play.Get<Animator>("World/Shop/Plane").GetState(1));
            Play.Run("wait 15.1");
            ShopItemScript[] tomatoes = mapper.collectableItemsManager.GetComponentsInChildren<ShopItemScript>();
            Assert.Equal(5, tomatoes.Length);
            Assert.All(tomatoes, t => Assert.InRange(t.transform.position.y, 3.5f, 6f)); // from ShopItemInitPos's rect, y 4..6
            // Tomatoes that have just landed cannot be collected yet; after 5 more seconds, a
            // click picks one up into stock.
            Assert.False(tomatoes[0].IsAbleToBeCollected(false));
            Play.Run("wait 5");
            Vector3 p = tomatoes[0].transform.position;
            // FormattableString.Invariant keeps the decimal point in the coordinates independent
            // of the culture.
            Play.Run(FormattableString.Invariant($"click {p.x} {p.y}"));
            Assert.True(Stock(ItemType.Tomat) > 0);
        }

        [Fact]
        public void ShopButtonsFollowGoldAndSlots()
        {
            Play.Level(5);
            Mapper mapper = Play.Mapper;
            string tomat = Shop + "List/ShopItem0/Buy";
            Play.Run("click -12 -4");
            // Buy10 costs more than 100 gold and is refused, and Buy with empty slots spends
            // nothing.
            Assert.False(Press(tomat + "10"));
            Press(Shop + "Buy");
            Assert.Equal(100, mapper.gameManager.Gold);

            Press(tomat + "1");
            Press(tomat + "1");
            // Two single buys commit 40 of the 100 gold, so Buy5 (another 100) is refused, while
            // AddItems can still fit 3 more.
            Assert.False(Press(tomat + "5"));
            Assert.Equal(3, mapper.shopScript.AddItems(mapper.gameManager.shopItems[0], 5));
            // Closing the shop empties the slots without charging any gold.
            Press(Shop + "Close");
            Assert.Equal(new[] { 0, 0 }, Slots(mapper.shopScript));
            Assert.Equal(100, mapper.gameManager.Gold);

            mapper.gameManager.Gold = 1000;
            Play.Run("click -12 -4");
            // With 1000 gold, two Buy10 presses fill both slots with 10; the third has nowhere to
            // go, and another item type fits none.
            Press(tomat + "10");
            Press(tomat + "10");
            Press(tomat + "10");
            Assert.Equal(new[] { 10, 10 }, Slots(mapper.shopScript));
            Assert.Equal(0, mapper.shopScript.AddItems(mapper.gameManager.shopItems[1], 1));
        }
    }
}
