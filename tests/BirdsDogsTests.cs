/*
 * Drives level 3 through Play's scripted clicks and waits and reads the result through the Mapper.
 * Two tests cover birds: taps build a cage that stores a bird, an untapped cage breaks, and a full
 * warehouse refuses a bird. The third test covers a dog that brings goods in with no taps.
 */
using UnityEngine;
using Xunit;

namespace FarmTests
{
    /// <summary>
    /// Jobs 12-13 on level 3: birds at 5, 8 and 12 s onto three posts, one dog.
    /// </summary>
    public class BirdsDogsTests
    {
        private static Mapper M => Play.Mapper;
        private static BirdsManager Birds => M.birdsManager;
        private static int Stored(ItemObject item) => M.warehouseScript.GetItemNumberInWarehouse(item);

        /// <summary>
        /// Each tap is one scripted click at height 6, where the asserts place the birds on their
        /// posts, so x chooses the post, for example -6 for the first bird.
        /// </summary>
        private static void Tap(string x, int times)
        {
            for (int i = 0; i < times; i++)
                Play.Run("click " + x + " 6");
        }

        [Fact]
        public void BirdsLandOnFreePostsAndFiveTapsStoreOne()
        {
            Play.Level(3);
            // 18 seconds leaves time after the last arrival, so all three posts are taken before
            // any tap.
            Play.Run("wait 18");
            Assert.Equal(3, Birds.birdsNumber);
            Assert.Equal(new Vector3(-6, 6, 0), Birds.GetComponentsInChildren<BirdScript>()[0].transform.position);
            // The asserts expect four taps to leave the cage in its build4 state and the fifth to
            // store the bird, complete the first mission and remove the cage.
            Tap("-6", 4);
            Assert.Equal("build4", Birds.GetComponentInChildren<Cage>().anim.GetState());
            Tap("-6", 1);
            Assert.Equal(1, Stored(new BirdObject(BirdType.Bird1)));
            Assert.True(M.missionManager.missions[0].valid);
            Assert.Equal(2, Birds.birdsNumber);
            Assert.Null(Birds.GetComponentInChildren<Cage>());

            // Only one post is free at this point, so of these two calls the asserts expect just
            // one bird to land, which keeps the count at three.
            Birds.initBird(BirdType.Bird1);
            Birds.initBird(BirdType.Bird1);
            Assert.Equal(3, Birds.birdsNumber);
            Assert.Equal(3, Birds.GetComponentsInChildren<BirdScript>().Length);
        }

        [Fact]
        public void AnUntappedCageBreaksAndAFullWarehouseKeepsTheBird()
        {
            Play.Level(3);
            Play.Run("wait 18");
            // A single tap starts a cage on the bird at x = -3. After 2.6 s with no more taps, the
            // asserts expect the cage to be gone.
            Tap("-3", 1);
            Play.Run("wait 2.6");
            Assert.Null(Birds.GetComponentInChildren<Cage>());
            Play.Run("wait 6");
            Assert.Equal(2, Birds.birdsNumber);

            // The six milk are expected to leave no room, so five taps store nothing, the cage
            // stays, and the warehouse's second cloud pops up.
            M.warehouseScript.AddItems(new ItemObject(ItemType.Milk), 6);
            Tap("0", 5);
            Assert.Equal(0, Stored(new BirdObject(BirdType.Bird1)));
            Assert.NotNull(Birds.GetComponentInChildren<Cage>());
            Assert.Equal("popup", M.warehouseScript.cloud2.GetComponent<Animator>().GetState());
        }

        [Fact]
        public void DogsBringEachGoodInOnceWithoutATap()
        {
            Play.Level(3);
            // The dog is started by hand, and the eggs are placed far from the click height, so
            // only the dog can collect them.
            M.dogsManager.initdog(DogType.Dog1);
            ItemObject egg = new ItemObject(ItemType.Egg);
            GameObject first = M.collectableItemsManager.InitItem(ItemType.Egg, new Vector3(4, 2, 0));
            Play.Run("wait 7");
            Assert.False(first.activeSelf);
            Assert.Equal(1, Stored(egg));
            M.collectableItemsManager.InitItem(ItemType.Egg, new Vector3(-4, -2, 0));
            // Each egg gets its own 7 s. The second mission is expected to count both eggs.
            Play.Run("wait 7");
            Assert.Equal(2, Stored(egg));
            Assert.Equal(2, M.missionManager.missions[1].Progress);
        }
    }
}
