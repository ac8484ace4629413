/*
 * Checks the farm menu and the mission flow. Objectives are reached with enter commands, rewards
 * show in the HUD cash text, and a finished mission advances stats.misjaStart and is written to
 * PlayerPrefs. Rows passes true to GetComponentsInChildren so that inactive rows are returned as
 * well, letting the zaliczony and niezaliczony markers be read whether they are shown or not.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    static MissionObjectiveUI[] Rows() { return VR_GameSystem.Inst.missions.questPanel.GetComponentsInChildren<MissionObjectiveUI>(true); }

    [Fact]
    public void MenuStepsThroughTheFarmsAndStopsAtTheEnds()
    {
        Play.Start();
        // Next twice stops at the last of the two farms. Its name shows and only its image is
        // visible. Play is gone, so the click reports nothing active, and NotAvailable shows.
        // Previous twice returns to the first farm.
        Animator[] images = { Play.Get<Animator>("GUI/Menu/FarmWindow/Farm1Image"), Play.Get<Animator>("GUI/Menu/FarmWindow/Farm2Image") };
        Assert.True(images[0].GetBool("visible"));
        Assert.False(Play.Shown("GUI/Menu/NotAvailable"));
        Play.Do("click GUI/Menu/Next", "click GUI/Menu/Next");
        Assert.Equal("Old Mill Farm", Play.Text("GUI/Menu/FarmName"));
        Assert.True(images[1].GetBool("visible"));
        Assert.False(images[0].GetBool("visible"));
        Assert.Equal("nothing active at GUI/Menu/Play", Play.Do("click GUI/Menu/Play"));
        Assert.True(Play.Shown("GUI/Menu/NotAvailable"));
        Play.Do("click GUI/Menu/Previous", "click GUI/Menu/Previous");
        Assert.Equal("Green Valley", Play.Text("GUI/Menu/FarmName"));
        Assert.True(Play.Shown("GUI/Menu/Play"));
    }

    [Fact]
    public void StartLevelBeforeTheLevelHasLoadedDoesNothing()
    {
        VR_GameSystem gs = Play.Start();
        // Called right after Start, before the level has loaded, StartLevel keeps the menu and
        // loads no HUD.
        gs.levelLoader.StartLevel();
        Assert.True(Play.Shown("GUI/Menu"));
        Assert.False(Play.Shown("GUI/HUD"));
    }

    [Fact]
    public void ReachingThePrimaryObjectiveFinishesTheMissionAndSavesIt()
    {
        VR_GameSystem gs = Play.Level();
        Assert.Equal(new[] { "Drive to the barn gate", "Visit the far corner of the farm" }, Rows().Select(r => r.objectiveDescription.text));
        Assert.Equal(new[] { "Primary", "Secondary" }, Rows().Select(r => r.typeText.text));
        // The secondary objective pays 1000 once. 0.02 s later its marker is gone, so entering
        // again reports nothing active, and the mission stays open.
        Play.Do("enter Mission1Objective2(Clone)");
        Assert.Equal("1.000", Play.Text("GUI/HUD/Cash"));
        Assert.Equal("nothing active at Mission1Objective2(Clone)", Play.Do("wait 0.02", "enter Mission1Objective2(Clone)"));
        Assert.Equal(0, gs.stats.misjaStart);
        Assert.False(gs.missions.GetFarm(0).missions[0].Done);
        // Entering the primary objective twice pays only once, for 2000 in all. Its row is marked,
        // the mission is done, misjaStart moves to 1, and both the result and the cash are saved.
        Play.Do("enter Mission1Objective1(Clone)", "enter Mission1Objective1(Clone)");
        Assert.Equal("2.000", Play.Text("GUI/HUD/Cash"));
        Assert.True(Rows()[0].zaliczony.activeSelf);
        Assert.True(gs.missions.GetFarm(0).missions[0].Done);
        Assert.Equal(1, gs.stats.misjaStart);
        Assert.True(PlayerPrefsX.GetBool("Mission1"));
        Assert.Equal(2000, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void AbandoningStopsTheMissionAndItsOpenObjectivesFail()
    {
        Play.Level();
        // Abandoning returns to the menu and unloads the level; the finished secondary row is not
        // marked with niezaliczony, but the open primary row is.
        Play.Do("enter Mission1Objective2(Clone)", "click GUI/HUD/Abandon");
        Assert.True(Play.Shown("GUI/Menu"));
        Assert.False(Play.Shown("Level"));
        Assert.False(Rows()[1].niezaliczony.activeSelf);
        Assert.True(Rows()[0].niezaliczony.activeSelf);

        // Playing again clears that mark and offers the same mission; the secondary pays again on
        // top of the 1000 kept from before.
        Play.Do("click GUI/Menu/Play", "wait 1");
        Assert.False(Rows()[0].niezaliczony.activeSelf);
        Play.Do("enter Mission1Objective2(Clone)");
        Assert.Equal("2.000", Play.Text("GUI/HUD/Cash"));
        Play.Do("enter Mission1Objective1(Clone)");
        Assert.Equal(1, VR_GameSystem.Inst.stats.misjaStart);
    }

    [Fact]
    public void AnObjectiveThatTurnsUnavailableFailsUnlessFulfilled()
    {
        Play.Level();
        MissionObjective[] objectives = VR_GameSystem.Inst.missions.GetFarm(0).missions[0].objectives;
        int failed = 0;
        foreach (MissionObjective o in objectives) o.OnObjectiveFailed.AddListener(x => failed++);
        // A fulfilled objective is no longer Available, and stopping it raises no failure;
        // stopping the open second objective raises one, and its marker goes 0.02 s later.
        objectives[0].Fulfilled = true;
        Assert.False(objectives[0].Available);
        objectives[0].StopObjective();
        objectives[1].StopObjective();
        Assert.Equal(1, failed);
        Play.Do("wait 0.02");
        Assert.False(Play.Shown("Mission1Objective2(Clone)"));
        // Once fulfilled before it is stopped, the second objective does not fail again.
        objectives[1].Fulfilled = true;
        objectives[1].StartObjective();
        objectives[1].StopObjective();
        Assert.Equal(1, failed);
    }

    [Fact]
    public void AMissionBeyondTheFarmsLastStartsNothing()
    {
        VR_GameSystem gs = Play.Start();
        // Farm 0 has no mission at index 2, so playing loads the HUD with no objective rows.
        gs.stats.misjaStart = 2;
        Assert.Null(gs.missions.GetFarm(0).GetMission(2));
        Play.Do("wait 2", "click GUI/Menu/Play", "wait 1");
        Assert.True(Play.Shown("GUI/HUD"));
        Assert.Empty(Rows());
    }

    [Fact]
    public void TheSaveSlotKeepsCashAndMissionsOverARestart()
    {
        VR_GameSystem gs = Play.Start();
        // The Slot click selects save slot "1"; finishing Mission 1 there and abandoning leaves
        // 2000 saved in it.
        Play.Do("click GUI/Menu/Slot", "wait 2", "click GUI/Menu/Play", "wait 1", "enter Mission1Objective1(Clone)");
        Play.Do("enter Mission1Objective2(Clone)", "click GUI/HUD/Abandon");
        Assert.Equal("1", gs.currentSlot);

        // A restart that keeps PlayerPrefs shows 0 cash until the slot is picked. Picking it
        // restores the cash, misjaStart and the done mission, and the next mission's first
        // objective is then offered.
        gs = Play.Start(newSave: false);
        Assert.Equal(0, gs.stats.Cash);
        Play.Do("click GUI/Menu/Slot");
        Assert.Equal(2000, gs.stats.Cash);
        Assert.Equal(1, gs.stats.misjaStart);
        Assert.True(gs.missions.GetFarm(0).missions[0].Done);
        Play.Do("wait 2", "click GUI/Menu/Play", "wait 1");
        Assert.Equal("Drive to the old well", Rows()[0].objectiveDescription.text);
        Assert.Equal("2.000", Play.Text("GUI/HUD/Cash"));
    }
}
