/*
 * Checks the field tools by hitching each vehicle behind the tractor, driving it over the field,
 * and reading back the terrain's splatmap and detail layers and the field's status values. Plowed
 * counts the splatmap cells with a nonzero green channel, and GetDetail gives the share of the
 * cells it reads that hold a detail. Field and Terrain look their objects up on every access, so
 * they follow the new level after Play.Level restarts it. Later tests call ApplyWater,
 * UpdateInvoke and the harvester's OnHaverst directly to trace their numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests
{
    static FarmField Field { get { return Play.Get<FarmField>("Level/World/Field"); } }
    static GameTerrain Terrain { get { return VR_GameSystem.Inst.GC.terrain.terrain; } }

    /// <summary>Grain on the whole field (40 x 40 m from 20,20).</summary>
    static void GrowGrain() { Terrain.EditDetail(Terrain.detailIDGrain, 1, 20, 20, 60, 60); }

    static int Plowed() { FarmFieldTerrain t = Field.farmFieldTerrain; return t.GetSplatmap(0, 0, t.SplatmapWidth, t.SplatmapHeight).Count(c => c.g > 0); }

    [Fact]
    public void EnteringTheFieldShowsItsStatusAndHandsItToTheWorkers()
    {
        Play.Level();
        // Entering hands the field to both the player's FarmFieldWorker and the hitched plow's;
        // leaving clears the plow's.
        Vehicle plow = Play.Hitch("Plow");
        Play.Do("enter Level/World/Field");
        Assert.True(Play.Shown("GUI/HUD/FarmFieldStatus/FieldPanel"));
        Assert.Same(Field, VR_GameSystem.Inst.Player.farmFieldWorker.farmField);
        Assert.Same(Field, plow.farmFieldWorker.farmField);
        Play.Do("leave Level/World/Field");
        Assert.False(Play.Shown("GUI/HUD/FarmFieldStatus/FieldPanel"));
        Assert.Null(plow.farmFieldWorker.farmField);
    }

    [Fact]
    public void PlowingRaisesThePlowQualityWhereThePlowDrives()
    {
        Play.Level();
        Play.Hitch("Plow");
        // The plow marks a 3 x 3 cell square around its position. Driving from z 30 to 56 covers
        // rows 29 to 57, which is 29 rows 3 wide, or 87 cells. That is about 5.4% of the field's
        // 1600 cells, so the panel reads 5%.
        Play.Do("drive 30 30", "enter Level/World/Field", "drive 30 56", "wait 1.5");
        Assert.Equal(3 * 29, Plowed());
        Assert.Equal("5%", Play.Text("GUI/HUD/FarmFieldStatus/FieldPanel/Plow"));
    }

    [Fact]
    public void PlowClipsItsSquareAtTheFieldEdgeAndDoesNothingOffTheField()
    {
        Play.Level();
        Vehicle seeder = Play.Hitch("Seeder");
        Play.Do("enter Level/World/Field");
        // At x 20.5 one column of the square lies west of the field's edge, leaving 2 x 3 = 6
        // cells; at 100, 100 Plow adds nothing.
        seeder.transform.position = new Vector3(20.5f, 0, 30.5f);
        Field.Plow();
        Assert.Equal(2 * 3, Plowed());
        seeder.transform.position = new Vector3(100, 0, 100);
        Field.Plow();
        Assert.Equal(2 * 3, Plowed());
    }

    [Fact]
    public void SeedingSetsGrainAndTrimmingClearsIt()
    {
        Play.Level();
        Play.Hitch("Seeder");
        Play.Do("drive 40 30", "enter Level/World/Field", "drive 40 60", "wait 1.5");
        // The strip the seeder crossed is all grain, and the field's Crops rises above 0.05.
        Assert.Equal(1f, Terrain.GetDetail(Terrain.detailIDGrain, 0, 39, 25, 41, 53));
        Assert.True(Field.Crops > 0.05f);

        // On a new level the plow drives over grown grain, clears it in its strip (x 39 to 41) and
        // leaves grain elsewhere, such as x 50 to 55.
        Play.Level();
        Play.Hitch("Plow");
        GrowGrain();
        Play.Do("drive 40 30", "enter Level/World/Field", "drive 40 60");
        Assert.Equal(0f, Terrain.GetDetail(Terrain.detailIDGrain, 0, 39, 25, 41, 53));
        Assert.Equal(1f, Terrain.GetDetail(Terrain.detailIDGrain, 0, 50, 25, 55, 53));
    }

    [Fact]
    public void GetDetailIsTheShareOfCellsSteppingOverSkip()
    {
        Play.Level();
        // Weed fills one column, x 20, of the 10 x 10 square. With skip 0 all ten columns are
        // read, so 1 in 10 gives 0.1. With skip 1 only every second cell is read (x 20, 22, 24,
        // 26, 28), so 1 in 5 gives 0.2.
        Terrain.EditDetail(Terrain.detailIDWeed, 1, 20, 20, 21, 30);
        Assert.Equal(0.1f, Terrain.GetDetail(Terrain.detailIDWeed, 0, 20, 20, 30, 30), 3);
        Assert.Equal(0.2f, Terrain.GetDetail(Terrain.detailIDWeed, 1, 20, 20, 30, 30), 3);
        Assert.Equal(0f, Terrain.GetDetail(Terrain.detailIDGrain, 0, 20, 20, 30, 30));
    }

    [Fact]
    public void SprayerRaisesWaterAndBugsUpToTheirMaxAndTheSpreaderSpendsItsFertilizer()
    {
        Play.Level();
        Play.Hitch("Sprayer");
        // Three seconds of spraying bring water and bugs to at most 1, and the panel reads 99%.
        Play.Do("drive 30 30", "enter Level/World/Field", "wait 3");
        Assert.InRange(Field.Water, 0.99f, 1f);
        Assert.InRange(Field.Bugs, 0.99f, 1f);
        Assert.Equal("99%", Play.Text("GUI/HUD/FarmFieldStatus/FieldPanel/Water"));

        Play.Level();
        Vehicle spreader = Play.Hitch("Spreader");
        Play.Do("drive 30 30", "enter Level/World/Field", "wait 1");
        // A spreader with nothing loaded adds no fertilization.
        Assert.Equal(0f, Field.Fertilization);
        // AddEveryItem stocks the shed, and Take loads fertilizer into the hitched spreader. The
        // spreader spends all of it on the field for about 0.5, while water stays 0 on this new
        // level.
        Play.Do("leave Level/World/Field", "click GUI/Debug/AddEveryItem", "wait 2", "enter Level/World/Shed", "click GUI/HUD/ShedButton");
        Play.Do("click GUI/HUD/ShedPanel/Fertilizer/Take", "enter Level/World/Field", "wait 3");
        Assert.Equal(0, spreader.goodsUser.amount);
        Assert.InRange(Field.Fertilization, 0.49f, 0.52f);
        Assert.Equal(0f, Field.Water);
    }

    [Fact]
    public void UpdateInvokeUsesTheFieldByItsQuality()
    {
        Play.Level();
        FarmField field = Field;
        // ApplyWater takes percentage points, so 30 gives Water 0.3. The first UpdateInvoke leaves
        // Quality at 0 and the water unchanged. The second sets Quality to 0.3 / 2.4 = 0.125 and
        // takes 0.125 points off the water, giving 29.875 / 100.
        field.ApplyWater(30);
        field.UpdateInvoke();
        Assert.Equal(0f, field.Quality);
        Assert.Equal(0.3f, field.Water, 4);
        field.UpdateInvoke();
        Assert.Equal(0.3f / 2.4f, field.Quality, 4);
        Assert.Equal((30 - 0.125f) / 100f, field.Water, 4);

        // With all three at 100, two more updates reach Quality 1. Fertilization loses 0.29875 /
        // 2.4 (about 0.1245) and 1 point, so (100 - 0.1245 - 1) / 100 is about 0.9888.
        field.ApplyWater(100);
        field.ApplyFertilizer(100);
        field.ApplyBug(100);
        field.UpdateInvoke();
        field.UpdateInvoke();
        Assert.Equal(1f, field.Quality);
        Assert.Equal((100 - 0.29875f / 2.4f - 1) / 100, field.Fertilization, 4);
    }

    [Fact]
    public void HarvestingDropsSeedsAndHayAndClearsTheGround()
    {
        Play.Level();
        Vehicle harvester = Play.Hitch("Harvester");
        FarmFieldHaverster haverster = harvester.GetComponent<FarmFieldHaverster>();
        List<DynamicObject> dropped = new List<DynamicObject>();
        // Every object the harvester drops is gathered through OnObjectHaversted.
        haverster.OnObjectHaversted.AddListener(dropped.Add);
        GrowGrain();
        Play.Do("drive 40 30", "enter Level/World/Field", "drive 40 31");
        // One metre into the grain the crop particles emit at 20.
        Assert.Equal(20f, haverster.cropsParticles.emissionRate);
        Play.Do("drive 40 40");
        // Ten metres of grain yield both seeds and hay; a Seeds clone appears at the scene root,
        // and the cut strip is bare.
        Assert.Contains(dropped, o => o.type == DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
        Assert.Contains(dropped, o => o.type == DynamicObject.DynamicObjectType.DOT_WHEAT_HAY);
        Assert.True(Play.Shown("/Seeds(Clone)"));
        Assert.Equal(0f, Terrain.GetDetail(Terrain.detailIDGrain, 0, 38, 22, 42, 27));
        // After the harvester leaves the field, emission drops to 0 within 1.1 s.
        Play.Do("leave Level/World/Field", "wait 1.1");
        Assert.Equal(0f, haverster.cropsParticles.emissionRate);
    }

    [Fact]
    public void OnHaverstSumsUntilEachAppearValue()
    {
        Play.Level();
        // The harvester is used where it stands, without hitching, and OnHaverst is reached by
        // name through SendMessage.
        FarmFieldHaverster haverster = Play.Get<FarmFieldHaverster>("Level/World/Harvester");
        List<DynamicObject.DynamicObjectType> dropped = new List<DynamicObject.DynamicObjectType>();
        haverster.OnObjectHaversted.AddListener(o => dropped.Add(o.type));
        // The five values total 2.4, and the zero adds nothing; the drops come out as two seeds
        // and then one hay, in that order.
        foreach (float value in new[] { 0.6f, 0f, 0.6f, 0.6f, 0.6f })
            haverster.SendMessage("OnHaverst", value);
        Assert.Equal(new[] { DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS, DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS,
            DynamicObject.DynamicObjectType.DOT_WHEAT_HAY }, dropped);
    }

    [Fact]
    public void TappingAnItemOnTheGroundLoadsItIntoTheBoxTrailerOnly()
    {
        Play.Level();
        ShedStorage shed = VR_GameSystem.Inst.GC.shed;
        GameOperator.SpawnItemOnWorld(shed.GetItemPrefab(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS));
        Vehicle animals = Play.Hitch("AnimalTrailer");
        // Tapping with the animal trailer hitched loads nothing.
        Play.Do("tap /Seeds(Clone)");
        Assert.Equal(0, animals.objectCarrier.UsedSlots);
        Vehicle box = Play.Hitch("BoxTrailer");
        // With the box trailer hitched, the seeds fill one slot and leave the ground; 2 s later
        // they sit under the trailer at 0, 1, -6.
        Play.Do("tap /Seeds(Clone)");
        Assert.Equal(1, box.objectCarrier.UsedSlots);
        Assert.False(Play.Shown("/Seeds(Clone)"));
        Play.Do("wait 2");
        Assert.Equal(new Vector3(0, 1, -6), Play.Get<Transform>("BoxTrailer/Seeds(Clone)").position);
    }
}
