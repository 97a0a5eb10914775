/*
 * Checks building upgrades: clicking an upgrade opens the confirm panel, Cancel leaves gold alone,
 * and Confirm pays and raises the level. Upgrade buttons turn gray and refuse clicks when gold is
 * short. Figures such as the warehouse capacity and the well's fill price follow the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class UpgradeTests
    {
        const string Confirm = "press UI/UpgradeConfirm/Confirm Press";

        /// <summary>
        /// Reads a member path from a component through the get command.
        /// </summary>
        static string Get(string path, string member) => Play.Run("get " + path + " " + member).Trim();

        /// <summary>
        /// The confirm panel counts as open when its scale is one.
        /// </summary>
        static bool Asked() => EngineHost.FindPath("UI/UpgradeConfirm").transform.localScale == Vector3.one;

        [Fact]
        public void WarehouseUpgradeIsConfirmedAndPaid()
        {
            Play.Level(4);
            // The warehouse upgrade takes 300 gold down to 150 and gives level 2 with a capacity
            // of 3.
            Play.Run("click 12 0");
            Assert.True(Asked());
            Assert.Equal(300, Play.Mapper.gameManager.Gold);
            Play.Run(Confirm);
            Assert.False(Asked());
            Assert.Equal(150, Play.Mapper.gameManager.Gold);
            Assert.Equal("2", Get("World/Warehouse", "warehouseObject.Level"));
            Assert.Equal("3", Get("World/Warehouse", "warehouseObject.maxBoxesCapacity"));
        }

        [Fact]
        public void UpgradeRulesAndFiguresFollowTheLevel()
        {
            Play.Level(4);
            Mapper mapper = Play.Mapper;
            // Cancelling keeps the 300 gold and leaves Building0 at level 1; confirming costs 250.
            Play.Run("click -7 10.5", "press UI/UpgradeConfirm/Cancel Press");
            Assert.Equal(300, mapper.gameManager.Gold);
            Assert.Equal("1", Get("World/Building0", "buildingObject.Level"));

            Play.Run("click -7 10.5", Confirm);
            Assert.Equal(50, mapper.gameManager.Gold);
            Assert.Equal(Color.gray, Play.Get<UnityEngine.UI.Image>("World/Waterwell/Upgrade").color);
            // With 50 gold the well's upgrade is gray, and clicking it opens nothing.
            Play.Run("click -12 0");
            Assert.False(Asked());
            Assert.Equal(50, mapper.gameManager.Gold);

            mapper.warehouseScript.AddItems(new ItemObject(ItemType.Egg), 3);
            // Building0 uses 2 of the 3 eggs and yields 2 dough within 15.1 seconds.
            Play.Run("click -7 9", "wait 15.1");
            Assert.Equal(1, mapper.warehouseScript.GetItemNumberInWarehouse(new ItemObject(ItemType.Egg)));
            Assert.Equal(2, mapper.collectableItemsManager.GetComponentsInChildren<ItemScript>().Count(i => i.itemType == ItemType.Dough));

            mapper.gameManager.Gold = 1000;
            // Raising gold to 1000 turns the button white.
            Assert.Equal(Color.white, Play.Get<UnityEngine.UI.Image>("World/Waterwell/Upgrade").color);
            mapper.waterwellScript.ConsumeWater(5);
            // The well is emptied and refilled, then Building0 and the well are upgraded;
            // Building0 reaches level 3 and loses its upgrade button, and the well's fill price
            // becomes 17.
            Play.Run("click -12 2", "wait 1", "click -7 10.5", Confirm, "click -12 0", Confirm);
            Assert.Equal(Vector3.zero, EngineHost.FindPath("World/Waterwell/Progress").transform.localScale); // the fill ended
            Assert.Equal("3", Get("World/Building0", "buildingObject.Level"));
            Assert.False(EngineHost.FindPath("World/Building0/Upgrade").activeSelf);
            Assert.Equal("17", Get("World/Waterwell", "waterwellObject.fillPrice"));
            Assert.Equal(17, Play.Get<IntToImage>("World/Waterwell/FillPrice/Price").Number);
        }
    }
}
