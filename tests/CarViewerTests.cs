/*
 * Runs the car viewer's scenes through Play, then checks what they produced: what GUI.drawn
 * recorded, which scene Scenes.Current names, and the state of named objects and components. Input
 * comes as taps on GUI rects and as touch drags. Each fact begins with Load, which calls
 * Scenes.Reset before loading. Tap runs a frame of its own, so a list or picker opened by one tap
 * is in place for the next tap. Viewer loads the marker-less outer scene and runs a frame before
 * any tap.
 */
using UnityEngine;
using Xunit;
using static Play;

public class CarViewerTests
{
    /// <summary>
    /// Two fingers 200 px apart that move 20 px toward each other make a pinch, and the spread pair
    /// moves them apart by as much. The zoom facts show the pinch raising the field of view and the
    /// spread lowering it.
    /// </summary>
    private static readonly Touch Pinch0 = Finger(500, 300, TouchPhase.Moved, 20, 0), Pinch1 = Finger(700, 300, TouchPhase.Moved, -20, 0);
    private static readonly Touch Spread0 = Finger(500, 300, TouchPhase.Moved, -20, 0), Spread1 = Finger(700, 300, TouchPhase.Moved, 20, 0);

    private static void Viewer()
    {
        Load("OuterScene-NoMarker");
        // The first frame is run here so that GUI.drawn holds the viewer's opening art, such as
        // lights_off, before a fact reads it.
        Frames(1);
    }

    /// <summary>As ObjectRotation measures it: against the horizontal direction toward the origin.</summary>
    private static float ViewingAngle()
    {
        Transform camera = At("MainCamera");
        // Setting y to 0 gives the level direction from the camera to the origin. A camera looking
        // level at the origin gives 0, and one looking down at it gives its tilt in degrees.
        return Vector3.Angle(new Vector3(-camera.position.x, 0, -camera.position.z), camera.forward);
    }

    [Fact]
    public void Splash_DrawsTheArtCentred()
    {
        Load("LoaderScene");
        Frames(1);
        // The 720 by 480 art leaves margins of 152 left and right and 144 top and bottom, which is
        // what centred means here.
        Assert.Contains(("Texture", new Rect(152, 144, 720, 480), "custom_splash"), GUI.drawn);
    }

    [Fact]
    public void RetinaMode_DoublesThePosition_AndDrawsTheAt2xArt_ForImageViewAndImageButton()
    {
        Load("LoaderScene", retina: true);
        Frames(1);
        // Every figure doubles: margins of 304 and 288, and a size of 1440 by 960.
        Assert.Contains(("Texture", new Rect(304, 288, 1440, 960), "custom_splash@2x"), GUI.drawn);
        Load("InnerScene", retina: true);
        Frames(1);
        // The 2x menu art covers 112 by 112 from the corner, so a tap at (100, 100) lands on it
        // and loads LoaderScene.
        Assert.Contains(("Texture", new Rect(0, 0, 112, 112), "menu@2x"), GUI.drawn);
        Tap(100, 100);
        Assert.Equal("LoaderScene", Scenes.Current);
    }

    [Fact]
    public void Lights_OneButtonSwitchesBothFlares_ArtFollowsTheState()
    {
        Viewer();
        // Both flares start off and the off art is drawn, so state and picture agree from the
        // first frame.
        Assert.False(Get<LensFlare>("LeftFlare").enabled || Get<LensFlare>("RightFlare").enabled);
        Assert.True(Drew("lights_off"));
        Assert.False(Drew("light_on"));
        // The "on" button takes over the same rect in the same frame, but the tap is used up.
        Tap(940, 740);
        Assert.True(Get<LensFlare>("LeftFlare").enabled && Get<LensFlare>("RightFlare").enabled);
        // A fresh frame is needed before GUI.drawn holds only the art of the new state.
        Frames(1);
        Assert.True(Drew("light_on"));
        Assert.False(Drew("lights_off"));
        // A second tap on the same spot turns both flares off again.
        Tap(940, 740);
        Assert.False(Get<LensFlare>("LeftFlare").enabled || Get<LensFlare>("RightFlare").enabled);
    }

