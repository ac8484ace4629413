using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a fresh game (Play.Level or Play.Start), drives it through scripted
/// Play.Do commands and then checks scene state, so the tests do not rely on one another's
/// leftovers.
/// </summary>
public class VehicleTests
{
    /// <summary>
    /// Hierarchy path of the attachment panel, reused for both the visibility checks and the
    /// Attach/Detach button clicks.
    /// </summary>
    const string Attachments = "GUI/HUD/VehiclePanel/AttachmentPanel";

    [Fact]
    public void HitchingATrailerAttachesItAndDetachHidesThePanelWhenItLeaves()
    {
        VR_GameSystem gs = Play.Level();
        AttachmentSlot hook = gs.Player.attachmentSlot;
        // Driving the trailer into the hook's trigger is what brings up the panel; nothing is
        // attached until Attach is clicked.
        Play.Do("enter Level/World/Tractor/Hook BoxTrailer");
        Assert.True(Play.Shown(Attachments));
        Play.Do("click " + Attachments + "/Attach");
        Attachment trailer = Play.Get<Attachment>("BoxTrailer");
        Assert.Same(trailer, hook.Attached);
        Assert.Same(hook, trailer.slot);
        // Hitching is checked through the physics link as well as the slot references: the
        // tractor's joint must hold the trailer's body, and that body must be non-kinematic.
        Assert.Same(trailer.body, gs.Player.GetComponent<ConfigurableJoint>().connectedBody);
        Assert.False(trailer.body.isKinematic);
        // Leaving the trigger while hitched keeps the panel up, because the trailer is still
        // attached.
        Play.Do("leave Level/World/Tractor/Hook BoxTrailer");
        Assert.True(Play.Shown(Attachments));
        // Detaching then leaving again hides the panel, the joint is removed from the tractor and
        // the trailer body goes back to kinematic.
        Play.Do("click " + Attachments + "/Detach", "leave Level/World/Tractor/Hook BoxTrailer");
        Assert.Null(hook.Attached);
        Assert.Null(gs.Player.GetComponent<ConfigurableJoint>());
        Assert.True(trailer.body.isKinematic);
        Assert.False(Play.Shown(Attachments));
    }

    [Fact]
    public void AttachingAnotherTrailerReplacesTheFirst()
    {
        VR_GameSystem gs = Play.Level();
        Attachment box = Play.Hitch("BoxTrailer").GetComponent<Attachment>();
        // Hitching a second trailer must clear the first one's slot and leave a single joint
        // rather than adding another one.
        Attachment animals = Play.Hitch("AnimalTrailer").GetComponent<Attachment>();
        Assert.Same(animals, gs.Player.attachmentSlot.Attached);
        Assert.Null(box.slot);
        Assert.Single(gs.Player.GetComponents<ConfigurableJoint>());
    }

    [Fact]
    public void AVehicleInTheGarageAreaCanBeHiddenToTheGarage()
    {
        VR_GameSystem gs = Play.Level();
        Play.Hitch("Seeder");
        // The garage hider UI appears only for a vehicle inside the garage trigger; hiding the
        // Seeder also frees the hook.
        Play.Do("enter Level/World/Garage Seeder");
        Assert.True(Play.Shown("GarageHiderUI(Clone)"));
        Play.Do("click GarageHiderUI(Clone)/Hide");
        Assert.False(Play.Shown("Seeder"));
        Assert.Null(gs.Player.attachmentSlot.Attached);
        Assert.False(Play.Shown("GarageHiderUI(Clone)"));

        // A Plow that enters and leaves the garage area gets no lingering UI and stays visible.
        Play.Do("enter Level/World/Garage Plow", "leave Level/World/Garage Plow");
        Assert.False(Play.Shown("GarageHiderUI(Clone)"));
        Assert.True(Play.Shown("Plow"));
    }

