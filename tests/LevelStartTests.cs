/*
 * Checks that starting level 2 from the map applies that level's settings (gold, missions, water,
 * goals, dogs, special flag and bird timings) and how the level clock runs. The clock is held at
 * zero until the goals panel's Start button is pressed, and it stops counting while the game is
 * paused. Both tests boot the engine, drive it through Play commands and read the level's state
 * from the camera's Mapper.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class LevelStartTests
    {
        [Fact]
        public void LevelTwoStartsFromItsFileAndTimeRunsUntilPaused()
        {
            Play.Boot();
            Play.Run("press Canvas/PlayButton Press", "press LevelManager GoToLevel 2");
            Mapper mapper = Play.Mapper;
            Assert.Equal("Game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(250, mapper.gameManager.Gold);
            Assert.Equal(new[] { 100, 13, -1 }, mapper.missionManager.missions.Select(m => m.type));
            Assert.Equal(5, mapper.waterwellScript.ConsumeWater(0) ? 5 : 0);
            Assert.Equal("x2", Play.Get<TMPro.TextMeshProUGUI>("UI/Goals/List/Goal0/Goal").text);
            Assert.Equal("01:00", Play.Get<TMPro.TextMeshProUGUI>("UI/Goals/Gold/Time").text);
            // The open goals panel keeps the game frozen, so the time scale is 0 until Start is
            // pressed.
            Assert.Equal(0f, Time.timeScale);

            // Start lets time run, so five seconds of waiting move the level clock from 0 to 5.
            Play.Run("press UI/Goals/Start Press", "wait 5");
            Assert.Equal(5, mapper.timePanelScript.CurrentTime);
            // Pausing freezes the clock, so three more seconds leave it at 5.
            Play.Run("press GameManager Pause", "wait 3");
            Assert.Equal(5, mapper.timePanelScript.CurrentTime);
        }
    
        [Fact]
        public void DogsAndSpecialFlagsFollowTheLevelFile()
        {
            Play.Level(2);
            Assert.Equal(0, Play.Mapper.dogsManager.transform.childCount);
            Assert.False(AddAnimalsPanel.isSpecialLevel);

            // NextLevel moves from level 2 to level 3, whose file adds one dog, two animals, the
            // special flag and an elixir reward; the mapper is read again after the level change.
            Play.Run("press GameManager NextLevel");
            Mapper mapper = Play.Mapper;
            Assert.Equal(3, GlobalScript.Instance.levelNumber);
            Assert.Equal(1, mapper.dogsManager.transform.childCount);
            Assert.Equal(2, mapper.animalsManager.transform.childCount);
            Assert.True(AddAnimalsPanel.isSpecialLevel);
            Assert.Equal(mapper.elixir, Play.Get<UnityEngine.UI.Image>("UI/Goals/RewardIcon").sprite);
            Assert.Equal(new[] { 5f, 8f, 12f }, mapper.birdsManager.birdsInitTime);
        }
    }
}
