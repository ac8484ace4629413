/*
 * Checks buying, selling, storing and processing goods through the shop, shed, mill and petrol
 * panels. Earn restarts the level, collects the 1000 paid by Mission1Objective1 and hitches the
 * named trailer. Load spawns items from the shed's prefabs and puts them straight into that
 * trailer without any panel. Results are read from panel texts, the carrier's contents and
 * stats.Cash.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ItemType = DynamicObject.DynamicObjectType;

public class TradeTests
{
    const string Shop = "GUI/HUD/ShopPanel/";

    /// <summary>The level with the first objective's 1000 earned and the trailer hitched.</summary>
    static Vehicle Earn(string trailer)
    {
        Play.Level();
        Play.Do("enter Mission1Objective1(Clone)");
        return Play.Hitch(trailer);
    }

    static void Load(Vehicle trailer, params ItemType[] types)
    {
        foreach (ItemType type in types)
            trailer.objectCarrier.QuickLoad(GameOperator.SpawnItemOnWorld(VR_GameSystem.Inst.GC.shed.GetItemPrefab(type)).ofp);
    }

    [Fact]
    public void ShopSellsAndBuysSeedsWithTheBoxTrailerAndCowsWithTheAnimalTrailer()
    {
        Play.Level();
        Play.Do("enter Level/World/Shop", "click GUI/HUD/ShopButton");
        // With no trailer hitched the shop says so, and leaving the shop hides its button.
        Assert.Equal("No trailer attached", Play.Text(Shop + "Cargo"));
        Play.Do("click " + Shop + "Close", "leave Level/World/Shop");
        Assert.False(Play.Shown("GUI/HUD/ShopButton"));

        // Earn restarts the level. Sell stays hidden while the trailer holds no seeds. Two seeds
        // at 10 each take cash from 1000 to 980, and selling one back returns 5.
        Vehicle box = Earn("BoxTrailer");
        Play.Do("enter Level/World/Shop", "click GUI/HUD/ShopButton");
        Assert.False(Play.Shown(Shop + "Seeds/Sell"));
        Play.Do("click " + Shop + "Seeds/Buy", "click " + Shop + "Seeds/Buy");
        Assert.Equal("Cargo: 2/8", Play.Text(Shop + "Cargo"));
        Assert.Equal(2, box.objectCarrier.ItemAmount(ItemType.DOT_WHEAT_SEEDS));
        Assert.Equal(980, VR_GameSystem.Inst.stats.Cash);
        Play.Do("click " + Shop + "Seeds/Sell");
        Assert.Equal("Cargo: 1/8", Play.Text(Shop + "Cargo"));
        Assert.Equal(985, VR_GameSystem.Inst.stats.Cash);
        // The box trailer is offered no cow.
        Assert.False(Play.Shown(Shop + "Cow/Buy"));

        // With the animal trailer hitched a cow costs 200, and seeds are not offered.
        Vehicle animals = Earn("AnimalTrailer");
        Play.Do("enter Level/World/Shop", "click GUI/HUD/ShopButton", "click " + Shop + "Cow/Buy");
        Assert.True(animals.objectCarrier.Contains(ItemType.DOT_COW));
        Assert.Equal(800, VR_GameSystem.Inst.stats.Cash);
        Assert.False(Play.Shown(Shop + "Seeds/Buy"));
    }

    [Fact]
    public void ShopItemRefreshHidesBuyWhenTheTrailerIsFullOrCashIsShort()
    {
        Vehicle box = Earn("BoxTrailer");
        // Seven flour leave one of the trailer's eight slots free, so Seeds/Buy shows; buying
        // seeds fills that slot and hides every Buy.
        Load(box, ItemType.DOT_FLOUR, ItemType.DOT_FLOUR, ItemType.DOT_FLOUR, ItemType.DOT_FLOUR, ItemType.DOT_FLOUR, ItemType.DOT_FLOUR, ItemType.DOT_FLOUR);
        Play.Do("enter Level/World/Shop", "click GUI/HUD/ShopButton");
        Assert.True(Play.Shown(Shop + "Seeds/Buy"));
        Assert.True(Play.Shown(Shop + "Flour/Sell"));
        Play.Do("click " + Shop + "Seeds/Buy");
        Assert.False(Play.Shown(Shop + "Seeds/Buy"));
        Assert.False(Play.Shown(Shop + "Flour/Buy"));

        // With 5 cash, selling a flour frees a slot and brings enough for seeds but not for flour.
        VR_GameSystem.Inst.stats.Cash = 5;
        Play.Do("click " + Shop + "Flour/Sell");
        Assert.True(Play.Shown(Shop + "Seeds/Buy"));
        Assert.False(Play.Shown(Shop + "Flour/Buy"));
    }

    [Fact]
    public void UnloadByTypeRefillsItsSlotWithTheLastObject()
    {
        Vehicle box = Earn("BoxTrailer");
        ObjectCarrier carrier = box.objectCarrier;
        // Unloading flour from the middle slot moves the last object, the milk, into the freed
        // slot at that slot's positionOffset and empties the last slot, so the used slots stay
        // packed from the front.
        Load(box, ItemType.DOT_WHEAT_SEEDS, ItemType.DOT_FLOUR, ItemType.DOT_MILK);
        ObjectForPickup milk = carrier.slots[2].obj;
        Assert.Equal(ItemType.DOT_FLOUR, carrier.Unload(ItemType.DOT_FLOUR).owner.type);
        Assert.Same(milk, carrier.slots[1].obj);
        Assert.Equal(carrier.slots[1].positionOffset, milk.transform.localPosition);
        Assert.Null(carrier.slots[2].obj);
        Assert.Equal(2, carrier.UsedSlots);
        // A type no longer carried unloads as null, and Use on the now empty slot 2 returns false.
        Assert.Null(carrier.Unload(ItemType.DOT_FLOUR));
        Assert.False(carrier.Use(2));
    }

    [Fact]
    public void ShedStoresTheCargoAndTakeLoadsTheTrailerOrTheTool()
    {
        Vehicle box = Earn("BoxTrailer");
        Load(box, ItemType.DOT_WHEAT_SEEDS, ItemType.DOT_FERTILIZER, ItemType.DOT_FERTILIZER);
        // Store empties the trailer into the shed, which lists fertilizer as 2 of at most 10, with
        // its icon.
        Play.Do("wait 2", "enter Level/World/Shed", "click GUI/HUD/ShedButton");
        Assert.Equal("Cargo: 3 / 8", Play.Text("GUI/HUD/ShedPanel/Cargo"));
        Play.Do("click GUI/HUD/ShedPanel/Store");
        Assert.Equal(0, box.objectCarrier.UsedSlots);
        Assert.Equal("Fertilizer", Play.Text("GUI/HUD/ShedPanel/Fertilizer/Name"));
        Assert.Equal("2 / 10 pcs", Play.Text("GUI/HUD/ShedPanel/Fertilizer/Amount"));
        Assert.Equal("Fertilizer", Play.Get<Image>("GUI/HUD/ShedPanel/Fertilizer/Icon").sprite.name);
        // Take moves one fertilizer back into the hitched box trailer.
        Play.Do("click GUI/HUD/ShedPanel/Fertilizer/Take");
        Assert.Equal("1 / 10 pcs", Play.Text("GUI/HUD/ShedPanel/Fertilizer/Amount"));
        Assert.True(box.objectCarrier.Contains(ItemType.DOT_FERTILIZER));
        Assert.Equal("Cargo: 1 / 8", Play.Text("GUI/HUD/ShedPanel/Cargo"));

        Play.Do("click GUI/HUD/ShedPanel/Close", "click GUI/HUD/VehiclePanel/AttachmentPanel/Detach");
        Vehicle spreader = Play.Hitch("Spreader");
        // With the spreader hitched, Take fills its goodsUser with the last fertilizer; seeds are
        // not taken and stay at 1.
        Play.Do("click GUI/HUD/ShedButton", "click GUI/HUD/ShedPanel/Fertilizer/Take", "click GUI/HUD/ShedPanel/Seeds/Take");
        Assert.Equal(1, spreader.goodsUser.amount);
        Assert.Equal("0 / 10 pcs", Play.Text("GUI/HUD/ShedPanel/Fertilizer/Amount"));
        Assert.Equal("1 / 10 pcs", Play.Text("GUI/HUD/ShedPanel/Seeds/Amount"));
    }

    [Fact]
    public void ShedSlotKeepsToItsMaxAndAFullSlotLeavesTheCargo()
    {
        Vehicle box = Earn("BoxTrailer");
        ShedSlot slot = VR_GameSystem.Inst.GC.shed.GetItemSlot(ItemType.DOT_MILK);
        // Twelve adds keep the slot at 10. A stored milk that does not fit is left out, and the
        // leading slash makes GameObject.Find match it only at the scene root.
        for (int i = 0; i < 12; i++) slot.Add(slot.objectPrefab);
        Assert.Equal(10, slot.Amount);
        Load(box, ItemType.DOT_MILK);
        Play.Do("enter Level/World/Shed", "click GUI/HUD/ShedButton", "click GUI/HUD/ShedPanel/Store", "wait 0.02");
        Assert.Equal(10, slot.Amount);
        Assert.True(Play.Shown("/Milk(Clone)"));
    }

    [Fact]
    public void MillTurnsSeedsIntoFlourForCash()
    {
        Vehicle box = Earn("BoxTrailer");
        Load(box, ItemType.DOT_WHEAT_SEEDS, ItemType.DOT_WHEAT_SEEDS, ItemType.DOT_MILK);
        Play.Do("enter Level/World/Mill", "click GUI/HUD/MillButton");
        // Milling costs 10 per seed, so 20 for two, and ignores the milk; the seeds become flour,
        // and the cost drops to 0 once none are left.
        Assert.Equal("Cost: 20$", Play.Text("GUI/HUD/MillPanel/Cost"));
        Play.Do("click GUI/HUD/MillPanel/Mill");
        Assert.Equal(2, box.objectCarrier.ItemAmount(ItemType.DOT_FLOUR));
        Assert.Equal(0, box.objectCarrier.ItemAmount(ItemType.DOT_WHEAT_SEEDS));
        Assert.Equal(980, VR_GameSystem.Inst.stats.Cash);
        Assert.Equal("Cost: 0$", Play.Text("GUI/HUD/MillPanel/Cost"));
    }

    [Fact]
    public void MillAndPetrolDoNothingWithoutEnoughCashOrTrailer()
    {
        Play.Level();
        // Without a trailer, and then with seeds but 0 cash, Mill changes nothing; Refuel with 0
        // cash leaves fuel at 94, the level reached after driving to 0, 50.
        Play.Do("enter Level/World/Mill", "click GUI/HUD/MillButton", "click GUI/HUD/MillPanel/Mill");
        Vehicle box = Play.Hitch("BoxTrailer");
        Load(box, ItemType.DOT_WHEAT_SEEDS);
        Play.Do("click GUI/HUD/MillPanel/Mill");
        Assert.Equal(1, box.objectCarrier.ItemAmount(ItemType.DOT_WHEAT_SEEDS));
        Play.Do("drive 0 50", "enter Level/World/Petrol", "click GUI/HUD/PetrolButton", "click GUI/HUD/PetrolPanel/Refuel");
        Assert.Equal(94f, VR_GameSystem.Inst.stats.Fuel, 2);
        Assert.Equal(0, VR_GameSystem.Inst.stats.Cash);
    }

    [Fact]
    public void PetrolStationFillsTheTankForItsCost()
    {
        Play.Level();
        Play.Do("enter Mission1Objective1(Clone)", "drive 0 50");
        Assert.Equal("94", Play.Text("GUI/HUD/VehiclePanel/Fuel"));
        Play.Do("enter Level/World/Petrol", "click GUI/HUD/PetrolButton");
        // Refuelling from 94 to 99 costs 40, and the remaining 960 shows without a thousands dot.
        Assert.Equal("Cost: 40$", Play.Text("GUI/HUD/PetrolPanel/Cost"));
        Play.Do("click GUI/HUD/PetrolPanel/Refuel");
        Assert.Equal(99f, VR_GameSystem.Inst.stats.Fuel);
        Assert.Equal("99", Play.Text("GUI/HUD/VehiclePanel/Fuel"));
        Assert.Equal("960", Play.Text("GUI/HUD/Cash"));
    }

    [Fact]
    public void CashTextPutsADotBeforeTheThousands()
    {
        VR_GameSystem gs = Play.Level();
        // From 1000 up the cash text puts a dot before the last three digits; below that it shows
        // the plain number.
        int[] cash = { 3010, 1234, 2305, 999, 7 };
        string[] shown = { "3.010", "1.234", "2.305", "999", "7" };
        for (int i = 0; i < cash.Length; i++)
        {
            gs.stats.Cash = cash[i];
            Assert.Equal(shown[i], Play.Text("GUI/HUD/Cash"));
        }
    }
}
