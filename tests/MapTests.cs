/*
 * Covers progress on the map screen, where the locked level 3 needs a paid upgrade of the
 * conditions row Slot6 before Continue starts it. Too few gems open the more-gems choices instead
 * of the upgrade. Going Home rebuilds the global state object but keeps the gems and unlock
 * levels. Gems are stored on GlobalScript.Instance, which Home replaces rather than keeps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace FarmTests
{
    public class MapTests
    {
        /// <summary>
        /// Upgrade button of conditions row Slot6, the row whose unlock level GetUnlockedLevel(6)
        /// reports.
        /// </summary>
        private const string Row = "press Canvas/Conditions/Body/Rows/Slot6/Upgrade Press";

        [Fact]
        public void UnlockingTheWarehouseLetsLevelThreeStart()
        {
            Play.Boot();
            // While the row is still at level 1 the condition fails, so Continue is hidden and the
            // scene stays on Map.
            Play.Run("press Canvas/PlayButton Press", "press Canvas/Levels/Level3 Press", "press Canvas/Conditions GoToLevel");
            Assert.Equal("Require Upgrade", Play.Get<TMPro.TextMeshProUGUI>("Canvas/Conditions/Continue/Text").text);
            Assert.False(Play.Get<ConditionsManager>("Canvas/Conditions").btnContinue.activeSelf);
            Assert.Equal("Map", SceneManager.GetActiveScene().name);

            GlobalScript.Instance.GemsNumber = 12;
            // Pressing the row's upgrade only opens the confirm panel: it shows the cost of 5, but
            // the gems stay at 12.
            Play.Run(Row);
            Assert.Equal("You will spend : 5", Play.Get<TMPro.TextMeshProUGUI>("Canvas/UpgradeConfirm/Spending").text);
            Assert.Equal(12, GlobalScript.Instance.GemsNumber);
            // Confirming pays the cost, so 12 - 5 leaves 7 gems, and the row rises to level 2.
            Play.Run("press Canvas/UpgradeConfirm/Confirm Press");
            Assert.Equal(7, GlobalScript.Instance.GemsNumber);
            Assert.Equal("2", Play.Get<TMPro.TextMeshProUGUI>("Canvas/Conditions/Body/Rows/Slot6/Level").text);
            Play.Run("press Canvas/Conditions/Continue Press");
            Assert.Equal(500, Play.Mapper.gameManager.Gold);
        }

        [Fact]
        public void TooFewGemsOpenTheMoreGemsPanel()
        {
            Play.Boot();
            // The boot's gems are below the cost of 5, so the upgrade press opens the more-gems
            // choices and hides the conditions body instead of asking for confirmation.
            Play.Run("press Canvas/PlayButton Press", "press Canvas/Levels/Level3 Press", Row);
            Assert.True(Play.Get<MoreGems>("Canvas/MoreGems").panelChoices.activeSelf);
            Assert.False(Play.Get<ConditionsManager>("Canvas/Conditions").body.activeSelf);
            Assert.Equal(1, GlobalScript.Instance.GetUnlockedLevel(6));
        }

        [Fact]
        public void HomeLeavesOneFreshGlobalScriptThatKeepsProgress()
        {
            Play.Boot();
            GlobalScript.Instance.GemsNumber = 12;
            Play.Run("press Canvas/PlayButton Press", "press Canvas/Levels/Level3 Press", Row, "press Canvas/UpgradeConfirm/Confirm Press");
            // There are two routes home: one from the map, and one from a running level 2 through
            // the pause panel's Home.
            foreach (string[] home in new[] { new[] { "press Home Home" }, new[] { "press LevelManager GoToLevel 2", "press UI/Pause/Home Press" } })
            {
                GlobalScript old = GlobalScript.Instance;
                Play.Run(home);
                Assert.Equal("Connect", SceneManager.GetActiveScene().name);
                // Exactly one GlobalScript remains and it is a new instance, yet the gems and
                // unlock level paid for above carry over.
                Assert.Single(Object.FindObjectsOfType<GlobalScript>());
                Assert.NotSame(old, GlobalScript.Instance);
                Assert.Equal(7, GlobalScript.Instance.GemsNumber);
                Assert.Equal(2, GlobalScript.Instance.GetUnlockedLevel(6));
                // Returns to the map so that the next route starts from there.
                Play.Run("press Canvas/PlayButton Press");
            }
        }
    }
}
