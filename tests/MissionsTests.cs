/*
 * Checks how finishing a level's missions fills the results panel: stars earned from elapsed time,
 * gems of 1 plus the stars, the best time, the fail and next buttons, and the scene changes made
 * by the results buttons. Missions are completed through UI/Missions ActionDone commands. The egg
 * is collected with a real click. The finish time is forced through TimePanelScript's private
 * elapsed field.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace FarmTests
{
    public class MissionsTests
    {
        [Fact]
        public void CollectedEggsEndTheLevelAndResultsLoadScenes()
        {
            Play.Level(1);
            // Two clicks on the field, then 20 seconds of waiting, so that an egg appears under
            // the collectable items manager.
            Play.Run("click 2 1", "click -2 1", "wait 20");
            Vector3 egg = Play.Mapper.collectableItemsManager.transform.GetChild(0).position;
            Play.Run($"click {egg.x} {egg.y}");
            Assert.Equal(1, Play.Get<IntToImage>("UI/Missions/Mission0/Progress").Number);
            // Collect 13 2 completes the remaining goals, which ends the level at 20 seconds of
            // play.
            Play.Run("press UI/Missions ActionDone Collect 13 2");
            PanelResultsScript results = Play.Mapper.panelResultsScript;
            Assert.Equal("00:20", results.timeText.text);
            Assert.Equal(3, results.starsEarned);
            // Three stars plus one gem for finishing give 1 + 3 = 4 gems, starting from the boot's
            // empty count.
            Assert.Equal(4, GlobalScript.Instance.GemsNumber);
            Play.Run("press UI/Results/Next Press");
            // Next starts level 2 with its 250 gold; Restart then replays level 2 rather than
            // going back to level 1.
            Assert.Equal(250, Play.Mapper.gameManager.Gold);
            Play.Run("press UI/Results/Restart Press");
            Assert.Equal(2, GlobalScript.Instance.levelNumber);
            Play.Run("press UI/Results/Map Press");
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void StarsFollowTheTimeAndOnlyABetterTimeIsKept()
        {
            Play.Level(1);
            // Each tuple holds elapsed seconds, expected stars and expected best time: 100 s gives
            // 2 stars, 150 s gives 1 and 200 s gives 0, and the best time stays 100 until the 30 s
            // run beats it.
            foreach ((int time, int stars, int best) in new[] { (100, 2, 100), (150, 1, 100), (200, 0, 100), (30, 3, 30) })
            {
                int gems = GlobalScript.Instance.GemsNumber;
                // Reflection writes the private elapsed field, so the finish time is set without
                // waiting for it.
                typeof(TimePanelScript).GetField("elapsed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Play.Mapper.timePanelScript, (float)time);
                Play.Run("press UI/Missions ActionDone Collect 13 3");
                PanelResultsScript results = Play.Mapper.panelResultsScript;
                Assert.Equal(stars, results.starsEarned);
                // Gems rise by 1 plus the stars, so even a 0-star finish pays 1 gem.
                Assert.Equal(gems + 1 + stars, GlobalScript.Instance.GemsNumber);
                Assert.Equal(stars == 0, results.failed.activeSelf);
                Assert.Equal(stars > 0, results.nextLevelBtn.activeSelf);
                Assert.Equal(best, GlobalScript.Instance.levelObject.bestTime);
                // Restart followed by Start gives a fresh run for the next tuple.
                Play.Run("press UI/Results/Restart Press", "press UI/Goals/Start Press");
            }
        }

        [Fact]
        public void CoinGoalFollowsTheGoldHeld()
        {
            Play.Level(2);
            MissionObject coins = Play.Mapper.missionManager.missions[2];
            // Setting Gold re-evaluates the coin goal: 300 meets it and shows its Done mark, while
            // dropping to 250 fails it and records 250 as progress.
            Play.Mapper.gameManager.Gold = 300;
            Assert.True(coins.valid);
            Assert.True(Play.Get<Transform>("UI/Missions/Mission2/Done").gameObject.activeSelf);
            Play.Mapper.gameManager.DecreaseGold(50);
            Assert.False(coins.valid);
            Assert.Equal(250, coins.Progress);
        }

        [Fact]
        public void LastSpecialLevelPaysElixirAndOffersNoNextLevel()
        {
            Play.Level(5);
            // On level 5 a 3-star finish pays 4 elixir and no gems, and the next-level button
            // stays hidden.
            Play.Run("press UI/Missions ActionDone Collect 16 5", "press UI/Missions ActionDone Collect 20 1");
            Assert.Equal(3, Play.Mapper.panelResultsScript.starsEarned);
            Assert.Equal(4, GlobalScript.Instance.elixirNumber);
            Assert.Equal(0, GlobalScript.Instance.GemsNumber);
            Assert.False(Play.Mapper.panelResultsScript.nextLevelBtn.activeSelf);
        }
    }
}
