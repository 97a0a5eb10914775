// The "Game" scene's panels: goals, pause, warehouse, shop, upgrade confirmation, results, the
// mission rows, the add-animal buttons and the level editor.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FarmStart
{
    public static partial class GameScene
    {
        /// <summary>
        /// Creates a panel at (0, -100) with an animator that has "show" and "hide" states. It also
        /// creates a separate marker at the same spot on the canvas and returns it as hiddenPos;
        /// each panel script gets both.
        /// </summary>
        private static Transform Panel(string name, Transform canvas, out Animator anim, out Transform hiddenPos)
        {
            Transform panel = Make.UI(name, canvas, 0, -100);
            anim = Make.Anim(panel.gameObject, 0.5f, "show", "hide");
            hiddenPos = Make.Obj(name + "HiddenPos", canvas, 0, -100).transform;
            return panel;
        }

        /// <summary>
        /// Creates seven slots, Slot0 to Slot6, each with a bar, an item image, count and total
        /// texts and a coin. Each slot starts at scale zero. sellSlot is true for the shop and
        /// false for the warehouse.
        /// </summary>
        private static SlotScript[] Slots(Transform parent, bool sellSlot)
        {
            SlotScript[] slots = new SlotScript[7];
            for (int i = 0; i < 7; i++)
            {
                SlotScript slot = Make.UI("Slot" + i, parent).gameObject.AddComponent<SlotScript>();
                Make.Anim(slot.gameObject, 0.5f, "show");
                slot.barAmount = Make.Image("Bar", slot.transform);
                slot.itemImage = Make.Image("Item", slot.transform);
                slot.nbSell = Make.Text("Count", slot.transform);
                slot.totalSell = Make.Text("Total", slot.transform);
                slot.coin = Make.UI("Coin", slot.transform).gameObject;
                slot.sellSlot = sellSlot;
                slot.transform.localScale = Vector3.zero;
                slots[i] = slot;
            }
            return slots;
        }

        /// <summary>
        /// Builds every panel of the Game scene and stores each script on the mapper, so the
        /// scripts reach each other through it. The mapper's gameManager must already be set,
        /// because Restart binds to it below.
        /// </summary>
        private static void Panels(Mapper mapper, Transform canvas)
        {
            Animator anim;
            Transform hidden;

            AddAnimalsPanel addAnimals = Make.UI("AddAnimalsPanel", canvas).gameObject.AddComponent<AddAnimalsPanel>();
            mapper.panelAddAnimalsScript = addAnimals;
            // The three buttons take consecutive AnimalType values starting at Chicken: i = 0
            // gives Chicken, i = 1 gives Chicken + 1, and i = 2 gives Chicken + 2. Which animals
            // these are therefore follows the enum's order.
            for (int i = 0; i < 3; i++)
            {
                ButtonAddAnimalScript add = Make.Button("AddAnimal" + (i + 1), addAnimals.transform, null).gameObject.AddComponent<ButtonAddAnimalScript>();
                add.animalType = (AnimalType)((int)AnimalType.Chicken + i);
                // The button is made without an action, because its ButtonAddAnimalScript exists
                // only after Make.Button returns. The listener is added once the script exists.
                add.GetComponent<Button>().onClick.AddListener(add.AddAnimal);
            }

            Transform missions = Make.UI("Missions", canvas);
            mapper.missionManager = missions.gameObject.AddComponent<MissionManager>();
            mapper.missionManager.missionsList = missions;
            // Four mission rows, Mission0 to Mission3, each holding a back reference to the
            // mapper, digit texts for progress and goal, and a firework.
            for (int i = 0; i < 4; i++)
            {
                MissionListElementScript row = Make.UI("Mission" + i, missions).gameObject.AddComponent<MissionListElementScript>();
                row.mapper = mapper;
                row.progressText = Make.Digits("Progress", row.transform);
                row.goalText = Make.Digits("Goal", row.transform);
                row.done = Make.UI("Done", row.transform).gameObject;
                row.imageMission = Make.Image("Image", row.transform);
                row.shadowMission = Make.Image("Shadow", row.transform);
                row.firework = Make.Particles("Firework", row.transform);
                row.missionCompletedSound = SFX.MissionCompleted;
            }

            Transform goals = Panel("Goals", canvas, out anim, out hidden);
            PanelGoalsScript goalsPanel = goals.gameObject.AddComponent<PanelGoalsScript>();
            mapper.panelGoalsScript = goalsPanel;
            goalsPanel.panelAnim = anim;
            goalsPanel.hiddenPos = hidden;
            goalsPanel.missionsGoalsList = Make.UI("List", goals);
            for (int i = 0; i < 4; i++)
            {
                GoalListElementScript goal = Make.UI("Goal" + i, goalsPanel.missionsGoalsList).gameObject.AddComponent<GoalListElementScript>();
                goal.mapper = mapper;
                goal.image = Make.Image("Image", goal.transform);
                goal.goalText = Make.Text("Goal", goal.transform);
            }
            goalsPanel.gemsRewardFinish = Make.Text("FinishGems", goals);
            // Tiers are stored in array order Gold, Silver, Bronze, so tiers[0] becomes the gold
            // script.
            GemsGoalScript[] tiers = new GemsGoalScript[3];
            string[] tierNames = { "Gold", "Silver", "Bronze" };
            for (int i = 0; i < 3; i++)
            {
                tiers[i] = Make.UI(tierNames[i], goals).gameObject.AddComponent<GemsGoalScript>();
                tiers[i].timeText = Make.Text("Time", tiers[i].transform);
                tiers[i].gemsText = Make.Text("Gems", tiers[i].transform);
            }
            goalsPanel.goldGemsGoalScript = tiers[0];
            goalsPanel.silverGemsGoalScript = tiers[1];
            goalsPanel.bronzeGemsGoalScript = tiers[2];
            goalsPanel.currentLevel = Make.Text("Level", goals);
            goalsPanel.rewardIcon = Make.Image("RewardIcon", goals);
            goalsPanel.clickNormal = SFX.ClickNormal;
            Make.Button("Start", goals, goalsPanel.StartLevel);
            mapper.coin = Make.Blank("Coin");
            mapper.elixir = Make.Blank("Elixir");

            Transform pause = Panel("Pause", canvas, out anim, out hidden);
            PanelPauseScript pausePanel = pause.gameObject.AddComponent<PanelPauseScript>();
            pausePanel.mapper = mapper;
            pausePanel.panelAnim = anim;
            pausePanel.hiddenPos = hidden;
            pausePanel.currentLevel = Make.Text("Level", pause);
            pausePanel.soundButton = Make.Button("Sound", pause, pausePanel.ToggleSound);
            pausePanel.musicButton = Make.Button("Music", pause, pausePanel.ToggleMusic);
            pausePanel.clickNormal = SFX.ClickNormal;
            pausePanel.clickClose = SFX.ClickClose;
            ReloadGame home = pause.gameObject.AddComponent<ReloadGame>();
            Make.Button("Resume", pause, pausePanel.Cancel);
            Make.Button("Home", pause, home.Home);
            // The delegate binds to mapper.gameManager now, at build time, so a null gameManager
            // would throw here. Play, by contrast, binds through a lambda that reads its target
            // only when tapped.
            Make.Button("Restart", pause, mapper.gameManager.RestartLevel);
            // The loop paints the button sprite's 4×4 corner of pixels. x = i % 4 and y = i / 4,
            // and a pixel is clear only when both x and y are 0 or 3. For example, i = 3 gives (3,
            // 0), which is clear, and i = 5 gives (1, 1), which is white.
            Button pauseButton = Make.Button("PauseButton", canvas, pausePanel.ShowUI);
            // A round button: taps on its clear corner pixels are refused by its mask.
            for (int i = 0; i < 16; i++)
                pauseButton.image.sprite.texture.SetPixel(i % 4, i / 4, i % 4 % 3 == 0 && i / 4 % 3 == 0 ? Color.clear : Color.white);
            // The mask is added only after the pixels are painted.
            pauseButton.gameObject.AddComponent<ButtonMask>();

            Transform warehouse = Panel("WarehousePanel", canvas, out anim, out hidden);
            PanelWarehouseScript warehousePanel = warehouse.gameObject.AddComponent<PanelWarehouseScript>();
            mapper.panelWarehouseScript = warehousePanel;
            warehousePanel.mapper = mapper;
            warehousePanel.panelAnim = anim;
            warehousePanel.hiddenPos = hidden;
            warehousePanel.listItemsAnimals = Make.UI("Lists", warehouse).gameObject.AddComponent<CanvasGroup>();
            warehousePanel.listItem = Make.UI("Items", warehousePanel.listItemsAnimals.transform);
            warehousePanel.listAnimal = Make.UI("Animals", warehousePanel.listItemsAnimals.transform);
            // Ten item rows and five animal rows, each hidden at scale zero until the warehouse
            // shows it.
            Rows(warehousePanel.listItem, "Item", 10);
            Rows(warehousePanel.listAnimal, "Animal", 5);
            warehousePanel.slotsButtons = Make.UI("Slots", warehouse);
            Slots(warehousePanel.slotsButtons, false);
            warehousePanel.panelSell = Make.UI("PanelSell", warehouse).gameObject;
            Make.Button("Sell", warehousePanel.panelSell.transform, warehousePanel.ConfirmSell);
            warehousePanel.transportationUnderway = Make.UI("Underway", warehouse);
            // "Transport underway" has a shake animation and stays at scale zero until it is
            // scaled up.
            Make.Anim(warehousePanel.transportationUnderway.gameObject, 0.5f, "shake");
            warehousePanel.transportationUnderway.localScale = Vector3.zero;
            warehousePanel.clickNormal = SFX.ClickNormal;
            warehousePanel.clickClose = SFX.ClickClose;
            Make.Button("Close", warehouse, warehousePanel.Cancel);

            Transform shop = Panel("ShopPanel", canvas, out anim, out hidden);
            PanelShopScript shopPanel = shop.gameObject.AddComponent<PanelShopScript>();
            mapper.panelShopScript = shopPanel;
            shopPanel.mapper = mapper;
            shopPanel.panelAnim = anim;
            shopPanel.hiddenPos = hidden;
            shopPanel.list = Make.UI("List", shop);
            // Four shop rows, ShopItem0 to ShopItem3, created inactive.
            for (int i = 0; i < 4; i++)
            {
                GameObject row = Make.UI("ShopItem" + i, shopPanel.list).gameObject;
                row.SetActive(false);
                ShopListElementScript element = row.AddComponent<ShopListElementScript>();
                Make.Text("Value", row.transform);
                element.image = Make.Image("Image", row.transform);
                element.shadow = Make.Image("Shadow", row.transform);
                element.NoGold = Color.red;
                element.enoughGold = Color.white;
                element.mainBtn = row.AddComponent<Button>();
                element.addToSlotSound = SFX.AddToSlot;
                element.buttons = new GameObject[3];
                int[] counts = { 1, 5, 10 };
                for (int b = 0; b < 3; b++)
                {
                    // The for variable b is shared by every lambda and ends at 3, so each button
                    // copies its own count (1, 5 or 10) before the lambda captures it.
                    int count = counts[b];
                    element.buttons[b] = Make.Button("Buy" + count, row.transform, () => element.AddToTransporter(count)).gameObject;
                    Make.Anim(element.buttons[b], 0.5f, "idle");
                }
                // Holding the single-unit button keeps adding, faster and faster.
                LongPressEventTrigger hold = element.buttons[0].AddComponent<LongPressEventTrigger>();
                hold.durationThreshold = 0.5f;
                hold.incrementalSpeed = 0.8f;
                hold.onLongPress.AddListener(() => element.AddToTransporter(1));
            }
            shopPanel.slotsButtons = Make.UI("Slots", shop);
            Slots(shopPanel.slotsButtons, true);
            shopPanel.clickNormal = SFX.ClickNormal;
            shopPanel.clickClose = SFX.ClickClose;
            Make.Button("Buy", shop, shopPanel.ConfirmBuy);
            Make.Button("Close", shop, () => shopPanel.Cancel());

            // Unlike the other panels, this one has no animator: it is hidden by scale zero, and
            // its hidden-position marker is made here directly.
            Transform confirm = Make.UI("UpgradeConfirm", canvas, 0, -100);
            confirm.localScale = Vector3.zero;
            PanelUpgradeConfirmationScript confirmPanel = confirm.gameObject.AddComponent<PanelUpgradeConfirmationScript>();
            mapper.panelUpgradeConfirmationScript = confirmPanel;
            confirmPanel.mapper = mapper;
            confirmPanel.hiddenPos = Make.Obj("UpgradeConfirmHiddenPos", canvas, 0, -100).transform;
            Make.Button("Confirm", confirm, confirmPanel.Confirm);
            Make.Button("Cancel", confirm, confirmPanel.Cancel);

            Results(mapper, canvas);
            LevelEditor(canvas);
        }

        /// <summary>
        /// Warehouse panel rows: the row's count and value, and buttons moving 1, 5 or 10 into
        /// the transporter.
        /// </summary>
        private static void Rows(Transform list, string name, int count)
        {
            // In C#, each pass of the foreach gets its own quantity variable, so the Add1, Add5
            // and Add10 buttons each keep their own value.
            for (int i = 0; i < count; i++)
            {
                WarehouseListElementScript row = Make.UI(name + i, list).gameObject.AddComponent<WarehouseListElementScript>();
                Make.Anim(row.gameObject, 0.5f, "show");
                row.image = Make.Image("Image", row.transform);
                row.countText = Make.Text("Count", row.transform);
                row.valueText = Make.Text("Value", row.transform);
                row.addToSlotSound = SFX.AddToSlot;
                foreach (int quantity in new[] { 1, 5, 10 })
                    Make.Button("Add" + quantity, row.transform, () => row.AddToTransporter(quantity));
                row.transform.localScale = Vector3.zero;
            }
        }

        private static void Results(Mapper mapper, Transform canvas)
        {
            Animator anim;
            Transform hidden;
            // The Results panel wires its texts and its three stars (under Results/Panel/Stars) to
            // the mapper. "Failed", "Next" and the sunshine start inactive.
            Transform results = Panel("Results", canvas, out anim, out hidden);
            PanelResultsScript resultsPanel = results.gameObject.AddComponent<PanelResultsScript>();
            mapper.panelResultsScript = resultsPanel;
            resultsPanel.mapper = mapper;
            resultsPanel.panelAnim = anim;
            resultsPanel.timeText = Make.Text("Time", results);
            resultsPanel.bestTimeText = Make.Text("BestTime", results);
            resultsPanel.GemsText = Make.Text("Gems", results);
            resultsPanel.newHighScore = Make.UI("NewHighScore", results).gameObject;
            resultsPanel.failed = Make.UI("Failed", results).gameObject;
            resultsPanel.failed.SetActive(false);
            Transform stars = Make.UI("Stars", Make.UI("Panel", results));
            resultsPanel.stars = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                resultsPanel.stars[i] = Make.UI("Star" + (i + 1), stars).gameObject;
                resultsPanel.stars[i].AddComponent<LayoutElement>();
            }
            resultsPanel.firework = Make.Particles("Firework", results);
            resultsPanel.nextLevelBtn = Make.Button("Next", results, resultsPanel.NextLevel).gameObject;
            resultsPanel.nextLevelBtn.SetActive(false);
            resultsPanel.sunShine = Make.UI("SunShine", results).gameObject;
            resultsPanel.sunShine.SetActive(false);
            resultsPanel.clickNormal = SFX.ClickNormal;
            resultsPanel.clickClose = SFX.ClickClose;
            resultsPanel.winsound = SFX.Win;
            resultsPanel.loseSound = SFX.Lose;
            resultsPanel.starPopSound = SFX.StarPop;
            Make.Button("Map", results, resultsPanel.GoToMap);
            Make.Button("Restart", results, resultsPanel.Restart);
        }

        /// <summary>
        /// The level editor: times, gems, gold, starting animals, four mission rows, five bird
        /// times and the ten building slots; hidden until Load shows it.
        /// </summary>
        private static void LevelEditor(Transform canvas)
        {
            Transform panel = Make.UI("LevelEditor", canvas);
            panel.localScale = Vector3.zero;
            LevelGenerator editor = panel.gameObject.AddComponent<LevelGenerator>();
            // Each of these sixteen inputs is named after the editor field it fills, e.g. the
            // object "goldTime" is set as editor.goldTime through Make.Set.
            foreach (string field in new[] { "goldTime", "silverTime", "bronzeTime", "goldGems", "silverGems", "bronzeGems", "finishGems", "initGold", "chicken", "pig", "cow", "dog", "mis_1", "mis_2", "mis_3", "mis_4" })
                Make.Set(editor, field, Make.UI(field, panel).gameObject.AddComponent<InputField>());
            // Each mission dropdown lists the ids in LevelGenerator.IdToCaption's order ("-1": no
            // mission) and shows the chosen one in its caption, the mis_id text Save reads.
            int[] ids = { -1, (int)ItemType.Flower, (int)ItemType.Grass, (int)ItemType.Egg, (int)ItemType.Wheat, (int)ItemType.Flour,
                (int)ItemType.Dough, (int)ItemType.Bread, (int)ItemType.Toast, (int)ItemType.Plan, (int)ItemType.MilkShake,
                (int)ItemType.Sauce, (int)ItemType.Ketchup, (int)AnimalType.Chicken, (int)AnimalType.Cow, (int)AnimalType.Pig,
                (int)AnimalType.Dog, (int)AnimalType.Cat };
            // For mission 1 to 4, the text mis_id_i is also the caption of the dropdown misCap i.
            // Its 18 options are -1, twelve item types and five animal types, as number strings.
            // Choosing option 0 puts "-1" into the text.
            for (int i = 1; i <= 4; i++)
            {
                Text id = Make.UI("mis_id_" + i, panel).gameObject.AddComponent<Text>();
                Make.Set(editor, "mis_id_" + i, id);
                Dropdown caption = Make.UI("misCap" + i, panel).gameObject.AddComponent<Dropdown>();
                caption.captionText = id;
                caption.AddOptions(new System.Collections.Generic.List<string>(System.Array.ConvertAll(ids, n => n.ToString())));
                Make.Set(editor, "misCap" + i, caption);
            }
            // Five bird time fields (bird0 to bird4) and ten fields each for batLevel and
            // batMaxLevel.
            editor.corbeau = Fields(panel, "bird", 5);
            editor.batLevel = Fields(panel, "batLevel", 10);
            editor.batMaxLevel = Fields(panel, "batMaxLevel", 10);
            Make.Button("Save", panel, editor.Save);
            // Save and Close sit in the editor panel, while Load sits on the canvas outside the
            // panel it shows.
            Make.Button("Load", canvas, editor.Load);
            Make.Button("Close", panel, editor.Close);
        }

        private static InputField[] Fields(Transform panel, string name, int count)
        {
            InputField[] fields = new InputField[count];
            for (int i = 0; i < count; i++)
                fields[i] = Make.UI(name + i, panel).gameObject.AddComponent<InputField>();
            return fields;
        }
    }
}
