/*
 * Checks the crafting machines on levels 4 and 5. Inputs go straight into the warehouse, and a
 * machine is started by a click at its position. After each wait the test compares warehouse
 * stock, the goods lying in the field and the missing-input cloud.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class CraftTests
    {
        static int Stock(ItemType t) => Play.Mapper.warehouseScript.GetItemNumberInWarehouse(new ItemObject(t));

        static void Add(ItemType t, int n) => Play.Mapper.warehouseScript.AddItems(new ItemObject(t), n);

        /// <summary>
        /// Goods in the field are the ItemScript children of the collectable items manager with the
        /// requested type.
        /// </summary>
        static ItemScript[] Field(ItemType t) => Play.Mapper.collectableItemsManager.GetComponentsInChildren<ItemScript>().Where(i => i.itemType == t).ToArray();

        // The cloud pops up with one row per missing input.
        static void Cloud(int slot)
        {
            // slot is the building's index under World. Slot 0 is the dough machine clicked at
            // (-7, 9), and slot 3 is the machine clicked at (1.4, 9) on level 5.
            string cloud = "World/Building" + slot + "/Cloud";
            Assert.Equal("popup", Play.Get<Animator>(cloud).GetState());
            // Only the first row is shown, so each caller expects exactly one missing input.
            Assert.True(EngineHost.FindPath(cloud + "/MissingItems/Item1").activeSelf);
            Assert.False(EngineHost.FindPath(cloud + "/MissingItems/Item2").activeSelf);
        }

        [Fact]
        public void DoughMachineTakesEggsAndPopsDoughToCollect()
        {
            Play.Level(4);
            Add(ItemType.Egg, 1);
            // After 15.5 s the egg is already used up but no dough has appeared yet. The dough
            // shows up in the field within 0.6 s more.
            Play.Run("click -7 9", "wait 15.5");
            Assert.Equal(0, Stock(ItemType.Egg));
            Assert.Empty(Field(ItemType.Dough));
            Play.Run("wait 0.6");
            Assert.Single(Field(ItemType.Dough));
            Assert.Equal("idle", Play.Get<Animator>("World/Building0/Machine").GetState());
            Play.Run("click -7 8");
            Assert.Equal(1, Stock(ItemType.Dough));
        }

        [Fact]
        public void MissingEggShowsCloudAndBatchIsCapped()
        {
            Play.Level(4);
            // With no egg in stock, the click only raises the cloud; even 17 s later no dough
            // appears.
            Play.Run("click -7 9", "wait 17");
            Cloud(0);
            Assert.Empty(Field(ItemType.Dough));

            // With three eggs in stock, one click uses one egg, leaving two, and gives a single
            // dough. This is the batch cap the test name refers to.
            Add(ItemType.Egg, 3);
            Play.Run("click -7 9", "wait 16.1");
            Assert.Equal(2, Stock(ItemType.Egg));
            Assert.Single(Field(ItemType.Dough));
        }

        [Fact]
        public void PizzaMachineTakesDoughAndTomat()
        {
            Play.Level(5);
            Add(ItemType.Dough, 1);
            // Dough alone is not enough: the cloud shows one missing row, and the dough stays in
            // stock.
            Play.Run("click 1.4 9");
            Cloud(3);
            Assert.Equal(1, Stock(ItemType.Dough));

            Add(ItemType.Tomat, 2);
            // With two tomatoes in stock, one click uses one dough and one tomato and puts a
            // single pizza in the field after 16.1 s.
            Play.Run("click 1.4 9", "wait 16.1");
            Assert.Equal(0, Stock(ItemType.Dough));
            Assert.Equal(1, Stock(ItemType.Tomat));
            Assert.Single(Field(ItemType.Pizza));
        }
    }
}
