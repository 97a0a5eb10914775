/*
 * Checks small game-scene helpers on level 5: animator states on the boat and plane, the plane's
 * movement when its engine starts, the sea wave's rise, fade and flip, depth sorting by height,
 * the pause button's hit test and repeated firing on a long press.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class UiHelpersTests
    {
        [Fact]
        public void HelpersWorkInTheGameScene()
        {
            Play.Level(5);
            Mapper mapper = Play.Mapper;
            Assert.Equal("level1", mapper.boatTransport.GetComponent<Animator>().GetState(2));
            Assert.Equal("level1", mapper.planeShop.GetComponent<Animator>().GetState(3));
            // EngineOn moves the plane off its resting height within 0.1 s.
            Play.Run("press World/Shop/Plane EngineOn", "wait 0.1");
            Assert.NotEqual(0, mapper.planeShop.transform.localPosition.y);

            Transform wave = EngineHost.FindPath("World/Transporter/Sea/Wave0").transform;
            Play.Run("wait 1");
            // After 1 s the wave has risen and faded below 0.8 alpha; 2 s later it is flipped
            // upside down.
            Assert.True(wave.localPosition.y > 0 && wave.GetComponent<SpriteRenderer>().color.a < 0.8f);
            Play.Run("wait 2");
            Assert.Equal(-1, wave.localScale.y);

            // An item placed lower gets the higher sorting order, so it draws over an item placed
            // higher up.
            Assert.True(mapper.collectableItemsManager.InitItem(ItemType.Egg, new Vector3(0, -3, 0)).GetComponent<SortElement>().sprites[0].sortingOrder >
                mapper.collectableItemsManager.InitItem(ItemType.Egg, new Vector3(0, 3, 0)).GetComponent<SortElement>().sprites[0].sortingOrder);

            // A tap on the pause button's clear corner is refused, on its middle taken.
            Assert.Equal("True\nFalse\n", Play.Run("press UI/PauseButton IsRaycastLocationValid 0,0 MainCamera",
                "press UI/PauseButton IsRaycastLocationValid -0.4,-0.4 MainCamera").Replace("\r", ""));

            string path = "UI/ShopPanel/List/ShopItem0/Buy1", down = "press " + path + " OnPointerDown 0,0", up = "press " + path + " OnPointerUp 0,0";
            List<float> fired = new List<float>();
            Play.Run("click -12 -4");
            Play.Get<LongPressEventTrigger>(path).onLongPress.AddListener(() => fired.Add(Time.realtimeSinceStartup));
            // A 0.4 s hold does not fire, while a 1.5 s hold fires more than four times, with the
            // later gaps shorter than the first.
            Play.Run(down, "wait 0.4", up);
            Assert.Empty(fired);
            Play.Run(down, "wait 1.5", up);
            Assert.True(fired.Count > 4 && fired[4] - fired[3] < fired[1] - fired[0]);
            // The long press also buys, and the slot stops at 5 tomatoes, as many as the gold pays
            // for.
            Assert.Equal(5, mapper.shopScript.GetItemQuantityByPosition(0));
        }
    }
}