    [Fact]
    public void MinimapIconsStandAtTheRatioAndZoomIsClamped()
    {
        VR_GameSystem gs = Play.Level();
        // After driving to (10, 20), icons sit at twice their world offset at the default 400
        // size, and the panel is shifted by -2 × position + 200, here (180, 160).
        Play.Do("drive 10 20", "click GUI/HUD/MapButton");
        MinimapPanel map = gs.Gui.minimap;
        RectTransform shop = Play.Get<RectTransform>("Shop MinimapIcon");
        Assert.Equal(new Vector2(20, -40), shop.anchoredPosition);
        Assert.Equal(new Vector2(20, 40), Play.Get<RectTransform>("Tractor MinimapIcon").anchoredPosition);
        Assert.Equal(new Vector2(-2 * 10 + 200, -2 * 20 + 200), map.minimapPanel.anchoredPosition);
        // The ratio follows sizeDelta / 200, so ZoomIn to 600 makes it 3 and moves the shop icon
        // from (20, -40) to (30, -60).
        Play.Do("click GUI/HUD/Minimap/ZoomIn");
        Assert.Equal(new Vector2(600, 600), map.minimapPanel.sizeDelta);
        Assert.Equal(new Vector2(30, -60), shop.anchoredPosition);
        // A multiplier of 10 is held to the 1600 maximum, and four ZoomOut clicks stop at the 200
        // minimum instead of going lower.
        map.ScaleMultiplier(10);
        Assert.Equal(new Vector2(1600, 1600), map.minimapPanel.sizeDelta);
        Play.Do("click GUI/HUD/Minimap/ZoomOut", "click GUI/HUD/Minimap/ZoomOut", "click GUI/HUD/Minimap/ZoomOut", "click GUI/HUD/Minimap/ZoomOut");
        Assert.Equal(new Vector2(200, 200), map.minimapPanel.sizeDelta);
        Play.Do("click GUI/HUD/Minimap/ZoomReset");
        Assert.Equal(new Vector2(400, 400), map.minimapPanel.sizeDelta);
        MinimapDynamicIcon tractor = gs.Player.GetComponent<MinimapDynamicIcon>();
        // The dynamic icon is turned off for a short wait and then back on; after driving to (20,
        // 20) and reopening the map, the panel must still center on the tractor at (160, 160).
        tractor.enabled = false;
        Play.Do("wait 0.02");
        tractor.enabled = true;
        Play.Do("drive 20 20", "click GUI/HUD/Minimap/Close", "click GUI/HUD/MapButton");
        Assert.Equal(new Vector2(-2 * 20 + 200, -2 * 20 + 200), map.minimapPanel.anchoredPosition);
    }

    [Fact]
    public void MapToFileWritesAPngAChunk()
    {
        Play.Start();
        // The folder is cleared first so the file count reflects only this run's two renders.
        if (Directory.Exists("MapImages")) Directory.Delete("MapImages", true);
        Play.Do("click GUI/Debug/RenderMap", "click GUI/Debug/RenderMap", "wait 0.2");
        string[] files = Directory.GetFiles("MapImages");
        Assert.Equal(2, files.Length);
        byte[] png = File.ReadAllBytes("MapImages/RenderedMap_0_1.png");
        // The check is limited to a fixed four-byte header and two single header bytes that must
        // both equal 64.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
        Assert.Equal(64, png[19]);
        Assert.Equal(64, png[23]);
    }

    [Fact]
    public void DebugPanelTeleportsTheTractorAndWhatItTowsAndSetsTheTimeScale()
    {
        VR_GameSystem gs = Play.Level();
        Vehicle box = Play.Hitch("BoxTrailer");
        Play.Do("click GUI/Debug/Shop");
        // Teleporting keeps the towed trailer in line, six units behind the tractor on z.
        Assert.Equal(new Vector3(7, 2, -17), gs.Player.transform.position);
        Assert.Equal(new Vector3(7, 2, -23), box.transform.position);
        Play.Do("click GUI/Debug/FarmField");
        Assert.Equal(new Vector3(17, 2, 23), gs.Player.transform.position);
        Play.Do("click GUI/Debug/TimeFast");
        Assert.Equal(4f, Time.timeScale);
        Play.Do("click GUI/Debug/AddEveryItem");
        Assert.Equal(1, gs.GC.shed.GetItemAmount(DynamicObject.DynamicObjectType.DOT_FLOUR));
    }

    [Fact]
    public void AnOpenedWindowFadesInAndAdsMoveTheirTarget()
    {
        VR_GameSystem gs = Play.Level();
        Assert.Equal(new Vector2(0, -90), Play.Get<RectTransform>("GUI/HUD/Cash").anchoredPosition);
        Play.Do("enter Level/World/Mill", "click GUI/HUD/MillButton");
        CanvasGroup window = Play.Get<CanvasGroup>("GUI/HUD/MillPanel");
        // The expected values are the 0.02 point of a fade from 0.1 to 1 alpha (0.118) and a scale
        // shrink from 1.12 to 1 (1.1176), compared to three decimal places.
        Assert.Equal(0.1f + 0.9f * 0.02f, window.alpha, 3);
        Assert.Equal(1.12f - 0.12f * 0.02f, window.transform.localScale.x, 3);
        // After a full second, both alpha and scale must have reached exactly 1.
        Play.Do("wait 1");
        Assert.Equal(1f, window.alpha);
        Assert.Equal(1f, window.transform.localScale.y);
    }
}
