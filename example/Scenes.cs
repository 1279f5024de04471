/*
 * Builds each scene in code and steps frames, for both the example program and the tests. Load
 * empties the engine's object list and its own Objects list, then makes the scene's objects in a
 * fixed order and wires their inspector fields. Step runs one engine frame and, if a script called
 * Application.LoadLevel during it, loads that scene right after the frame, so the new scene's
 * scripts first start on the next Step. Program calls Reset before loading the first scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part, shared by the example program and the tests: builds in code the scenes the engine
/// would load, with their inspector fields set, and steps frames, loading after a frame the level that
/// a script asked for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set even when the name then turns out to be unknown.
    /// </summary>
    public static string Current;
    /// <summary>
    /// The current scene's objects in creation order, which is also the order Frame runs their
    /// scripts and Print lists them.
    /// </summary>
    public static readonly List<GameObject> Objects = new List<GameObject>();

    /// <summary>
    /// Twelve paints and four places: BuildCarViewer makes one colour material per paint and one
    /// sky and ground pair per place, so PanoSwitcher gets exactly four panoramas.
    /// </summary>
    private static readonly string[] m_paintNames = { "01_amalfi", "02_brilliant", "03_glacier", "04_icesilver", "05_monsoon", "06_platinum", "07_caribou", "08_sphere", "09_cobalt", "10_samoa", "11_daytona", "12_phantom" };
    private static readonly string[] m_placeNames = { "marina_day", "padang", "shanton", "marina_night" };

    /// <summary>
    /// The device at start: a 1024 x 768 screen in LandscapeLeft, held upright, gyroscope off, attitude identity.
    /// </summary>
    public static void Reset(bool p_editor, bool p_gyroscope, bool p_retina)
    {
        Application.isEditor = p_editor;
        SystemInfo.supportsGyroscope = p_gyroscope;
        // Retina mode doubles ImageButton positions and draws the @2x art, so the printed GUI
        // output changes with this flag.
        ImageButton.MODE = p_retina ? 1 : 0;
        Screen.width = 1024;
        Screen.height = 768;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.acceleration = new Vector3(-1, 0, 0);
        Input.gyro = new Gyroscope();
        Input.touches = new Touch[0];
        Input.mouse = Vector2.zero;
        // 1/30 s per frame; touch deltaTime and CharacterController velocity are computed from it.
        Time.deltaTime = 1f / 30f;
        GUI.tap = null;
        // Drops a load left pending by an earlier run, which the first Step would otherwise
        // perform.
        Application.levelToLoad = null;
    }

    public static void Step()
    {
        Frame.Step();
        string level = Application.levelToLoad;
        if (level != null)
        {
            // Cleared before Load so the same level is not loaded again after the next frame;
            // loading runs between frames, so no script of the old scene runs after the clear.
            Application.levelToLoad = null;
            Load(level);
            Debug.Log("Level loaded: " + level);
        }
    }

    public static void Load(string p_name)
    {
        // Both lists are emptied before the switch, so an unknown name leaves an empty scene with
        // Current set to that name when the exception is thrown.
        Frame.Clear();
        Objects.Clear();
        Current = p_name;
        switch (p_name)
        {
            case "LoaderScene":
                // Each scene puts SceneLoader on a Loader object; objects made earlier have their
                // scripts started, updated and drawn first.
                Make("Loader", typeof(SceneLoader), typeof(CustomSplash));
                break;
            case "OuterScene-Marker":
                Make("ARCamera", typeof(Camera), typeof(QCARBehaviour), typeof(TrackerEventHandler));
                Make("GUI", typeof(NoMarkerButton), typeof(MenuScript));
                Make("Loader", typeof(SceneLoader));
                break;
            case "OuterScene-NoMarker":
                BuildCarViewer();
                break;
            case "InnerScene":
                Make("InteriorCamera", typeof(Camera), typeof(FPV_GyroscopeAccelerometerScript));
                Make("GUI", typeof(MenuScript));
                Make("Loader", typeof(SceneLoader));
                break;
            case "scene1":
                // Player is made before Body, so each frame the joystick script updates before the
                // scripts on Body that are given the player.
                GameObject player = Make("Player");
                FPV_JoystickScript joysticks = player.AddComponent<FPV_JoystickScript>();
                // Blank textures take the place of the inspector art; their names show up in the
                // printed draw list.
                joysticks.leftJoystickTouchTexture = Blank("leftJoystickTouch");
                joysticks.leftJoystickTexture = Blank("leftJoystick");
                joysticks.leftJoystickBackgroundTexture = Blank("leftJoystickBackground");
                joysticks.rightJoystickTouchTexture = Blank("rightJoystickTouch");
                joysticks.rightJoystickTexture = Blank("rightJoystick");
                joysticks.rightJoystickBackgroundTexture = Blank("rightJoystickBackground");
                joysticks.jumpTexture = Blank("jump");
                GameObject body = Make("Body");
                body.AddComponent<FPV_CopyRotationScript>().rotationSourceObject = player;
                body.AddComponent<FPV_ConstrainRotationAxisScript>().maxAngle = new Vector3(0, 180, 0);
                Make("GUI").AddComponent<FPV_scene1_GUIscript>().FPVScriptObject = player;
                break;
            case "scene2":
                GameObject car = Make("Car");
                car.AddComponent<FPV_SteeringWheelScript>();
                FPV_ThrottleAndBrakeScript pads = car.AddComponent<FPV_ThrottleAndBrakeScript>();
                pads.throttleTexture = Blank("throttle");
                pads.brakeTexture = Blank("brake");
                Make("GUI").AddComponent<FPV_scene2_GUIscript>().FPVScriptObject = car;
                break;
            default:
                throw new ArgumentException("No scene named " + p_name);
        }
    }

    private static void BuildCarViewer()
    {
        GameObject car = Make("Car");
        GameObject mainCamera = Make("MainCamera");
        // Looks at the point 5 above the car from 7 higher and 20 back: a viewing angle of about 19 degrees.
        mainCamera.transform.position = new Vector3(0, 12, -20);
        Camera camera = mainCamera.AddComponent<Camera>();
        camera.fieldOfView = 20;

        GameObject chassis = Make("Chassis");
        chassis.AddComponent<Renderer>();
        GameObject wheels = Make("Wheels");
        Material[] rims = new Material[10];
        for (int i = 0; i < rims.Length; i++)
        {
            // Ten greys from rims_01 at black to rims_10 at white: i / 9 gives 0, 0.11 and so on
            // up to 1, so rims_05 is 0.44.
            rims[i] = new Material { name = "rims_" + (i + 1).ToString("00"), color = new Color(i / 9f, i / 9f, i / 9f) };
        }
        // Set through material, so the first script to read material gets a clone named "rims_01
        // (Instance)" and rims[0] itself stays unchanged.
        wheels.AddComponent<Renderer>().material = rims[0];
        GameObject leftFlare = Make("LeftFlare");
        leftFlare.AddComponent<LensFlare>();
        GameObject rightFlare = Make("RightFlare");
        rightFlare.AddComponent<LensFlare>();
        GameObject environment = Make("Environment");
        Material[][] panos = new Material[4][];
        for (int i = 0; i < panos.Length; i++)
        {
            // Place 0 is marina_day, so the environment starts with marina_day_sky and
            // marina_day_ground; these have no colour set.
            panos[i] = new[] { new Material { name = m_placeNames[i] + "_sky" }, new Material { name = m_placeNames[i] + "_ground" } };
        }
        environment.AddComponent<Renderer>().materials = panos[0];

        GameObject gui = Make("GUI");
        RimsAndColoursButtons pickers = gui.AddComponent<RimsAndColoursButtons>();
        pickers.Chassis = chassis;
        pickers.Wheels = wheels;
        pickers.Rims = rims;
        pickers.Colours = new Material[m_paintNames.Length];
        for (int i = 0; i < m_paintNames.Length; i++)
        {
            // For example, index 4, 05_monsoon, gets (4/11, 1 - 4/11, 1/2), printed as (0.36,
            // 0.64, 0.50); blue cycles through 0, 0.5 and 1.
            pickers.Colours[i] = new Material { name = m_paintNames[i], color = new Color(i / 11f, 1 - i / 11f, (i % 3) / 2f) };
        }
        LightsScript lights = gui.AddComponent<LightsScript>();
        lights.LeftFlare = leftFlare;
        lights.RightFlare = rightFlare;
        PanoSwitcher panoSwitcher = gui.AddComponent<PanoSwitcher>();
        panoSwitcher.Environment = environment;
        panoSwitcher.Pano0 = panos[0];
        panoSwitcher.Pano1 = panos[1];
        panoSwitcher.Pano2 = panos[2];
        panoSwitcher.Pano3 = panos[3];
        // These scripts run OnGUI in the order added, and the stub GUI gives a tap to the first
        // button drawn that contains it.
        gui.AddComponent<MenuScript>();

        // Gets references to the same camera and picker script that the GUI object holds.
        ObjectRotation rotation = car.AddComponent<ObjectRotation>();
        rotation.MainCamera = camera;
        rotation.selectors = pickers;
        Make("Loader", typeof(SceneLoader));
    }

    private static GameObject Make(string p_name, params Type[] p_components)
    {
        // The constructor adds a Transform and enters the engine's scene list, so only Objects
        // needs adding to here.
        GameObject gameObject = new GameObject(p_name);
        foreach (Type component in p_components)
        {
            // Added in argument order; for a type with [RequireComponent], what it needs is added
            // first.
            gameObject.AddComponent(component);
        }
        Objects.Add(gameObject);
        return gameObject;
    }

    private static Texture2D Blank(string p_name)
    {
        // 100 by 100 pixels; the name is what the GUI draw list records for this texture.
        return new Texture2D(100, 100) { name = p_name };
    }
}