    [Fact]
    public void Menu_LoadsLoaderScene_AndTellsTheActivity()
    {
        Load("InnerScene");
        // Log catches what the tap's frame printed, which includes the activity call that
        // AndroidJavaClass.CallStatic writes with its class and method.
        string log = Log(() => Tap(20, 20));
        Assert.Contains("UnityActivity.menuClicked", log);
        Assert.Equal("LoaderScene", Scenes.Current);
    }

    [Fact]
    public void SceneLoader_TellsTheActivity_AndChangesSceneByName()
    {
        Load("LoaderScene");
        Assert.Contains("UnityActivity.sceneLoaded", Log(() => Frames(1)));
        // An unknown name leaves the scene as it was, while each known request below maps to one
        // scene.
        GameObject.Find("Loader").SendMessage("ChangeScene", "another");
        Frames(1);
        Assert.Equal("LoaderScene", Scenes.Current);
        foreach ((string request, string scene) in new[] { ("inner", "InnerScene"), ("outer-marker", "OuterScene-Marker"), ("outer-nomarker", "OuterScene-NoMarker") })
        {
            GameObject.Find("Loader").SendMessage("ChangeScene", request);
            Frames(1);
            Assert.Equal(scene, Scenes.Current);
        }
    }

    [Fact]
    public void NoMarkerButton_ChangesTheSceneToOuterSceneNoMarker()
    {
        Load("OuterScene-Marker");
        Tap(450, 400);
        // The scene change is checked a frame after the tap.
        Frames(1);
        Assert.Equal("OuterScene-NoMarker", Scenes.Current);
    }

    [Fact]
    public void ModelTurnAndZoom_DragTurnsTheCar_UpwardDragTilts_PinchZooms()
    {
        Viewer();
        Frames(1, Finger(500, 300, TouchPhase.Moved, 40, 0));
        // 40 px x 1/30 s x 7 degrees.
        Assert.Equal(360f - 9.33f, At("Car").eulerAngles.y, 1);
        // The tilt before an upward drag, kept for comparison.
        float angle = ViewingAngle();
        Frames(1, Finger(500, 300, TouchPhase.Moved, 0, 2));
        Assert.True(ViewingAngle() < angle);
        Frames(1, Pinch0, Pinch1);
        // One pinch frame gives 21 and two spread frames take it to 19, so each frame moves the
        // field of view by 1.
        Assert.Equal(21, Get<Camera>("MainCamera").fieldOfView);
        Frames(2, Spread0, Spread1);
        Assert.Equal(19, Get<Camera>("MainCamera").fieldOfView);
    }

    [Fact]
    public void ModelTurnAndZoom_ViewingAngleAndFieldOfViewBounds_NoTurnWhileAPickerIsOpen()
    {
        Viewer();
        // Sixty frames of upward drag push the angle to its lower bound.
        Frames(60, Finger(500, 300, TouchPhase.Moved, 0, 2));
        // A step that would leave 10..30 is undone, so the angle stops within a step of the bound.
        Assert.InRange(ViewingAngle(), 10f, 12f);
        Frames(120, Finger(500, 300, TouchPhase.Moved, 0, -2));
        Assert.InRange(ViewingAngle(), 27f, 30f);
        // Thirty pinch frames overshoot, so 25 is the top of the field of view, and thirty spread
        // frames show the bottom at 10.
        Frames(30, Pinch0, Pinch1);
        Assert.Equal(25, Get<Camera>("MainCamera").fieldOfView);
        Frames(30, Spread0, Spread1);
        Assert.Equal(10, Get<Camera>("MainCamera").fieldOfView);

        // This opens the paint picker, and while it is open a drag leaves the car's yaw at 0.
        Tap(40, 740);
        Frames(1, Finger(500, 300, TouchPhase.Moved, 40, 0));
        Assert.Equal(0, At("Car").eulerAngles.y);
    }

    [Fact]
    public void ModelTurnAndZoom_AStepPastTheEdgeIsUndone_SoTheOtherDragStillTilts()
    {
        Viewer();
        Frames(60, Finger(500, 300, TouchPhase.Moved, 0, -5));
        // Sixty frames of downward drag leave the angle at its upper edge.
        float edge = ViewingAngle();
        Assert.True(edge < 30f);
        Frames(10, Finger(500, 300, TouchPhase.Moved, 0, 5));
        // Had the out-of-range step been kept, the angle would stick at the edge. A fall of more
        // than 5 degrees in 10 frames shows that the reverse drag still tilts.
        Assert.True(ViewingAngle() < edge - 5f);
    }

