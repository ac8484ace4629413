/*
 * Plays the cattle area through Play's typed commands and also calls CattleArea and GameCattle
 * directly. Most tests start from CowAtTheArea: a fresh level and save, a cow bought into the
 * hitched animal trailer, and the tractor parked at the first spot. A cow is planted by clicking a
 * spot's PlantUI button or by calling PlantCattle. Time then passes through wait commands, and the
 * animal's values are compared with the HUD panel and with the status UI that tapping the animal
 * opens.
 */
using UnityEngine;
using Xunit;

public class CattleTests
{
    /// <summary>
    /// Spot1 is the PlantUI of the spot the tractor stops at; Status prefixes paths inside the
    /// status UI clone that a tap on the animal creates.
    /// </summary>
    const string Spot1 = "Level/World/CattleArea/Spot1/PlantUI";
    const string Status = "CattleStatusUI(Clone)/";

    /// <summary>The level with a cow bought into the animal trailer and the tractor at the first spot.</summary>
    static CattleArea CowAtTheArea()
    {
        Play.Level();
        Play.Hitch("AnimalTrailer");
        // Mission1Objective1 pays the 1000 the cow is bought with (800 is left after buying), and
        // driving to -34, 30 parks the tractor next to Spot1.
        Play.Do("enter Mission1Objective1(Clone)", "enter Level/World/Shop", "click GUI/HUD/ShopButton", "click GUI/HUD/ShopPanel/Cow/Buy",
            "click GUI/HUD/ShopPanel/Close", "drive -34 30", "enter Level/World/CattleArea", "wait 0.5");
        return Play.Get<CattleArea>("Level/World/CattleArea");
    }

    [Fact]
    public void PlantingStandsTheCowOnTheSpotNearThePlayer()
    {
        CattleArea area = CowAtTheArea();
        Assert.Equal("0/2", Play.Text("GUI/HUD/CattleAreaGUI/CattlePanel/Amount"));
        // Play.Do returns the host's reply to its last command, so a click on the far spot's
        // disabled button comes back as this message and plants nothing.
        Assert.Equal("Level/World/CattleArea/Spot2/PlantUI/Button is not interactable", Play.Do("click Level/World/CattleArea/Spot2/PlantUI/Button"));
        Play.Do("click " + Spot1 + "/Button");
        Assert.Equal("1/2", Play.Text("GUI/HUD/CattleAreaGUI/CattlePanel/Amount"));
        // Planting takes the cow out of the hitched trailer and hides Spot1's PlantUI.
        Assert.NotNull(area.spots[0].cattle);
        Assert.False(Play.Shown(Spot1));
        Assert.False(VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle.objectCarrier.Contains(DynamicObject.DynamicObjectType.DOT_COW));
    }

    [Fact]
    public void NothingIsPlantedWithoutACowOrOnATakenSpot()
    {
        CattleArea area = CowAtTheArea();
        ObjectCarrier trailer = VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle.objectCarrier;
        // Called directly, without the button, the trailer's cow goes onto spot 0.
        area.PlantCattle(area.spots[0]);
        trailer.QuickLoad(GameOperator.SpawnItemOnWorld(area.cattlePrefab.adultCattlePrefab).ofp);
        // With only the adult animal spawned from adultCattlePrefab in the trailer, spot 1 is left
        // empty.
        area.PlantCattle(area.spots[1]);
        Assert.Null(area.spots[1].cattle);
        GameOperator.SafePlayerLoadItem(VR_GameSystem.Inst.GC.shed.GetItemPrefab(DynamicObject.DynamicObjectType.DOT_COW));
        GameCattle first = area.spots[0].cattle;
        // A taken spot keeps its animal, and the newly loaded cow stays in the trailer, so one
        // DOT_COW is counted.
        area.PlantCattle(area.spots[0]);
        Assert.Same(first, area.spots[0].cattle);
        Assert.Equal(1, trailer.ItemAmount(DynamicObject.DynamicObjectType.DOT_COW));
    }

    [Fact]
    public void TheAnimalGrowsAndTheStatusShowsWhatToCollect()
    {
        CattleArea area = CowAtTheArea();
        Play.Do("click " + Spot1 + "/Button", "wait 12");
        GameCattle cattle = area.spots[0].cattle;
        // Over 12 s food falls by 0.12, to 0.88, while milk rises to 1.2; the panel shows both as
        // percentages, and 1.2 milk reads 24%, so milk is shown as a share rather than the raw
        // amount.
        Assert.Equal(12f, cattle.Age, 1);
        Assert.Equal(1.2f, cattle.MilkAmount, 1);
        Assert.Equal(0.88f, cattle.FoodAmount, 2);
        Assert.Equal("88%", Play.Text("GUI/HUD/CattleAreaGUI/CattlePanel/Food"));
        Assert.Equal("24%", Play.Text("GUI/HUD/CattleAreaGUI/CattlePanel/Milk"));
        // The status UI's water slider follows food at 0.88; milk can already be collected, but
        // the animal cannot yet, shown as 0/1.
        Play.Do("tap Cattle(Clone)", "wait 0.1");
        Assert.Equal(0.88f, Play.Get<UnityEngine.UI.Slider>(Status + "water").value, 2);
        Assert.True(Play.Shown(Status + "CollectMilk"));
        Assert.False(Play.Shown(Status + "CollectCattle"));
        Assert.Equal("0/1", Play.Text(Status + "cattle"));
    }

