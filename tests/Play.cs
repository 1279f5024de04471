/*
 * Drives the scenes through shared static state. Load resets Scenes with the device flags and
 * loads a scene. Frames puts touches in Input.touches and steps Scenes that many times, and Tap
 * sets GUI.tap and runs one frame. The other helpers build touches and read back objects, drawn
 * labels, console output and vectors.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as its program does: the device's input, then frames.</summary>
internal static class Play
{
    public static void Load(string scene, bool editor = false, bool gyroscope = true, bool retina = false)
    {
        Scenes.Reset(editor, gyroscope, retina);
        Scenes.Load(scene);
    }

    public static void Frames(int count, params Touch[] touches)
    {
        // Touches are set once for all the frames in the count. Frames with no touches passes an
        // empty array, which releases any held finger.
        Input.touches = touches;
        for (int i = 0; i < count; i++) Scenes.Step();
    }

    public static void Tap(float x, float y)
    {
        // The tap is set before the frame so that the frame's GUI sees it.
        GUI.tap = new Vector2(x, y);
        Frames(1);
    }

    public static Touch Finger(float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
    {
        // deltaTime is read from Time.deltaTime when the touch is built, so a static touch keeps
        // the value present when its class was first used.
        return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), deltaTime = Time.deltaTime, phase = phase };
    }

    public static T Get<T>(string objectName) where T : Component { return GameObject.Find(objectName).GetComponent<T>(); }
    public static Transform At(string objectName) { return GameObject.Find(objectName).transform; }
    public static bool Drew(string label) { return GUI.drawn.Exists(d => d.label == label); }

    /// <summary>What the action logged: Debug.Log and the calls to the Android activity.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static void Close(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        // The length of the difference is compared, so the default of 0.01 bounds all three axes
        // together.
        Assert.True((expected - actual).magnitude < tolerance, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
    }
}