    [Fact]
    public void Panoramas_GlobeOpensTheList_APlaceSetsItsMaterials_AndCloses()
    {
        Viewer();
        // The globe at (990, 740) opens the list, and the next frame draws its background and the
        // marina night entry.
        Tap(990, 740);
        Frames(1);
        Assert.True(Drew("helyszinek_bgr") && Drew("helyszinek_marina_night"));
        Tap(450, 410);
        // Choosing a place swaps the environment's materials within the tap's own frame. The list
        // is gone by the following frame.
        Assert.Equal(new[] { "shanton_sky", "shanton_ground" }, System.Array.ConvertAll(GameObject.Find("Environment").renderer.materials, m => m.name));
        Frames(1);
        Assert.False(Drew("helyszinek_bgr"));
        // Two taps on the globe open the list and close it, so nothing of it is drawn afterwards.
        Tap(990, 740);
        Tap(990, 740);
        Frames(1);
        Assert.False(Drew("helyszinek_bgr"));
    }

    [Fact]
    public void PaintAndRims_RimSetsTheWheelsAtOnce_PaintFadesInWithinASecond_WithItsTitle()
    {
        Viewer();
        // The chassis material is held so that its colour can be read as frames pass.
        Material chassis = GameObject.Find("Chassis").renderer.material;
        Color amalfi = new Color(0, 1, 0);
        // This opens the paint picker, and the next tap picks amalfi.
        Tap(40, 740);
        Tap(200, 740);
        // After 15 frames the colour is still fading while the title is drawn. After 15 more it
        // has reached green, so the fade fits within 30 frames.
        Frames(15);
        Assert.NotEqual(amalfi, chassis.color);
        Assert.True(Drew("01_amalfi"));
        Frames(15);
        Assert.Equal(amalfi, chassis.color);

        // Unlike paint, a rim choice changes the wheels' material in the tap's own frame.
        Tap(530, 740);
        Tap(300, 740);
        Assert.Equal("rims_03", GameObject.Find("Wheels").renderer.materials[0].name);
    }

    [Fact]
    public void PaintAndRims_StripScrollsByArrowsAndSwipe_WithinBounds_OnePickerAtATime()
    {
        Viewer();
        Tap(40, 740);
        Frames(1);
        Assert.True(Drew("colours_01") && Drew("arrows_next"));
        Assert.False(Drew("arrows_back"));
        // Ten taps on the next arrow run past the strip's end. There colours_12 shows with the
        // back arrow, and the next arrow and colours_07 are gone.
        for (int i = 0; i < 10; i++) Tap(470, 740);
        Frames(1);
        Assert.True(Drew("colours_12") && Drew("arrows_back"));
        Assert.False(Drew("arrows_next") || Drew("colours_07"));

        // A swipe to the right scrolls back one a frame, to the left forward, within the strip.
        Frames(3, Finger(300, 28, TouchPhase.Moved, 15, 0));
        // Three frames back from the end show colours_05 but not colours_04, so the last position
        // showed 08 to 12.
        Assert.True(Drew("colours_05"));
        Assert.False(Drew("colours_04"));
        Frames(10, Finger(300, 28, TouchPhase.Moved, -15, 0));
        // Only three of the ten forward frames are needed to reach the end again, and the bound
        // holds the rest.
        Assert.True(Drew("colours_12"));

        // Opening the rims picker closes the paint strip, and opening paint closes the rims again.
        Tap(530, 740);
        Frames(1);
        Assert.True(Drew("rims_01"));
        Assert.False(Drew("colours_12"));
        Tap(40, 740);
        Frames(1);
        Assert.False(Drew("rims_01"));
    }

    [Fact]
    public void TrackerEvents_HandlerRegistersWithTheQCARBehaviourOnItsObject()
    {
        Load("OuterScene-Marker");
        Frames(1);
        // The handler on ARCamera is found in the list of the QCARBehaviour on the same object.
        Assert.Contains(Get<TrackerEventHandler>("ARCamera"), Get<QCARBehaviour>("ARCamera").trackerEventHandlers);
    }
}
