/*
 * Checks the tutorial's hint steps: which hint is current, where the hand and cloud point, and
 * when they show. Steps advance only in order, through player actions or ActionDone commands. A
 * hint hidden by an action comes back after a delay. Hand visibility is read from localScale,
 * which is one when shown and zero when hidden.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class TutorialTests
    {
        /// <summary>
        /// Name of the current hint, read through a get command.
        /// </summary>
        static string Step() => Play.Run("get World/Tutorial currentHintName").Trim();
        static Vector3 Hand(string path = "World/Tutorial/Hand") => EngineHost.FindPath(path).transform.localScale;

        [Fact]
        public void HintsFollowThePlayerOnLevelsOneAndFive()
        {
            Play.Level(1);
            Play.Run("wait 2", "press World/Tutorial ActionDone CHICKEN");
            Assert.Equal("PLENTGRASS", Step()); // out of order: ignored
            Assert.Equal(Vector3.one, Hand());
            // Clicking the field hides the hand until the next step comes up.
            Play.Run("click 2 1");
            Assert.Equal(Vector3.zero, Hand());
            Play.Run("wait 10");
            Assert.Equal("CHICKEN", Step());
            // The CHICKEN hint puts its cloud on the chicken and shows the UI hider.
            Assert.Equal(EngineHost.FindPath("World/Animals/Chicken").transform.position, Play.Get<CloudTuto>("World/Tutorial/CloudTuto").transform.position);
            Assert.True(EngineHost.FindPath("UI/CloudTutoHider").activeSelf);

            Play.Level(5);
            Play.Run("wait 2");
            // On level 5, the hand points at the shop at -12,-4.
            Assert.Equal(new Vector3(-12, -4, 0), EngineHost.FindPath("World/Tutorial/Hand").transform.position);
            Play.Run("click -12 -4", "wait 0.2");
            Assert.Equal("CLICKTOMAT", Step());
            Assert.Equal(Vector3.one, Hand("UI/HandUI"));
            Play.Run("press UI/ShopPanel/Close Press", "wait 0.2");
            Assert.Equal("PLANE", Step());
            Assert.Equal(Vector3.one, Hand());
            // Buying by plane, then reopening and closing the shop, finishes level 5's steps.
            Play.Run("click -12 -4", "press UI/ShopPanel/List/ShopItem0/Buy5 Press", "press UI/ShopPanel/Buy Press", "wait 3",
                "click -12 -4", "press UI/ShopPanel/Close Press", "wait 2");
            Assert.Equal(Vector3.zero, Hand()); // the last step done: no hint comes back
            Assert.Equal(Vector3.zero, Hand("UI/HandUI"));
        }

        [Fact]
        public void ClosingTheWarehouseReturnsAndALevelWithoutStepsShowsNothing()
        {
            Play.Level(2);
            // The first three steps are completed by command, and opening the warehouse then
            // reaches SELL.
            Play.Run("press World/Tutorial ActionDone PLENTGRASS", "press World/Tutorial ActionDone BUYANIMAL", "press World/Tutorial ActionDone COLLECTITEM",
                "click 12 2", "wait 0.2");
            Assert.Equal("SELL", Step());
            // Closing the warehouse without selling returns to the OPENWAREHOUSE hint with the
            // hand shown.
            Play.Run("press UI/WarehousePanel/Close Press", "wait 0.2");
            Assert.Equal("OPENWAREHOUSE", Step());
            Assert.Equal(Vector3.one, Hand());

            // Level 6 is given level 1's file, and after 12 seconds no hand, UI hand or hider is
            // shown.
            File.Copy("Assets/Resources/Config/Level1.txt", "Assets/Resources/Config/Level6.txt");
            Play.Run("load Map", "press LevelManager GoToLevel 6", "press UI/Goals/Start Press", "wait 12");
            Assert.Equal(Vector3.zero, Hand());
            Assert.Equal(Vector3.zero, Hand("UI/HandUI"));
            Assert.False(EngineHost.FindPath("UI/CloudTutoHider").activeSelf);
        }
    }
}
