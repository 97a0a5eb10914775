// The "Game" scene's tutorial: the hands, the hint cloud with its full-screen hider, the hint
// positions and the steps of levels 1 to 5 (placeholder images).
using TMPro;
using TutAction;
using UnityEngine;

namespace FarmStart
{
    public static partial class GameScene
    {
        /// <summary>
        /// Reads transforms from panels and buildings already stored on the mapper, so it must run
        /// after Buildings and Panels. Build calls it after both.
        /// </summary>
        private static void TutorialObjects(Mapper mapper, Transform world, Transform canvas)
        {
            Tutorial tutorial = Make.Obj<Tutorial>("Tutorial", world);
            tutorial.mapper = mapper;
            // There are two hands: a world-space one under the tutorial and a UI one under the
            // canvas. Both start hidden.
            tutorial.hand = Make.Obj<Hand>("Hand", tutorial.transform);
            tutorial.hand.gameObject.AddComponent<SpriteRenderer>();
            tutorial.handui = Make.Obj<Hand>("HandUI", canvas);
            tutorial.handui.gameObject.AddComponent<SpriteRenderer>();
            tutorial.hand.Hide();
            tutorial.handui.Hide();

            CloudTuto cloud = Make.Obj<CloudTuto>("CloudTuto", tutorial.transform);
            // Four show and four hide clips, one of each per corner, all 0.5 s long.
            Make.Set(cloud, "anim", Make.Anim(cloud.gameObject, 0.5f, "showTL", "showBR", "showBL", "showTR", "hideTL", "hideBR", "hideBL", "hideTR"));
            Make.Set(cloud, "hintText", Make.Obj<TextMeshPro>("Hint", cloud.transform));
            Make.Set(cloud, "image", Make.Sprite("Image", cloud.transform));
            tutorial.cloudDesc = cloud;
            // Tapping the hider button calls cloud.Done. It stays inactive until a hint needs it.
            tutorial.cloudTutoHider = Make.Button("CloudTutoHider", canvas, cloud.Done).gameObject;
            tutorial.cloudTutoHider.SetActive(false);

            tutorial.grassPlentPos = Make.Obj("GrassPlentPos", world, -2, 0).transform;
            // Depends on a child named "AddAnimal1" existing under the add-animals panel.
            tutorial.addChickenPos = mapper.panelAddAnimalsScript.transform.FindChild("AddAnimal1");
            tutorial.wareHousePos = mapper.warehouseScript.transform;
            tutorial.wareHouseSellButtonPos = mapper.panelWarehouseScript.panelSell.transform;
            // Both dough positions point at machine slot 0, its upgrade panel and its machine.
            tutorial.DoughUpgradePos = mapper.buildings[0].panel.transform;
            tutorial.doughMachinePos = mapper.buildings[0].buildingPrefabScript.transform;
            tutorial.shopPos = mapper.planeShop.transform;
            tutorial.shopBuyButtonPos = mapper.panelShopScript.transform.FindChild("Buy");

            // The second argument marks a UI step. Level 1's CHICKEN step also passes hand false,
            // so no hand is shown for it.
            tutorial.actionsLvls.Add(Level(1, Step(ActionType.PLENTGRASS, false), Step(ActionType.CHICKEN, false, false), Step(ActionType.COLLECTITEM, false)));
            tutorial.actionsLvls.Add(Level(2, Step(ActionType.PLENTGRASS, false), Step(ActionType.BUYANIMAL, true), Step(ActionType.COLLECTITEM, false),
                Step(ActionType.OPENWAREHOUSE, false), Step(ActionType.SELL, true)));
            tutorial.actionsLvls.Add(Level(3, Step(ActionType.OPENWAREHOUSE, false), Step(ActionType.SELL, true)));
            tutorial.actionsLvls.Add(Level(4, Step(ActionType.UPGRADEDOUGH, false), Step(ActionType.STRATCRAFTDOUGH, false), Step(ActionType.COLLECTDOUGH, false)));
            tutorial.actionsLvls.Add(Level(5, Step(ActionType.PLANE, false), Step(ActionType.CLICKTOMAT, true), Step(ActionType.BUY, true)));
        }

        /// <summary>
        /// Keeps the steps in the order given, after the level's index.
        /// </summary>
        private static TutoLevel Level(int index, params Action[] actions)
        {
            TutoLevel level = new TutoLevel { index = index };
            level.actions.AddRange(actions);
            return level;
        }

        /// <summary>
        /// The hand is on unless turned off. Each step gets a blank image named after its action,
        /// for example "SELL".
        /// </summary>
        private static Action Step(ActionType name, bool inUI, bool hand = true)
        {
            return new Action { name = name, inUI = inUI, hand = hand, image = Make.Blank(name.ToString()) };
        }
    }
}
