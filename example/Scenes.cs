/*
 * Builds the game's objects in code and wires their references, listeners and settings field by
 * field. Build resets the Engine and gives BuildFarm to Engine.RegisterScene under the name Farm,
 * the sceneName of both farms. It then builds the templates under Prefabs first, then the game
 * system, language and GUI roots, and activates those roots last. BuildFarm depends on what Build
 * left in the static fields: the item and other templates, the languages object, and the GUI set
 * on VR_GameSystem. Templates stay under the inactive Prefabs root, which is kept across loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ItemType = DynamicObject.DynamicObjectType;
using Object = UnityEngine.Object;

/// <summary>
/// Builds in code what the game's scene files would hold: the startup scene with its prefabs, and the farm
/// level, registered with the stand-in's scene loading. Plain values, wired as the inspector wires them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds the top-level objects made by Root, and by Node when it has no parent. Build activates
    /// them at its end, and BuildFarm replaces the list with one holding only the level root.
    /// </summary>
    static List<GameObject> roots;
    /// <summary>
    /// Holds one item template per itemNames entry. The shop, the shed and the cattle prefab pick
    /// templates by index, as items[3], items[4] and items[6] for Milk, Fertilizer and AdultCow.
    /// </summary>
    static DynamicObject[] items;
    /// <summary>
    /// These are set in Build and read again by BuildFarm. prefabs parents every template and
    /// objective proxy, languages is handed to panels and shed slots, and iconPrefab gives minimap
    /// icons their RectTransform.
    /// </summary>
    static GameObject prefabs, languages, iconPrefab;
    /// <summary>
    /// These templates are made by BuildPrefabs and kept for the GUI wiring in Build and for the
    /// level in BuildFarm.
    /// </summary>
    static VehicleGarageHiderUI hiderPrefab;
    static MissionObjectiveUI rowPrefab;
    static GameCattle cattlePrefab;
    static GameObject treePrefab;
    static ConfigurableJoint hookJointPrefab;

    /// <summary>
    /// Each index both names a template and is cast to ItemType, so this order pairs every name
    /// with the item type of the same index.
    /// </summary>
    static readonly string[] itemNames = { "Seeds", "Hay", "Flour", "Milk", "Fertilizer", "Cow", "AdultCow" };

    /// <summary>A fresh world with the startup scene built and the farm level registered.</summary>
    public static void Build()
    {
        Engine.Reset();
        // The name must match the sceneName that Farm sets on each MissionFarm.
        Engine.RegisterScene("Farm", BuildFarm);
        roots = new List<GameObject>();

        // Prefabs must exist before anything below it: BuildPrefabs fills the template fields, and
        // Objective parents its proxies under prefabs.transform.
        prefabs = Root("Prefabs");
        // Unlike the other roots, Prefabs is skipped by the activation loop at the end, so its
        // templates stay inactive in the hierarchy while surviving loads.
        Object.DontDestroyOnLoad(prefabs);
        BuildPrefabs(prefabs.transform);

        GameObject system = Root("GameSystem");
        VR_GameSystem gs = Add<VR_GameSystem>(system);
        PlayerStats stats = Add<PlayerStats>(system);
        LevelLoader loader = Add<LevelLoader>(system);
        loader.startLoadedLevelAutomatically = true;
        MissionSystem missions = Add<MissionSystem>(system);
        Add<VR_Audio>(system);
        Add<AudioSource>(system);
        // Farm1 is available and gets two missions, while Farm2 is not and gets none. The
        // objective places are X,Z pairs under Prefabs: mission 1 at (0, 6) and (-40, 40), mission
        // 2 at (10, -10) and (55, 55).
        MissionFarm farm1 = Farm(system.transform, "Farm1", true);
        farm1.missions = new[] { NewMission(farm1, 1, 0, 6, -40, 40), NewMission(farm1, 2, 10, -10, 55, 55) };
        MissionFarm farm2 = Farm(system.transform, "Farm2", false);
        missions.farms = new[] { farm1, farm2 };
        MapToFileRenderer mapRenderer = Add<MapToFileRenderer>(Node("MapRenderer", system.transform));
        mapRenderer.renderTexture = new RenderTexture(64, 64, 24);
        mapRenderer.xMax = 1024;
        mapRenderer.zMax = 512;

        languages = Root("Languages");
        // Languages.csv is read from beside the program at build time, and File.ReadAllText throws
        // if the file is missing, so Build stops here.
        Add<CSVReader>(languages).csvFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Languages.csv")));
        Add<Language>(languages).wierszeTytulowMisji = new[] { 75, 80 };

        GameObject guiObject = Root("GUI");
        VR_GameGUI gui = Add<VR_GameGUI>(guiObject);
        gs.Gui = gui;
        gui.vehicleGarageHiderPrefab = hiderPrefab;
        // These three roots outlive a level load, and since they stay in roots they are still
        // activated at the end.
        foreach (GameObject root in new[] { system, languages, guiObject }) Object.DontDestroyOnLoad(root);

        // The menu
        GameObject menu = gui.MenuGUI = Node("Menu", guiObject.transform);
        FarmSelectionMenuUI menuUI = Add<FarmSelectionMenuUI>(menu);
        menuUI.languageSystem = languages;
        menuUI.background = Node("Background", menu.transform);
        // Set writes a field by name through Engine.SetField, so each string must match the
        // field's name exactly.
        Set(menuUI, "farmNameText", Label(menu.transform, "FarmName"));
        NewButton(menu.transform, "Previous", menuUI, "PreviousFarm");
        NewButton(menu.transform, "Next", menuUI, "NextFarm");
        menuUI.klawiszPlayFarm = NewButton(menu.transform, "Play", menuUI, "Play").gameObject;
        menuUI.klawiszNiedostepne = Label(menu.transform, "NotAvailable", "Not available").gameObject;
        GameObject farmWindow = Node("FarmWindow", menu.transform);
        Set(menuUI, "farmWindow", Add<FarmWindow>(farmWindow));
        Set(menuUI, "farmAnimators", new[] { Add<Animator>(Node("Farm1Image", farmWindow.transform)), Add<Animator>(Node("Farm2Image", farmWindow.transform)) });
        Set(menuUI, "OnPlay", Event(new UnityEvent(), loader, "LoadLevel"));
        // The slot button's listeners are added in this order: first UstawCurrentSlot with
        // argument 1, then LoadStats, then LoadMissionsStatus on each farm.
        Button slot = NewButton(menu.transform, "Slot", stats, "UstawCurrentSlot", "1");
        foreach (Object target in new Object[] { stats, farm1, farm2 })
            slot.onClick.AddPersistentListener(target, target == stats ? "LoadStats" : "LoadMissionsStatus");

        // The loading screen starts hidden, and its slider and text share its object.
        GameObject loading = Node("Loading", guiObject.transform, active: false);
        gui.loadingScreen = Add<LoadingScreen>(loading);
        gui.loadingScreen.progressSlider = Add<Slider>(loading);
        gui.loadingScreen.progressText = Add<Text>(loading);

        // The HUD that the level start shows
        GameObject hud = Node("HUD", guiObject.transform, active: false);
        Transform h = hud.transform;
        // Event returns the event it was given, so the nested calls at OnLevelEnd add three
        // listeners to one event: hide the HUD, show the menu, and save stats.
        loader.OnLevelStart = Event(new UnityEvent(), hud, "SetActive", true);
        loader.OnLevelEnd = Event(Event(Event(new UnityEvent(), hud, "SetActive", false), menu, "SetActive", true), stats, "SaveStats");

        // rect: true gives Cash a RectTransform. The ads tweaker's target is a cast to
        // RectTransform, which would throw on a plain Transform.
        GameObject cash = Node("Cash", h, rect: true);
        Add<SimpleCashTextUpdater>(cash).cashText = Add<Text>(cash);
        AdsPositionTweaker ads = Add<AdsPositionTweaker>(Node("Ads", h));
        ads.targetRectTransform = (RectTransform)cash.transform;
        // Both layouts share a 120 by 40 size; the ads layout moves the box 90 units down.
        Set(ads, "normalTransformData", new RectTransformData { anchoredPosition = new Vector2(0, 0), sizeDelta = new Vector2(120, 40) });
        Set(ads, "adsTransformData", new RectTransformData { anchoredPosition = new Vector2(0, -90), sizeDelta = new Vector2(120, 40) });

        GameObject vehicle = Node("VehiclePanel", h);
        gui.vehiclePanel = Add<VehiclePanel>(vehicle);
        gui.vehiclePanel.fuelText = Label(vehicle.transform, "Fuel");
        // The attachment panel starts hidden, like the field and cattle panels below it.
        GameObject attach = Node("AttachmentPanel", vehicle.transform, active: false);
        gui.vehiclePanel.attachmentPanel = Add<AttachmentPanel>(attach);
        NewButton(attach.transform, "Attach", gui.vehiclePanel.attachmentPanel, "Attach");
        NewButton(attach.transform, "Detach", gui.vehiclePanel.attachmentPanel, "Detach");

        GameObject fieldStatus = Node("FarmFieldStatus", h);
        FarmFieldStatus status = Add<FarmFieldStatus>(fieldStatus);
        GameObject fieldPanel = Node("FieldPanel", fieldStatus.transform, active: false);
        Set(status, "FarmFieldAreaUI", fieldPanel);
        Set(status, "updateTimer", 0.5f);
        status.plowQualityInfo = Info(fieldPanel.transform, "Plow");
        status.waterInfo = Info(fieldPanel.transform, "Water");
        status.fertilizationInfo = Info(fieldPanel.transform, "Fertilization");
        status.cropsInfo = Info(fieldPanel.transform, "Crops");
        status.bugInfo = Info(fieldPanel.transform, "Bugs");

        GameObject cattleGui = Node("CattleAreaGUI", h);
        CattleAreaGUI cattleAreaGui = Add<CattleAreaGUI>(cattleGui);
        GameObject cattlePanel = Node("CattlePanel", cattleGui.transform, active: false);
        Set(cattleAreaGui, "CattleAreaPanelUI", cattlePanel);
        Set(cattleAreaGui, "updateTimer", 0.5f);
        cattleAreaGui.amountText = Label(cattlePanel.transform, "Amount");
        cattleAreaGui.waterInfo = Info(cattlePanel.transform, "Water");
        cattleAreaGui.foodInfo = Info(cattlePanel.transform, "Food");
        cattleAreaGui.milkInfo = Info(cattlePanel.transform, "Milk");

        GameObject quest = Node("QuestPanel", h);
        missions.questPanel = Add<QuestPanel>(quest);
        missions.questPanel.content = quest.transform;
        missions.questPanel.objectiveUIPrefab = rowPrefab;

        // The minimap and its map both need RectTransforms for the casts below. The map is 400 by
        // 400, while mapXSize and mapYSize are 200.
        GameObject minimap = Node("Minimap", h, active: false, rect: true);
        gui.minimap = Add<MinimapPanel>(minimap);
        gui.minimap.minimapScrollRect = Add<ScrollRect>(minimap);
        GameObject map = Node("Map", minimap.transform, rect: true);
        ((RectTransform)map.transform).sizeDelta = new Vector2(400, 400);
        gui.minimap.minimapPanel = (RectTransform)map.transform;
        gui.minimap.minimapImage = Add<Image>(map);
        gui.minimap.mapXSize = gui.minimap.mapYSize = 200;
        // MapButton on the HUD opens the minimap and Close hides it again; the zoom buttons pass
        // 0.5 or 1 to the panel's scale methods.
        NewButton(h, "MapButton", minimap, "SetActive", true);
        NewButton(minimap.transform, "ZoomIn", gui.minimap, "ScaleDelta", 0.5f);
        NewButton(minimap.transform, "ZoomOut", gui.minimap, "ScaleMultiplier", 0.5f);
        NewButton(minimap.transform, "ZoomReset", gui.minimap, "ScaleSet", 1f);
        NewButton(minimap.transform, "Close", minimap, "SetActive", false);

        GameObject abandon = Node("Abandon", h);
        // The button and its AbandonPanel target share one object.
        Add<Button>(abandon).onClick.AddPersistentListener(Add<AbandonPanel>(abandon), "AbandonMission");

        // The shop
        GameObject shop = Window(h, "ShopPanel");
        gui.ShopButton = NewButton(h, "ShopButton", shop, "SetActive", true).gameObject;
        ShopPanel shopPanel = Add<ShopPanel>(shop);
        shopPanel.languageSystem = languages;
        Text cargo = Label(shop.transform, "Cargo");
        Set(shopPanel, "trailerText", cargo);
        List<ShopItemPanel> shopItems = new List<ShopItemPanel>();
        // Each offer reads item index, buy price, sell price per unit. For example, {2, 30, 20}
        // makes a Flour row of type (ItemType)2 with prefab items[2], buying at 30 and selling at
        // 20.
        foreach (int[] offer in new[] { new[] { 0, 10, 5 }, new[] { 2, 30, 20 }, new[] { 5, 200, 100 }, new[] { 6, 500, 400 } })
        {
            int i = offer[0];
            GameObject row = Node(itemNames[i], shop.transform);
            ShopItemPanel item = Add<ShopItemPanel>(row);
            item.objectType = (ItemType)i;
            item.objectPrefab = items[i];
            item.purchaseCostPerUnit = offer[1];
            item.sellCostPerUnit = offer[2];
            // Every row shares the panel's Cargo label.
            item.trailerText = cargo;
            item.purchaseButton = NewButton(row.transform, "Buy", item, "Purchase");
            item.sellButton = NewButton(row.transform, "Sell", item, "Sell");
            item.purchaseCostText = Label(row.transform, "BuyCost");
            item.sellCostText = Label(row.transform, "SellCost");
            shopItems.Add(item);
        }
        Set(shopPanel, "shopItems", shopItems.ToArray());

        // The shed
        GameObject shed = Window(h, "ShedPanel");
        gui.ShedButton = NewButton(h, "ShedButton", shed, "SetActive", true).gameObject;
        ShedPanel shedPanel = Add<ShedPanel>(shed);
        shedPanel.languageSystem = languages;
        shedPanel.storeButton = NewButton(shed.transform, "Store", shedPanel, "StoreAll");
        shedPanel.vehicleContentsText = Label(shed.transform, "Cargo");
        // A null target makes NewButton add no listener, so Swap, like Mill and Refuel below, gets
        // no listener from this wiring.
        shedPanel.vehicleSwapButton = NewButton(shed.transform, "Swap", null, null);
        shedPanel.swapText = Label(shed.transform, "SwapText");
        // Adds one shed row for each of the seven item names, typed by its index.
        for (int i = 0; i < itemNames.Length; i++)
        {
            GameObject row = Node(itemNames[i], shed.transform);
            ShedSlotUI slotUI = Add<ShedSlotUI>(row);
            slotUI.type = (ItemType)i;
            slotUI.nameText = Label(row.transform, "Name");
            slotUI.amountText = Label(row.transform, "Amount");
            slotUI.icon = Add<Image>(Node("Icon", row.transform));
            NewButton(row.transform, "Take", slotUI, "Take");
        }

        // The mill and the petrol station
        GameObject mill = Window(h, "MillPanel");
        gui.MillButton = NewButton(h, "MillButton", mill, "SetActive", true).gameObject;
        MillPanel millPanel = Add<MillPanel>(mill);
        millPanel.languageSystem = languages;
        millPanel.millButton = NewButton(mill.transform, "Mill", null, null);
        millPanel.costText = Label(mill.transform, "Cost");

        GameObject petrol = Window(h, "PetrolPanel");
        gui.PetrolButton = NewButton(h, "PetrolButton", petrol, "SetActive", true).gameObject;
        PetrolStationPanel petrolPanel = Add<PetrolStationPanel>(petrol);
        petrolPanel.languageSystem = languages;
        petrolPanel.refuelButton = NewButton(petrol.transform, "Refuel", null, null);
        petrolPanel.costText = Label(petrol.transform, "Cost");
        // The four place buttons start hidden once they are created.
        foreach (GameObject button in new[] { gui.ShopButton, gui.ShedButton, gui.MillButton, gui.PetrolButton }) button.SetActive(false);

        // The debug panel
        GameObject debug = Node("Debug", guiObject.transform);
        PlayerDebugerBrother brother = Add<PlayerDebugerBrother>(debug);
        // The listener's method is named by a string built from the place, such as
        // TeleportPlayerToShed.
        foreach (string place in new[] { "Shed", "Shop", "TreeArea", "CattleArea", "Windmill", "PetrolStation", "FarmField" })
            NewButton(debug.transform, place, brother, "TeleportPlayerTo" + place);
        NewButton(debug.transform, "TimeNormal", brother, "SetTimescale", 1f);
        NewButton(debug.transform, "TimeFast", brother, "SetTimescale", 4f);
        NewButton(debug.transform, "AddEveryItem", brother, "AddEveryItemToShed");
        NewButton(debug.transform, "PlantTree", brother, "ForcePlantTree");
        NewButton(debug.transform, "RenderMap", mapRenderer, "StartRendering");

        // Activation comes last, after every reference and listener is set, so components that
        // wake as their root turns on find their wiring complete. Prefabs stays inactive.
        foreach (GameObject root in roots) if (root != prefabs) root.SetActive(true);
    }

    static void BuildPrefabs(Transform prefabs)
    {
        // The item templates come first because the cattle prefab takes three of them.
        items = new DynamicObject[itemNames.Length];
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = Node(itemNames[i], prefabs);
            Add<BoxCollider>(item);
            items[i] = Add<DynamicObject>(item);
            items[i].type = (ItemType)i;
            // Each sprite is a new Sprite named after its item, and ObjectForPickup points back at
            // its DynamicObject through owner.
            items[i].itemSprite = new Sprite { name = itemNames[i] };
            items[i].ofp = Add<ObjectForPickup>(item);
            items[i].ofp.owner = items[i];
        }

        GameObject statusObject = Node("CattleStatusUI", prefabs);
        GameCattleStatusUI status = Add<GameCattleStatusUI>(statusObject);
        status.cameraFacer = Add<CanvasCameraFacer>(statusObject);
        // The field names are built by concatenation: foodSlider, waterSlider and ageSlider, then
        // milkText, fertilizerText and cattleText.
        foreach (string slider in new[] { "food", "water", "age" })
            Set(status, slider + "Slider", Add<Slider>(Node(slider, statusObject.transform)));
        foreach (string text in new[] { "milk", "fertilizer", "cattle" })
            Set(status, text + "Text", Label(statusObject.transform, text));
        // Each collect field holds its button's GameObject, and each button calls back into this
        // same status UI.
        Set(status, "collectMilkButton", NewButton(statusObject.transform, "CollectMilk", status, "CollectMilk").gameObject);
        Set(status, "collectFerilizerButton", NewButton(statusObject.transform, "CollectFertilizer", status, "CollectFertilizer").gameObject);
        Set(status, "collectCattleButton", NewButton(statusObject.transform, "CollectCattle", status, "CollectCattle").gameObject);

        GameObject cattle = Node("Cattle", prefabs);
        Add<BoxCollider>(cattle);
        cattlePrefab = Add<GameCattle>(cattle);
        // By itemNames order, these are the Milk, Fertilizer and AdultCow templates.
        cattlePrefab.milkPrefab = items[3];
        cattlePrefab.fertilizerPrefab = items[4];
        cattlePrefab.adultCattlePrefab = items[6];
        cattlePrefab.statusUIPrefab = status;

        GameObject row = Node("ObjectiveRow", prefabs, rect: true);
        // rect: true supplies the RectTransform assigned to rowUI.rectTransform.
        MissionObjectiveUI rowUI = rowPrefab = Add<MissionObjectiveUI>(row);
        rowUI.rectTransform = (RectTransform)row.transform;
        rowUI.objectiveImage = Add<Image>(row);
        rowUI.objectiveDescription = Label(row.transform, "Description");
        rowUI.typeText = Label(row.transform, "Type");
        rowUI.zaliczony = Label(row.transform, "Done", "done").gameObject;
        rowUI.niezaliczony = Label(row.transform, "Failed", "failed").gameObject;
        // Both result labels start hidden.
        rowUI.zaliczony.SetActive(false);
        rowUI.niezaliczony.SetActive(false);

        // The icon template needs a RectTransform, because Place and the player icon cast its
        // transform to one.
        iconPrefab = Node("Icon", prefabs, rect: true);
        Add<Image>(iconPrefab);

        GameObject hider = Node("GarageHiderUI", prefabs);
        VehicleGarageHiderUI hiderUI = hiderPrefab = Add<VehicleGarageHiderUI>(hider);
        Set(hiderUI, "cameraFacer", Add<CanvasCameraFacer>(hider));
        NewButton(hider.transform, "Hide", hiderUI, "HideVehicleToGarage");

        treePrefab = Node("Tree", prefabs);
        hookJointPrefab = Add<ConfigurableJoint>(Node("HookJoint", prefabs));
    }

    static MissionFarm Farm(Transform parent, string name, bool available)
    {
        // Each farm hangs under the GameSystem root, so it survives level loads with that root.
        MissionFarm farm = Add<MissionFarm>(Node(name, parent));
        farm.available = available;
        farm.sceneName = "Farm";
        return farm;
    }

    /// <summary>A mission of a primary and a secondary objective, each with its proxy at its place.</summary>
    static Mission NewMission(MissionFarm farm, int number, float x1, float z1, float x2, float z2)
    {
        // Each mission sits under its farm. Its objectives are plain MissionObjective instances:
        // the second is switched to OT_SECONDARY and the first keeps its default type.
        Mission mission = Add<Mission>(Node("Mission" + number, farm.transform));
        mission.missionTitle = "Mission" + number;
        mission.numerMisji = number;
        mission.objectives = new[] { Objective(number, 1, x1, z1), Objective(number, 2, x2, z2) };
        mission.objectives[1].type = MissionObjective.ObjectiveType.OT_SECONDARY;
        return mission;
    }

    static MissionObjective Objective(int mission, int number, float x, float z)
    {
        // The proxy template sits under Prefabs at the given X,Z and is named like
        // Mission1Objective2, a name the MissionObjective copies.
        GameObject proxyObject = Node("Mission" + mission + "Objective" + number, prefabs.transform, x, z);
        Add<BoxCollider>(proxyObject).isTrigger = true;
        MissionObjectiveProxy proxy = Add<MissionObjectiveProxy>(proxyObject);
        proxy.content = Node("Marker", proxyObject.transform);
        MissionObjective objective = new MissionObjective { name = proxyObject.name };
        // The proxy reaches the objective only through this field, which is set by name.
        Engine.SetField(objective, "objectiveProxyPrefab", proxy);
        return objective;
    }

    static void BuildFarm()
    {
        // This fresh list holds only the level root, and the startup roots drop out of roots here.
        roots = new List<GameObject>();
        // BuildFarm needs Build to have run first, because gs.Gui, languages, items and the
        // templates all come from it.
        VR_GameSystem gs = VR_GameSystem.Inst;
        GameObject levelObject = Root("Level");
        Level level = Add<Level>(levelObject);
        VR_GameContents contents = Add<VR_GameContents>(levelObject);
        // World starts inactive and is handed to Level as levelGameObject, so everything placed in
        // it stays inactive until that object is activated.
        GameObject world = Node("World", levelObject.transform, active: false);
        Set(level, "levelGameObject", world);

        GameObject terrainObject = Node("Terrain", world.transform);
        Terrain terrain = Add<Terrain>(terrainObject);
        terrain.terrainData = new TerrainData { size = new Vector3(200, 10, 200) };
        // Unity's SetDetailResolution takes the detail resolution and the resolution per patch,
        // here 200 and 8.
        terrain.terrainData.SetDetailResolution(200, 8);
        contents.terrain = Add<TerrainContents>(levelObject);
        contents.terrain.terrain = Add<GameTerrain>(terrainObject);
        contents.terrain.terrain.terrain = terrain;

        GameObject fieldObject = Place(world, "Field", 20, 20, true);
        BoxCollider fieldCollider = fieldObject.GetComponent<BoxCollider>();
        // With Field at (20, 20), the 40 by 40 box centered at local 20 spans local 0 to 40. The
        // trigger therefore covers world X and Z from 20 to 60, matching the 40 by 40 splatmap.
        fieldCollider.center = new Vector3(20, 0, 20);
        fieldCollider.size = new Vector3(40, 4, 40);
        FarmField field = Add<FarmField>(fieldObject);
        field.farmFieldTerrain = Add<FarmFieldTerrain>(fieldObject);
        field.farmFieldTerrain.splatmap = new Texture2D(40, 40);
        // Every maximum is 100, and every use or growth ratio is 1.
        Set(field, "farmSettings", new FarmField.FarmFieldSettings { maxWater = 100, maxBugs = 100, maxFertilization = 100, maxCrops = 100,
            waterUseRatio = 1, fertilizerUseRatio = 1, bugsUseRatio = 1, grainGrowRatio = 1 });

        // The shop, shed, mill and petrol triggers line up at Z -20, ten apart from X 10 to 40,
        // each with a minimap icon.
        Add<ShopCenterTrigger>(Place(world, "Shop", 10, -20, true));
        GameObject shedObject = Place(world, "Shed", 20, -20, true);
        Add<ShedStorageTrigger>(shedObject);
        ShedStorage shed = contents.shed = Add<ShedStorage>(shedObject);
        shed.languageSystem = languages;
        // There is one slot per item template, with index i as indexPrzedmiotu, each holding at
        // most 10 in unit pcs.
        shed.slots = new ShedSlot[items.Length];
        for (int i = 0; i < items.Length; i++)
            shed.slots[i] = new ShedSlot { objectPrefab = items[i], max = 10, unit = "pcs", languageSystem = languages, indexPrzedmiotu = i };
        Add<MillTrigger>(Place(world, "Mill", 30, -20, true));
        Add<PetrolStationTrigger>(Place(world, "Petrol", 40, -20, true));

        GameObject areaObject = Place(world, "CattleArea", -30, 30, true);
        // The cattle trigger is 20 by 20, and i * 8 - 4 puts its two spots at local X -4 and 4.
        areaObject.GetComponent<BoxCollider>().size = new Vector3(20, 4, 20);
        CattleArea area = Add<CattleArea>(areaObject);
        area.cattlePrefab = cattlePrefab;
        area.spots = new CattleSpot[2];
        for (int i = 0; i < 2; i++)
        {
            CattleSpot spot = area.spots[i] = Add<CattleSpot>(Node("Spot" + (i + 1), areaObject.transform, i * 8 - 4, 0));
            GameObject plant = Node("PlantUI", spot.transform);
            Add<AudioSource>(plant);
            spot.plantUI = Add<CattleSpotPlantUI>(plant);
            // Each spot's button calls PlantCattle on that spot's own plant UI.
            Set(spot.plantUI, "button", NewButton(plant.transform, "Button", spot.plantUI, "PlantCattle"));
        }
        contents.cattleContents = Add<CattleContents>(levelObject);
        contents.cattleContents.cattleAreas = new[] { area };

        // The tree area and the garage get no minimap icon; the tree spots sit at local X -3 and
        // 3.
        GameObject treeObject = Place(world, "TreeArea", -30, -30, false);
        TreeArea trees = Add<TreeArea>(treeObject);
        trees.treePrefab = treePrefab;
        trees.spots = new[] { Node("TreeSpot1", treeObject.transform, -3, 0).transform, Node("TreeSpot2", treeObject.transform, 3, 0).transform };
        contents.treeContents = Add<TreeContents>(levelObject);
        contents.treeContents.treeAreas = new[] { trees };

        GameObject garage = Place(world, "Garage", -30, 0, false);
        // The garage event targets the GUI that Build stored on gs.
        Add<VehicleGarageSpawnArea>(garage).OnVehicleEnterGarageArea = Event(new VR.Events.GarageSpawnAreaEvent(), gs.Gui, "OnVehicleEnterGarageArea");

        // The vehicles
        Vehicle tractor = NewVehicle(world, "Tractor", 0, Vehicle.VehicleType.VT_TRACTOR, GameObjectTags.Player);
        tractor.vehicleMovement = Add<VehicleMovement>(tractor.gameObject);
        tractor.farmFieldWorker = Add<FarmFieldWorker>(tractor.gameObject);
        MinimapDynamicIcon playerIcon = Add<MinimapDynamicIcon>(tractor.gameObject);
        playerIcon.iconPrefab = (RectTransform)iconPrefab.transform;
        playerIcon.setAsMainIcon = true;
        GameObject hook = Node("Hook", tractor.transform, 0, -2);
        Add<BoxCollider>(hook).isTrigger = true;
        tractor.attachmentSlot = Add<AttachmentSlot>(hook);
        tractor.attachmentSlot.hookOwnerRigidbody = tractor.GetComponent<Rigidbody>();
        tractor.attachmentSlot.hookJointPrefab = hookJointPrefab;
        tractor.attachmentSlot.vehicle = tractor;

        // Two trailers and five tools follow, all made by Towed, so each stands at the same spot,
        // Z -6 behind the tractor.
        Trailer(world, "BoxTrailer", Vehicle.VehicleType.VT_BOX_TRAILER, ItemType.DOT_WHEAT_SEEDS, ItemType.DOT_WHEAT_HAY, ItemType.DOT_FLOUR, ItemType.DOT_MILK, ItemType.DOT_FERTILIZER);
        Trailer(world, "AnimalTrailer", Vehicle.VehicleType.VT_ANIMAL_TRAILER, ItemType.DOT_COW, ItemType.DOT_ADULT_COW);
        FarmFieldWorker plow = Tool(world, "Plow", Vehicle.VehicleType.VT_NONE);
        plow.plow = plow.trim = true;
        Tool(world, "Seeder", Vehicle.VehicleType.VT_NONE).seed = true;
        FarmFieldWorker harvester = Tool(world, "Harvester", Vehicle.VehicleType.VT_COMBINE_HAVERSTER);
        harvester.haverst = true;
        // The harvester's crops appear at a Drop point at local X 3, with appear values of 1 for
        // crops and 2 for hay.
        FarmFieldHaverster haverster = Add<FarmFieldHaverster>(harvester.gameObject);
        haverster.worker = harvester;
        haverster.cropsAppearTarget = Node("Drop", harvester.transform, 3, 0).transform;
        haverster.cropsParticles = Add<ParticleSystem>(Node("Particles", harvester.transform));
        haverster.cropsAppearValue = 1;
        haverster.hayAppearValue = 2;
        FarmFieldWorker sprayer = Tool(world, "Sprayer", Vehicle.VehicleType.VT_NONE);
        sprayer.water = sprayer.spray = true;
        FarmFieldWorker spreader = Tool(world, "Spreader", Vehicle.VehicleType.VT_NONE);
        spreader.fertilize = true;
        // The spreader also uses goods, and takes fertilizer only.
        VehicleGoodsUser goodsUser = spreader.GetComponent<Vehicle>().goodsUser = Add<VehicleGoodsUser>(spreader.gameObject);
        goodsUser.supportedTypes = new[] { ItemType.DOT_FERTILIZER };

        // The level root is activated last, once it is fully wired; World under it stays inactive.
        levelObject.SetActive(true);
    }

    // ---- helpers ----

    static GameObject Root(string name)
    {
        // Roots start inactive so nothing under them wakes before its wiring is done.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static GameObject Node(string name, Transform parent, float x = 0, float z = 0, bool active = true, bool rect = false)
    {
        // A RectTransform must be requested at creation for the later casts to RectTransform to
        // succeed.
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // A node without a parent becomes an inactive root, as Root makes. With a parent,
        // SetParent with false keeps local values, so the position set next is relative to that
        // parent.
        if (parent == null) { go.SetActive(false); roots.Add(go); }
        else go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, 0, z);
        // active can only switch a node off; an active node under an inactive parent is still
        // inactive in the hierarchy.
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static void Set(object target, string field, object value) { Engine.SetField(target, field, value); }

    /// <summary>
    /// Adds a persistent listener and returns the same event, typed as given. This lets calls nest
    /// to chain listeners, or assign to a field of a specific event type such as
    /// GarageSpawnAreaEvent.
    /// </summary>
    static T Event<T>(T e, Object target, string method, object argument = null) where T : UnityEventBase
    {
        e.AddPersistentListener(target, method, argument);
        return e;
    }

    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Add<Text>(Node(name, parent));
        label.text = text;
        return label;
    }

    static Button NewButton(Transform parent, string name, Object target, string method, object argument = null)
    {
        Button button = Add<Button>(Node(name, parent));
        // With a null target, no listener is added.
        if (target != null) button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    static PanelItemInfo Info(Transform parent, string name)
    {
        GameObject go = Node(name, parent);
        PanelItemInfo info = Add<PanelItemInfo>(go);
        // The slider and the value text share the info's object.
        info.slider = Add<Slider>(go);
        info.valueText = Add<Text>(go);
        return info;
    }

    /// <summary>A closed window of the HUD that fades in when it opens, with its close button.</summary>
    static GameObject Window(Transform parent, string name)
    {
        GameObject window = Node(name, parent, active: false);
        Add<CanvasGroup>(window);
        Add<WindowAnimator>(window);
        // The Close button deactivates the window itself.
        NewButton(window.transform, "Close", window, "SetActive", false);
        return window;
    }

    /// <summary>A place of the level: its trigger and its minimap icon.</summary>
    static GameObject Place(GameObject world, string name, float x, float z, bool icon)
    {
        GameObject place = Node(name, world.transform, x, z);
        Add<BoxCollider>(place).isTrigger = true;
        // Only places with icon set to true get a MinimapStaticIcon, which shares the icon
        // template's RectTransform.
        if (icon) Add<MinimapStaticIcon>(place).iconPrefab = (RectTransform)iconPrefab.transform;
        return place;
    }

    static Vehicle NewVehicle(GameObject world, string name, float z, Vehicle.VehicleType type, string tag)
    {
        GameObject go = Node(name, world.transform, 0, z);
        // Every vehicle gets a Rigidbody and a BoxCollider; the tag tells the player apart from
        // towed vehicles.
        go.tag = tag;
        Add<Rigidbody>(go);
        Add<BoxCollider>(go);
        Vehicle vehicle = Add<Vehicle>(go);
        vehicle.type = type;
        return vehicle;
    }

    static Vehicle Trailer(GameObject world, string name, Vehicle.VehicleType type, params ItemType[] accepted)
    {
        Vehicle trailer = Towed(world, name, type);
        ObjectCarrier carrier = trailer.objectCarrier = Add<ObjectCarrier>(trailer.gameObject);
        carrier.acceptedTypes = accepted;
        carrier.slots = new ObjectSlot[8];
        // Integer division lays out the eight slots in two columns and four rows, one unit up: for
        // example, i = 5 gives (1, 1, 2).
        for (int i = 0; i < 8; i++) carrier.slots[i] = new ObjectSlot { positionOffset = new Vector3(i % 2, 1, i / 2) };
        return trailer;
    }

    static FarmFieldWorker Tool(GameObject world, string name, Vehicle.VehicleType type)
    {
        Vehicle tool = Towed(world, name, type);
        // The worker is set on the vehicle and returned, so the caller can choose which jobs it
        // does.
        return tool.farmFieldWorker = Add<FarmFieldWorker>(tool.gameObject);
    }

    /// <summary>A vehicle that the tractor can tow, standing behind it.</summary>
    static Vehicle Towed(GameObject world, string name, Vehicle.VehicleType type)
    {
        // Every towed vehicle stands at Z -6 with tag VehicleTrailer, and its Attachment takes the
        // Rigidbody that NewVehicle added.
        Vehicle vehicle = NewVehicle(world, name, -6, type, GameObjectTags.VehicleTrailer);
        Attachment attachment = Add<Attachment>(vehicle.gameObject);
        attachment.body = vehicle.GetComponent<Rigidbody>();
        attachment.vehicle = vehicle;
        return vehicle;
    }
}