    [Fact]
    public void GrowthStopsWithoutFoodOrWaterAndKeepsToItsMaxima()
    {
        CattleArea area = CowAtTheArea();
        Play.Do("click " + Spot1 + "/Button");
        GameCattle cattle = area.spots[0].cattle;
        // With foodUseRatio at 0.5, food is empty before the 4 s wait ends, and age stops at about
        // 2 instead of 4.
        cattle.foodUseRatio = 0.5f;
        Play.Do("wait 4");
        Assert.Equal(0f, cattle.FoodAmount);
        Assert.Equal(2f, cattle.Age, 1);
        // CowAtTheArea restarts the level, so this is a new area and a new animal; 60 s drives
        // every value into its maximum, and the asserts check that none goes past it.
        CattleArea again = CowAtTheArea();
        Play.Do("click " + Spot1 + "/Button", "wait 60");
        cattle = again.spots[0].cattle;
        Assert.Equal(cattle.MaxAge, cattle.Age);
        Assert.Equal(cattle.MaxMilkAmount, cattle.MilkAmount);
        Assert.Equal(cattle.MaxFertilizerAmount, cattle.FertilizerAmount);
    }

    [Fact]
    public void CollectingLoadsMilkFertilizerAndTheGrownCow()
    {
        CattleArea area = CowAtTheArea();
        // After 31 s the cow can be collected; the tap opens its status UI.
        Play.Do("click " + Spot1 + "/Button", "wait 31", "tap Cattle(Clone)");
        GameCattle cattle = area.spots[0].cattle;
        // Milk and fertilizer load into a box trailer, so the animal trailer is detached first.
        Play.Do("click GUI/HUD/VehiclePanel/AttachmentPanel/Detach");
        Vehicle box = Play.Hitch("BoxTrailer");
        float milk = cattle.MilkAmount;
        Play.Do("click " + Status + "CollectMilk", "click " + Status + "CollectFertilizer");
        Assert.Equal(1, box.objectCarrier.ItemAmount(DynamicObject.DynamicObjectType.DOT_MILK));
        Assert.Equal(1, box.objectCarrier.ItemAmount(DynamicObject.DynamicObjectType.DOT_FERTILIZER));
        // Each click loads one item, and collecting milk takes 1 from the animal's milk.
        Assert.Equal(milk - 1, cattle.MilkAmount, 2);
        // With the box trailer hitched, collecting the animal does nothing, and the animal stays.
        Play.Do("click " + Status + "CollectCattle");
        Assert.True(cattle != null);
        Play.Do("click GUI/HUD/VehiclePanel/AttachmentPanel/Detach");
        Vehicle animals = Play.Hitch("AnimalTrailer");
        Play.Do("click " + Status + "CollectCattle");
        Assert.True(animals.objectCarrier.Contains(DynamicObject.DynamicObjectType.DOT_ADULT_COW));
        // The local still holds the reference, so the test compares with == and relies on
        // UnityEngine.Object's equality reporting a destroyed object as null. The status UI then
        // closes and Spot1's button returns.
        Assert.True(cattle == null);
        Assert.False(Play.Shown("CattleStatusUI(Clone)"));
        Assert.True(Play.Shown(Spot1 + "/Button"));
    }

    [Fact]
    public void LeavingTheAreaClosesItsPanelAndTheStatus()
    {
        CowAtTheArea();
        Play.Do("click " + Spot1 + "/Button", "tap Cattle(Clone)");
        // Leaving the area closes both the area panel and a status UI that is still open.
        Assert.True(Play.Shown("CattleStatusUI(Clone)"));
        Play.Do("leave Level/World/CattleArea");
        Assert.False(Play.Shown("GUI/HUD/CattleAreaGUI/CattlePanel"));
        Assert.False(Play.Shown("CattleStatusUI(Clone)"));
    }

    [Fact]
    public void ForcePlantTreePlantsOnTheFirstFreeSpot()
    {
        Play.Level();
        // Each click takes the first free tree spot, and a taken spot is not planted again, so
        // TreeSpot2 keeps a single child.
        Play.Do("click GUI/Debug/PlantTree", "click GUI/Debug/PlantTree", "click GUI/Debug/PlantTree");
        Assert.True(Play.Shown("TreeSpot1/Tree(Clone)"));
        Assert.True(Play.Shown("TreeSpot2/Tree(Clone)"));
        Assert.Equal(1, Play.Get<Transform>("Level/World/TreeArea/TreeSpot2").childCount);
    }
}
