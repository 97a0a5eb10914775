// The "Game" scene as the engine would load it: the farm field, its managers and buildings, the
// panels and the tutorial. World positions are screen positions, so `click X Y` taps them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FarmStart
{
    public static partial class GameScene
    {
        /// <summary>
        /// Order matters here. The Mapper sits on the camera from Host.Common, and animals look it
        /// up through Camera.main. Prefabs come before the managers that use them. Panels come
        /// before TutorialObjects, which reads them.
        /// </summary>
        public static void Build()
        {
            GameObject camera = Host.Common();
            Mapper mapper = camera.AddComponent<Mapper>();
            Transform world = Make.Obj("World").transform;
            // The UI root has no parent, so it sits at the scene root.
            Transform canvas = Make.UI("UI", null);

            // Only the pool's transform is kept. Dead animals are pushed under it through
            // mapper.pool.
            mapper.pool = Make.Obj<ObjectPool>("Pool").transform;
            GenPart particles = Make.Obj<GenPart>("Particles");
            particles.particles = new[] { Make.Particles("SmokeBulk", particles.transform) };
            // Fade is created under the canvas first, so canvas.FindChild("Fade") finds it as the
            // Overlay's parent.
            Make.Obj<Fade>("Fade", canvas).overlay = Make.Image("Overlay", canvas.FindChild("Fade"));
            Prefabs(mapper);

            // GameManager comes before BirdsManager, so its Start fills the bird times first.
            mapper.gameManager = Make.Obj<GameManager>("GameManager");
            mapper.timePanelScript = Make.Obj<TimePanelScript>("Time", canvas);
            mapper.timePanelScript.timeText = Make.Text("Text", mapper.timePanelScript.transform);
            mapper.stopTimeScript = Make.Obj<StopTimeScript>("StopTime", canvas);

            Field(mapper, world);
            Buildings(mapper, world);
            Panels(mapper, canvas);
            TutorialObjects(mapper, world, canvas);
            // Created last, with a fresh item collector.
            Make.Obj<ClickManager>("ClickManager").itemCollector = Make.Obj<itemCollector>("ItemCollector");
        }

        /// <summary>
        /// The field spans (-8,-4) to (8,4) around the origin, where animals turn back to.
        /// </summary>
        private static void Field(Mapper mapper, Transform world)
        {
            // The two corner transforms are shared by reference with the animal, dog and item
            // managers below. Moving one moves all of their bounds.
            mapper.animalArea = Make.Obj<AnimalArea>("AnimalArea", world);
            mapper.animalArea.topLeft = Make.Obj("TopLeft", world, -8, 4).transform;
            mapper.animalArea.bottomRight = Make.Obj("BottomRight", world, 8, -4).transform;
            // A 16x8 collider at z = 1 covers the field exactly: width 8 - (-8) = 16 and height 4
            // - (-4) = 8.
            Make.Box(Make.Obj("GrassCollider", world, 0, 0, 1), 16, 8);

            mapper.grassManagerScript = Make.Obj<GrassManagerScript>("Grass", world);
            mapper.grassManagerScript.grassPrefab = GrassPrefab();
            mapper.animalsManager = Make.Obj<AnimalsManager>("Animals", world);
            mapper.animalsManager.topLeft = mapper.animalArea.topLeft;
            mapper.animalsManager.bottomRight = mapper.animalArea.bottomRight;
            mapper.dogsManager = Make.Obj<DogsManager>("Dogs", world);
            mapper.dogsManager.mapper = mapper;
            mapper.dogsManager.topLeft = mapper.animalArea.topLeft;
            mapper.dogsManager.bottomRight = mapper.animalArea.bottomRight;
            mapper.collectableItemsManager = Make.Obj<CollectableItemsManager>("Items", world);
            mapper.collectableItemsManager.topLeft = mapper.animalArea.topLeft;
            mapper.collectableItemsManager.bottomRight = mapper.animalArea.bottomRight;
            // Shop goods start at (0, 5), one unit above the field's top edge at y = 4, in a 1x2
            // rect.
            mapper.shopItemInitPos = Make.UI("ShopItemInitPos", world, 0, 5);
            mapper.shopItemInitPos.sizeDelta = new Vector2(1, 2);

            mapper.birdsManager = Make.Obj<BirdsManager>("Birds", world);
            // Birds enter at (-20, 10) and leave at (20, 10), both well outside the field.
            mapper.birdsManager.escapePos = Make.Obj("EscapePos", world, 20, 10).transform;
            mapper.birdsInitPos = Make.Obj("BirdsInitPos", world, -20, 10).transform;
            mapper.postScript = Make.Obj<PostScript>("Posts", world);
            mapper.postScript.posts = new Transform[3];
            // The three posts stand at y = 6, with x = -6 + 3i giving -6, -3 and 0.
            for (int i = 0; i < 3; i++)
                mapper.postScript.posts[i] = Make.Obj("Post" + (i + 1), mapper.postScript.transform, -6 + 3 * i, 6).transform;
        }

        /// <summary>
        /// Gives a building its upgrade button (a world button whose tap asks LevelUp(false)),
        /// price and level digits.
        /// </summary>
        private static void UpgradePanel(UpgradableScript building, float x, float y)
        {
            // The Upgrade object is offset by (x, y) from its building. The price gets the default
            // four digit places and the level box one place.
            GameObject upgrade = Make.Obj("Upgrade", building.transform, x, y);
            building.panel = upgrade.AddComponent<Image>();
            Make.Tap(upgrade, () => building.LevelUp(false));
            building.priceText = Make.Digits("Price", upgrade.transform);
            building.levelText = Make.Digits("Level", Make.Obj("LevelBox", building.transform).transform, 1);
            building.disabedPanelColor = Color.gray;
            building.errorSound = SFX.Error;
        }

        private static void Buildings(Mapper mapper, Transform world)
        {
            // The warehouse is at (12, 2). It mirrors the water well at (-12, 2).
            WarehouseScript warehouse = Make.Obj<WarehouseScript>("Warehouse", world, 12, 2);
            mapper.warehouseScript = warehouse;
            UpgradePanel(warehouse, 0, -2);
            warehouse.warehouseAnim = Make.Anim(warehouse.gameObject, 0.5f, "level1", "level2", "level3", "level4", "level5", "notice");
            // A 2x2 tap area. The lambda reads mapper.panelWarehouseScript only when tapped, so
            // Panels may fill that field later in Build.
            Make.Tap(warehouse.gameObject, () => mapper.panelWarehouseScript.ShowUI(), 2, 2);
            // grid and gridItems both point at the same GridLayoutGroup.
            warehouse.grid = warehouse.gridItems = Make.UI("Grid", warehouse.transform).gameObject.AddComponent<GridLayoutGroup>();
            warehouse.gridElement = GridElementPrefab();
            warehouse.barAmount = Make.Image("Bar", warehouse.transform);
            warehouse.progressBarAnim = Make.Anim(warehouse.barAmount.gameObject, 1, "bar");
            // Six level sprites, for levels 0 to 5. The loop at 299 copies these same Sprite
            // objects into mapper.warehouseSprites.
            warehouse.wareHouseLevelsImage = new Sprite[6];
            for (int i = 0; i < 6; i++)
                warehouse.wareHouseLevelsImage[i] = Make.Blank("WarehouseLevel" + i);
            // The two popup clouds sit at (10, 4) and (-10, 4), each with its own level and item
            // image.
            warehouse.cloud = Make.UI("Cloud", world, 10, 4);
            warehouse.cloud2 = Make.UI("Cloud2", world, -10, 4);
            Make.Anim(warehouse.cloud.gameObject, 1, "popup");
            Make.Anim(warehouse.cloud2.gameObject, 1, "popup");
            warehouse.warehouseLvlCloud = Make.Image("Level", warehouse.cloud);
            warehouse.ItemInCloud = Make.Image("Item", warehouse.cloud);
            warehouse.warehouseLvlCloud2 = Make.Image("Level", warehouse.cloud2);
            warehouse.ItemInCloud2 = Make.Image("Item", warehouse.cloud2);

            WaterwellScript well = Make.Obj<WaterwellScript>("Waterwell", world, -12, 2);
            mapper.waterwellScript = well;
            UpgradePanel(well, 0, -2);
            well.barAmount = Make.Image("Bar", well.transform);
            well.progressAnim = Make.Anim(well.barAmount.gameObject, 1, "bar");
            well.progressBarCraft = Make.Obj<CraftProgressBar>("Progress", well.transform);
            well.progressBarCraft.bar = Make.Image("Fill", well.progressBarCraft.transform);
            GameObject fillPrice = Make.Obj("FillPrice", well.transform);
            well.fillPrice = Make.Anim(fillPrice, 0.5f, "show", "hide", "shake");
            // Tapping the price calls well.Fill. The price shows three digit places.
            Make.Tap(fillPrice, well.Fill, 2, 2);
            well.fillPriceText = Make.Digits("Price", fillPrice.transform, 3);
            well.bubbles = Make.Particles("Bubbles", well.transform);
            well.endProdParticleSys = Make.Particles("EndFill", well.transform);
            // WaterSprite holds the Animator of the Water child, with load, idle and notice clips.
            well.WaterSprite = Make.Anim(Make.Obj("Water", well.transform), 1, "load", "idle", "notice");
            well.soundOnClick = SFX.WellClick;
            well.soundOnFill = SFX.WellFill;
            mapper.waterwellSprites = new Sprite[6];
            mapper.warehouseSprites = new Sprite[6];
            // mapper.warehouseSprites shares the warehouse's sprites by reference, while the water
            // well gets fresh blanks.
            for (int i = 0; i < 6; i++)
            {
                mapper.waterwellSprites[i] = Make.Blank("WaterwellLevel" + i);
                mapper.warehouseSprites[i] = warehouse.wareHouseLevelsImage[i];
            }

            // The transporter is at (12, -4). Its boat, like the warehouse, opens the warehouse
            // panel when tapped.
            mapper.transporterScript = Make.Obj<TransporterScript>("Transporter", world, 12, -4);
            UpgradePanel(mapper.transporterScript, 0, -2);
            GameObject boat = Make.Obj("Boat", mapper.transporterScript.transform);
            Make.Anim(boat, 1, "level0", "level1", "level2", "level3", "level4", "level5");
            Make.Tap(boat, () => mapper.panelWarehouseScript.ShowUI(), 2, 2);
            mapper.boatTransport = boat.AddComponent<boatTransport>();
            // Waves by the boat: each rises, fades out and starts again.
            Transform sea = Make.Obj("Sea", mapper.transporterScript.transform, 0, -3).transform;
            // Three waves under Sea at (0, -3), at x = -1, 0 and 1. Their speeds are 0.5, 0.75 and
            // 1.0.
            for (int i = 0; i < 3; i++)
            {
                SpriteRenderer water = Make.Sprite("Wave" + i, sea, i - 1, 0);
                Make.Anim(water.gameObject, 1, "wave");
                wave waving = water.gameObject.AddComponent<wave>();
                waving.target = 1;
                waving.opacityTarget = 2;
                waving.maxOpacity = 0.8f;
                waving.speed = 0.5f + 0.25f * i;
            }

            // The shop is at (-12, -4). Its plane opens the shop panel, which is read at tap time.
            mapper.shopScript = Make.Obj<ShopScript>("Shop", world, -12, -4);
            UpgradePanel(mapper.shopScript, 0, -2);
            GameObject plane = Make.Obj("Plane", mapper.shopScript.transform);
            Make.Anim(plane, 1, "level0", "level1", "level2", "level3", "level4", "level5", "turn", "stop");
            Make.Tap(plane, () => mapper.panelShopScript.ShowUI(), 2, 2);
            mapper.planeShop = plane.AddComponent<planeShop>();

            // Machine slots 0-5 along the top; their goods pop just below them.
            mapper.buildings = new BuildingScript[6];
            for (int slot = 0; slot < 6; slot++)
            {
                // x = -7 + 2.8 × slot puts slot 0 at -7 and slot 5 at 7, all at y = 9. Their
                // upgrade panels sit 1.5 above instead of 2 below.
                BuildingScript building = Make.Obj<BuildingScript>("Building" + slot, world, -7 + 2.8f * slot, 9);
                mapper.buildings[slot] = building;
                UpgradePanel(building, 0, 1.5f);
                building.levelsImage = new Sprite[6];
                GameObject machine = Make.Obj("Machine", building.transform);
                Animator animator = Make.Anim(machine, 1, "craft", "produce", "endCraft", "idle");
                // The event fires at 1 s, the end of the 1 s "produce" clip, calling PopItems.
                Make.Clip(animator, "produce").AddEvent(new AnimationEvent { time = 1, functionName = "PopItems" });
                // "Producing" gates craft to produce. Produce then flows to endCraft and on to
                // idle without a condition.
                animator.runtimeAnimatorController.AddTransition("craft", "produce", "Producing");
                animator.runtimeAnimatorController.AddTransition("produce", "endCraft");
                animator.runtimeAnimatorController.AddTransition("endCraft", "idle");
                BuildingPrefabScript prefabScript = machine.AddComponent<BuildingPrefabScript>();
                prefabScript.buildingScript = building;
                // Writes five export sprites, indices 0 to 4, into the script's existing
                // itemsExport array.
                for (int i = 0; i < 5; i++)
                    prefabScript.itemsExport[i] = Make.Sprite("Export" + i, machine.transform);
                Make.Tap(machine, prefabScript.PrepareCrafting);
                building.buildingPrefabScript = prefabScript;

                // The missing-items cloud sits one unit below its building.
                GameObject cloud = Make.Obj("Cloud", building.transform, 0, -1);
                Make.Anim(cloud, 0.5f, "popup");
                building.missingItemsScript = Make.Obj<MissingItemsScript>("MissingItems", cloud.transform);
                building.missingItemsScript.soundCloudPopup = SFX.CloudPopup;
                // Four item slots, Item1 to Item4. Each is an Image holding a child "image".
                for (int i = 1; i <= 4; i++)
                    Make.Image("image", Make.Image("Item" + i, building.missingItemsScript.transform).transform);
                building.progressBar = Make.Obj<CraftProgressBar>("Progress", building.transform);
                building.progressBar.bar = Make.Image("Fill", building.progressBar.transform);
                // The bar starts hidden until crafting begins.
                building.progressBar.Hide();
            }
        }
    }
}
