/*
 * Plays levels 1 to 3 through Play's scripted clicks, presses and waits and checks farm state
 * through the Mapper. It covers buying animals against gold, and animals grazing, laying and
 * starving. It also covers planting grass with well water, refilling the well for gold, collecting
 * or spoiling goods, and the warehouse boxes. Play.Level is called again where a test needs a
 * fresh state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace FarmTests
{
    /// <summary>
    /// Jobs 2-7: buy animals, animals live, grass, water well, collect goods, warehouse.
    /// </summary>
    public class FarmTests
    {
        private static Mapper M => Play.Mapper;
        private static int Gold => M.gameManager.Gold;
        private static float Water => M.waterwellScript.barAmount.fillAmount;
        /// <summary>
        /// The buy buttons are found by path and numbered from 1.
        /// </summary>
        private static Button Add(int i) => Play.Get<Button>("UI/AddAnimalsPanel/AddAnimal" + i);
        private static int Stored(ItemType type) => M.warehouseScript.GetItemNumberInWarehouse(new ItemObject(type));
        private static GameObject Egg(float x, float y) => M.collectableItemsManager.InitItem(ItemType.Egg, new Vector3(x, y, 0));

        [Fact]
        public void BuyingPaysAndAddsTheAnimalButGoldShortRefuses()
        {
            Play.Level(2);
            // A press through the button's Press method is expected to leave 150 gold, one animal
            // and one step on the first mission. After that, the second button is disabled.
            Play.Run("press UI/AddAnimalsPanel/AddAnimal1 Press");
            Assert.Equal(150, Gold);
            Assert.Equal(1, M.animalsManager.transform.childCount);
            Assert.Equal(1, M.missionManager.missions[0].Progress);
            Assert.False(Add(2).interactable);
            // This calls AddAnimal on the button directly, bypassing the disabled Press. The
            // asserts still expect no charge and no new animal.
            Play.Run("press UI/AddAnimalsPanel/AddAnimal2 AddAnimal");
            Assert.Equal(150, Gold);
            Assert.Equal(1, M.animalsManager.transform.childCount);
        }

        [Fact]
        public void SpecialLevelBlocksOtherKindsUntilNoneIsAlive()
        {
            Play.Level(3);
            // Gold is raised so that price cannot be what disables a button. The asserts then
            // expect only 100 gold spent across both purchase attempts.
            M.gameManager.Gold = 20000;
            Play.Run("press UI/AddAnimalsPanel/AddAnimal1 Press", "press UI/AddAnimalsPanel/AddAnimal2 AddAnimal");
            Assert.Equal(19900, Gold);
            Assert.True(Add(1).interactable);
            Assert.False(Add(2).interactable || Add(3).interactable);
            // Killing every animal and removing one Dog1 are together expected to make kinds 2 and
            // 3 available again.
            M.animalsManager.KillAllAnimals();
            M.dogsManager.RemoveDogsGameObjects(new DogObject(DogType.Dog1), 1);
            Assert.True(Add(2).interactable && Add(3).interactable);
        }

        [Fact]
        public void AnimalsEatGrassAndLayStayInTheFieldAndDieUnfed()
        {
            Play.Level(1);
            // The click at the origin is expected to plant grass. After 25 s goods lie in the
            // field, and the first grass patch has shrunk below full scale.
            Play.Run("click 0 0", "wait 25");
            Assert.True(M.collectableItemsManager.transform.childCount > 0);
            Assert.True(M.grassManagerScript.transform.GetChild(0).localScale.x < 1);
            Play.Level(1);
            // Three chickens with no grass are sampled every 0.5 s for 36 steps (18 s). Each must
            // stay within |x| < 8.5 and |y| < 4.5, and by the end all have died and the list is
            // empty.
            M.animalsManager.initAnimals(AnimalType.Chicken, 3);
            for (int i = 0; i < 36; i++)
            {
                Play.Run("wait 0.5");
                foreach (Transform animal in M.animalsManager.transform)
                    Assert.True(Mathf.Abs(animal.position.x) < 8.5f && Mathf.Abs(animal.position.y) < 4.5f);
            }
            Assert.Equal(0, M.animalsManager.transform.childCount);
            Assert.Empty(M.animalsManager.animals);
        }

        [Fact]
        public void PlantingTakesWaterAndAnEmptyWellPlantsNothing()
        {
            Play.Level(1);
            // Five plantings use up all the water. The sixth click plants nothing, and the Water
            // animator is expected to show notice.
            Play.Run("click 2 1", "click 3 1", "click 4 1", "click 5 1", "click 6 1");
            Assert.Equal(5, M.grassManagerScript.transform.childCount);
            Assert.Equal(0, Water);
            Play.Run("click 7 1");
            Assert.Equal(5, M.grassManagerScript.transform.childCount);
            Assert.Equal("notice", Play.Get<Animator>("World/Waterwell/Water").GetState(3));
        }

        [Fact]
        public void EmptyWellRefillsForItsPriceAndShakesWhenGoldIsShort()
        {
            Play.Level(1);
            // After the well is emptied, a click on it at (-12, 2) and a 4.5 s wait leave 81 gold.
            // The well still refuses 1 unit at that point but gives 5 units 0.6 s later.
            M.waterwellScript.ConsumeWater(5);
            Play.Run("click -12 2", "wait 4.5");
            Assert.Equal(81, Gold);
            Assert.False(M.waterwellScript.ConsumeWater(1));
            Play.Run("wait 0.6");
            Assert.True(M.waterwellScript.ConsumeWater(5));

            Play.Level(1);
            M.waterwellScript.ConsumeWater(5);
            // After buying an animal, the refill cannot be paid. Gold plus water must sum to 0,
            // the price label shakes, and its first image is gray.
            Play.Run("press UI/AddAnimalsPanel/AddAnimal1 Press", "click -12 2", "wait 6");
            Assert.Equal(0, Gold + Water);
            Assert.Equal("shake", Play.Get<Animator>("World/Waterwell/FillPrice").GetState());
            Assert.Equal(Color.gray, M.waterwellScript.fillPriceText.images[0].color);

            Play.Level(2);
            // The level editor sets the starting gold to 10 and saves it, then the level restarts
            // and begins, all before any click on the well.
            Play.Run("press UI/Load Press", "press UI/LevelEditor/initGold SetTextWithoutNotify 10", "press UI/LevelEditor/Save Press",
                "press GameManager RestartLevel", "press UI/Goals/Start Press");
            Assert.Equal(Color.gray, M.waterwellScript.fillPriceText.images[0].color); // short at level start
        }

        [Fact]
        public void TappedGoodsAreStoredUnlessFullAndSpoilWhenLeft()
        {
            Play.Level(1);
            // Tapping the egg hides it, stores one egg and advances the first mission.
            GameObject egg = Egg(3, 2);
            Play.Run("click 3 2");
            Assert.False(egg.activeSelf);
            Assert.Equal(1, Stored(ItemType.Egg));
            Assert.Equal(1, M.missionManager.missions[0].Progress);

            // The nine milk are expected to fill the warehouse. A tapped egg then stays in the
            // field, the cloud pops up, and the egg is hidden once it has been left for 8.1 s.
            M.warehouseScript.AddItems(new ItemObject(ItemType.Milk), 9);
            egg = Egg(3, 2);
            Play.Run("click 3 2");
            Assert.True(egg.activeSelf);
            Assert.Equal(1, Stored(ItemType.Egg));
            Assert.Equal("popup", M.warehouseScript.cloud.GetComponent<Animator>().GetState());
            Play.Run("wait 8.1");
            Assert.False(egg.activeSelf);
        }

        [Fact]
        public void WarehouseSplitsGoodsIntoBoxesOfItsCapacity()
        {
            Play.Level(1);
            // Three eggs give three boxes and a bar at 3/40. Removing one egg drops both the stock
            // and the box count to two.
            M.warehouseScript.AddItems(new ItemObject(ItemType.Egg), 3);
            Assert.Equal(3, M.warehouseScript.grid.transform.childCount);
            Assert.Equal(3 / 40f, M.warehouseScript.barAmount.fillAmount);
            M.warehouseScript.RemoveItem(new ItemObject(ItemType.Egg));
            Assert.Equal(2, Stored(ItemType.Egg));
            Assert.Equal(2, M.warehouseScript.grid.transform.childCount);
        }
    }
}
