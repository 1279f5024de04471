/*
 * Runs the first-person example's two scenes and checks how they respond. In scene1 the Player
 * looks by gyroscope, accelerometer or mouse and moves by joysticks. In scene2 the Car is driven
 * by pads and tilt steering. Each fact sets Input's attitude, acceleration, mouse or touches, runs
 * frames, and reads the transform, the car's velocity and fields of the look, joystick, steering
 * and pad components. Tilted sets an acceleration with about 19.89 degrees of roll and switches
 * off horizon pitch and smoothing, so angles can be worked out exactly. The worked numbers take a
 * frame as 1/30 s, so 30 frames make one second.
 */
using UnityEngine;
using Xunit;
using static Play;

public class FirstPersonTests
{
    /// <summary>
    /// Both pads are Stationary touches, so they press without moving, and the same Touch is passed
    /// for each frame it is held.
    /// </summary>
    private static readonly Touch Throttle = Finger(819, 154, TouchPhase.Stationary);
    private static readonly Touch Brake = Finger(205, 154, TouchPhase.Stationary);

    /// <summary>scene1 or scene2 on a device without a gyroscope, tilted by roll; level view, no smoothing.</summary>
    private static FPV_GyroscopeAccelerometerScript Tilted(string scene, string objectName)
    {
        Load(scene, gyroscope: false);
        // atan2(0.34, 0.94) gives the 19.89 degrees of roll used by the tilt and steering numbers
        // below.
        Input.acceleration = new Vector3(-0.94f, 0.34f, 0);
        FPV_GyroscopeAccelerometerScript look = Get<FPV_GyroscopeAccelerometerScript>(objectName);
        look.horizonPitchAngle = 0;
        // Smoothing of 1 makes each frame take the new reading whole, whereas 0.25 takes a quarter
        // of the way.
        look.accelerometerSmoothing = 1;
        return look;
    }

    [Fact]
    public void GyroscopeLook_FollowsAttitude_ThenPitchConstraintAndWrappedYaw()
    {
        Load("scene1");
        Input.gyro.attitude = Quaternion.Euler(0, 90, 0);
        Frames(1);
        // Level along -z, lifted by the horizon pitch of -30: sin 30 = 0.5 over a forward of 1.
        Close(new Vector3(0, 0.447f, -0.894f), At("Player").forward);

        FPV_GyroscopeAccelerometerScript look = Get<FPV_GyroscopeAccelerometerScript>("Player");
        // A yaw offset of 200 is past 180, so the frame wraps it to 200 - 360 = -160. An x
        // constraint of 20 holds the pitch at 20.
        look.yawOffset = 200;
        look.angleConstraint = new Vector3(20, 180, 180);
        Frames(1);
        Assert.Equal(-160, look.yawOffset);
        // Pitch held at 20 up; heading -z turned by -160 about y.
        Close(new Vector3(0.321f, 0.342f, 0.883f), At("Player").forward);
    }

    [Fact]
    public void GyroscopeLook_TurnsWithTheScreenOrientation()
    {
        Load("scene1");
        Input.gyro.attitude = Quaternion.Euler(0, 90, 0);
        FPV_GyroscopeAccelerometerScript look = Get<FPV_GyroscopeAccelerometerScript>("Player");
        look.horizonPitchAngle = 0;
        Frames(1);
        // The same attitude looks along -z in each orientation, rolled by a quarter turn for each.
        Close(new Vector3(0, 180, 180), At("Player").eulerAngles);
        // LandscapeRight turns the roll by half a turn, from 180 to 0, and Portrait gives 270.
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Frames(1);
        Close(new Vector3(0, 180, 0), At("Player").eulerAngles);
        Screen.orientation = ScreenOrientation.Portrait;
        Frames(1);
        Close(new Vector3(0, 180, 270), At("Player").eulerAngles);
    }

    [Fact]
    public void AccelerometerTilt_RollFromAcceleration_FadesNearVertical_Smoothed()
    {
        FPV_GyroscopeAccelerometerScript look = Tilted("scene1", "Player");
        look.accelerometerSmoothing = 0.25f;
        Frames(1);
        // A quarter of the way from level to atan2(0.34, 0.94) = 19.89 degrees of roll.
        Assert.Equal(4.97f, At("Player").eulerAngles.z, 1);
        look.accelerometerSmoothing = 1;
        // With smoothing of 1, one frame reaches the full roll.
        Frames(1);
        Assert.Equal(19.89f, At("Player").eulerAngles.z, 1);

        // Pitched 81.9 degrees: the 45 degrees of roll fade by exp(1 - 1/(1 - 0.91^6)) to about 12.
        Input.acceleration = new Vector3(-0.1f, 0.1f, -0.99f);
        Frames(1);
        // The pitch is atan(0.99 / √(0.1² + 0.1²)) = atan(0.99 / 0.141) ≈ 81.9 degrees, and equal
        // x and y give 45 degrees of roll before the fade.
        Assert.Equal(81.9f, At("Player").eulerAngles.x, 0);
        Assert.InRange(At("Player").eulerAngles.z, 11.5f, 12.5f);
    }

    [Fact]
    public void AccelerometerTilt_TakesOverWhenTheGyroscopeIsSwitchedOff()
    {
        Load("scene1");
        FPV_GyroscopeAccelerometerScript look = Get<FPV_GyroscopeAccelerometerScript>("Player");
        Frames(1);
        // With a gyroscope present the accelerometer starts off. Switching both sensors off turns
        // the accelerometer back on within a frame.
        Assert.False(look.accelerometerEnabled);
        look.gyroscopeEnabled = false;
        look.accelerometerEnabled = false;
        Frames(1);
        Assert.True(look.accelerometerEnabled);
    }

    [Fact]
    public void MouseLook_InTheEditor_TurnsByTheMouseAxes_RollHeldAtZero()
    {
        Load("scene1", editor: true);
        FPV_GyroscopeAccelerometerScript look = Get<FPV_GyroscopeAccelerometerScript>("Player");
        At("Player").rotation = Quaternion.Euler(0, 0, 30);
        Input.mouse = new Vector2(10, 5);
        Frames(1);
        Assert.False(look.gyroscopeEnabled || look.accelerometerEnabled);
        // A mouse y of 5 becomes pitch and a mouse x of 10 becomes yaw. The starting roll of 30 is
        // cleared, and both sensors stay off in the editor.
        Close(new Vector3(5, 10, 0), At("Player").eulerAngles);

        At("Player").rotation = Quaternion.identity;
        look.invertMouseAxis = true;
        Frames(1);
        // Inverted, the same mouse y gives a pitch of -5, shown as 355.
        Close(new Vector3(355, 10, 0), At("Player").eulerAngles);
    }

    [Fact]
    public void ConstrainRotationAxes_HoldsEachAngleWithinMaxAngle_OnBothSidesOfZero()
    {
        Load("scene1");
        Get<FPV_GyroscopeAccelerometerScript>("Player").enabled = false;
        // With the look off, this rotation stays as set, and Body copies it before its constraint
        // applies.
        At("Player").rotation = Quaternion.Euler(40, 70, -40);
        Frames(1);
        // The scene keeps only the yaw.
        Close(new Vector3(0, 1, 0), At("Body").up);
        Assert.Equal(70, At("Body").eulerAngles.y, 1);

        Get<FPV_ConstrainRotationAxisScript>("Body").maxAngle = new Vector3(30, 180, 30);
        Frames(1);
        // Caps of 30 on x and z turn 40 into 30 and -40 into -30, shown as 330. The yaw of 70 is
        // within 180.
        Close(new Vector3(30, 70, 330), At("Body").eulerAngles);
    }

    [Fact]
    public void CopyRotation_TakesTheSourceRotation_NotItsPosition()
    {
        Load("scene1");
        Get<FPV_ConstrainRotationAxisScript>("Body").enabled = false;
        // The attitude sets Player's rotation, and with Body's constraint off Body copies that
        // rotation whole.
        Input.gyro.attitude = Quaternion.Euler(10, 20, 30);
        At("Player").position = new Vector3(3, 0, 3);
        Frames(1);
        Assert.Equal(At("Player").rotation, At("Body").rotation);
        // Body stays at the origin although Player moved to (3, 0, 3).
        Close(Vector3.zero, At("Body").position);
    }

    [Fact]
    public void Joysticks_LeftWalks_RightTurns_JumpButtonJumps()
    {
        FPV_GyroscopeAccelerometerScript look = Tilted("scene1", "Player");
        // Level acceleration gives no roll, so the moves below are not turned.
        Input.acceleration = new Vector3(-1, 0, 0);
        // The Began touch marks the stick's centre, and later positions are measured from it.
        Frames(1, Finger(150, 100, TouchPhase.Began));
        Frames(1, Finger(150, 130, TouchPhase.Moved));
        float z = At("Player").position.z;
        // Dragged 60 px up, past the knob's travel of 50: full forward speed, 8 per second.
        Frames(30, Finger(150, 160, TouchPhase.Moved));
        Assert.Equal(8f, At("Player").position.z - z, 2);

        // The right stick starts at (900, 100), and (960, 100) is 60 px out, past its travel.
        Frames(1, Finger(900, 100, TouchPhase.Began));
        Frames(1, Finger(930, 100, TouchPhase.Moved));
        float yaw = look.yawOffset;
        // Full right deflection adds rotationSpeed, 90 degrees a second, to the yaw offset.
        Frames(10, Finger(960, 100, TouchPhase.Moved));
        // Ten frames are a third of a second: 90 / 3 = 30.
        Assert.Equal(30f, look.yawOffset - yaw, 2);

        // The touch at (819, 307) presses the jump button, and with three more frames the rise
        // covers four frames. Each term is (6 - 9.81 × n / 30) / 30, where n counts the frames.
        Frames(1, Finger(819, 307, TouchPhase.Began));
        Frames(3);
        // 6 up, less gravity each frame: 0.189 + 0.178 + 0.167 + 0.156.
        Assert.Equal(0.69f, At("Player").position.y, 2);
        Frames(60);
        // Sixty more frames bring the player down, and the ground holds it at 0.
        Assert.Equal(0, At("Player").position.y);
    }

    [Fact]
    public void Joysticks_InPixelMode_TouchInTheLeftAreaWalks()
    {
        Tilted("scene1", "Player");
        Input.acceleration = new Vector3(-1, 0, 0);
        FPV_JoystickScript joysticks = Get<FPV_JoystickScript>("Player");
        // In pixel mode the left area is given in pixels rather than as fractions of the screen.
        joysticks.useRelativeScreenCoordinates = false;
        joysticks.leftJoystickTouchArea = new Rect(0, 538, 307, 192);
        Frames(1, Finger(150, 100, TouchPhase.Began));
        Frames(30, Finger(150, 140, TouchPhase.Moved));
        Assert.True(At("Player").position.z > 5);
    }

    [Fact]
    public void Joysticks_DeadRadius_BackwardAndSideSpeeds_DoubleTapJump_AirFriction()
    {
        Tilted("scene1", "Player");
        Input.acceleration = new Vector3(-1, 0, 0);
        Frames(1, Finger(150, 100, TouchPhase.Began));
        Frames(30, Finger(155, 100, TouchPhase.Moved));
        // A 5 px move lies inside the dead radius, so the player does not move.
        Close(Vector3.zero, At("Player").position);
        Frames(30, Finger(150, 40, TouchPhase.Moved));
        // Sixty pixels down for a second gives -4, half the forward speed of 8.
        Assert.Equal(-4f, At("Player").position.z, 0);
        Frames(30, Finger(210, 100, TouchPhase.Moved));
        // Sixty pixels right for a second gives 6 sideways.
        Assert.Equal(6f, At("Player").position.x, 0);

        // Walking right, a double tap on the right stick jumps, and the drift decays in the air.
        Frames(1, Finger(210, 100, TouchPhase.Moved), Finger(900, 100, TouchPhase.Began));
        // Began on the right stick in two frames in a row counts as a double tap.
        Frames(1, Finger(210, 100, TouchPhase.Moved), Finger(900, 100, TouchPhase.Began));
        float x = At("Player").position.x;
        Frames(30);
        Assert.True(At("Player").position.y > 0);
        // Without decay, 30 frames at 6 a second would add 6. The 3 to 5.5 range shows the drift
        // falling off in the air.
        Assert.InRange(At("Player").position.x - x, 3f, 5.5f);
    }

    [Fact]
    public void SteeringByTilt_TurnsAtFullRateAboveTheCompensationSpeed()
    {
        FPV_GyroscopeAccelerometerScript look = Tilted("scene2", "Car");
        // Thirty throttle frames bring the car above the compensation speed, so the tilt turns it
        // at the full rate.
        Frames(30, Throttle);
        float yaw = look.yawOffset;
        Frames(1, Throttle);
        // sin(19.89 - 5 degrees) x 120 degrees a second over one frame.
        Assert.Equal(-1.03f, look.yawOffset - yaw, 1);
    }

    [Fact]
    public void SteeringByTilt_DeadZone_NoSpeed_Reversing_Airborne()
    {
        FPV_GyroscopeAccelerometerScript look = Tilted("scene2", "Car");
        Frames(10);
        // Without speed, the tilt turns nothing.
        Assert.Equal(0, look.yawOffset);
        // atan2(0.07, 1) is about 4 degrees, inside the 5 degree dead zone, so full throttle still
        // leaves the yaw at 0.
        Input.acceleration = new Vector3(-1, 0.07f, 0);
        Frames(30, Throttle);
        Assert.Equal(0, look.yawOffset);

        Input.acceleration = new Vector3(-0.94f, 0.34f, 0);
        Frames(120, Brake);
        // Braking into reverse turns the other way, so the same tilt makes the yaw offset
        // positive.
        Assert.True(look.yawOffset > 0);

        // Lifted to 100, the car is off the ground. Ten frames leave its yaw unchanged until
        // allowSteeringWhileNotGrounded is set.
        At("Car").position = new Vector3(0, 100, 0);
        Frames(1);
        float yaw = look.yawOffset;
        Frames(10);
        Assert.Equal(yaw, look.yawOffset);
        Get<FPV_SteeringWheelScript>("Car").allowSteeringWhileNotGrounded = true;
        Frames(10);
        Assert.NotEqual(yaw, look.yawOffset);
    }

    [Fact]
    public void ThrottleAndBrake_Accelerate_BrakeThenReverse()
    {
        Tilted("scene2", "Car");
        Input.acceleration = new Vector3(-1, 0, 0);
        CharacterController car = Get<CharacterController>("Car");
        Frames(1);
        Frames(30, Throttle);
        // One second of throttle reaches 7, so the throttle adds 7 a second.
        Assert.Equal(7f, car.velocity.z, 1);
        Frames(15, Brake);
        // Fifteen frames of braking at 12 a second take off 6, and 7 - 6 = 1.
        Assert.Equal(1f, car.velocity.z, 1);
        // Braking at 12 a second passes zero in three frames, then reverses at 2 a second.
        Frames(45, Brake);
        Assert.Equal(-3f, car.velocity.z, 1);
        // The car ends still ahead of where it started.
        Assert.True(At("Car").position.z > 3);
    }

    [Fact]
    public void ThrottleAndBrake_GroundFriction_SpeedClamp_CrashFriction_Falling()
    {
        Tilted("scene2", "Car");
        Input.acceleration = new Vector3(-1, 0, 0);
        CharacterController car = Get<CharacterController>("Car");
        FPV_ThrottleAndBrakeScript pads = Get<FPV_ThrottleAndBrakeScript>("Car");
        Frames(1);
        Frames(30, Throttle);
        Frames(30);
        // 0.8 applied as 10^(ln 0.8) per second leaves 0.598.
        Assert.Equal(7f * 0.598f, car.velocity.z, 1);

        pads.velocityMinMax = new Vector2(-10, 10);
        Frames(60, Throttle);
        // With the top of the range at 10, the speed stops there.
        Assert.Equal(10f, car.velocity.z, 2);

        // Past about 31 a move hits the ground nearly flat, and crash friction holds the speed there.
        pads.velocityMinMax = new Vector2(-10, 40);
        Frames(150, Throttle);
        Assert.InRange(car.velocity.z, 28f, 33f);

        At("Car").position = new Vector3(0, 5, 0);
        Frames(1, Throttle);
        // Raised to 5, the car drops 9.81 / 30 ≈ 0.327 in its first frame of falling.
        Assert.Equal(5f - 9.81f / 30f, At("Car").position.y, 2);
    }

    [Fact]
    public void Scene1Settings_Orientation_Sensors_Steppers()
    {
        Load("scene1");
        FPV_GyroscopeAccelerometerScript look = Get<FPV_GyroscopeAccelerometerScript>("Player");
        // The orientation menu opens at (800, 30), and its Portrait entry is at (800, 80).
        Tap(800, 30);
        Tap(800, 80);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

        // Settings open at (30, 30), and the toggle at (30, 80) switches the gyroscope off and the
        // accelerometer on.
        Tap(30, 30);
        Tap(30, 80);
        Assert.False(look.gyroscopeEnabled);
        Assert.True(look.accelerometerEnabled);
        // Eleven taps on the smoothing step leave it at 0.
        for (int i = 0; i < 11; i++) Tap(30, 240);
        Assert.Equal(0, look.accelerometerSmoothing);
        // Taps on the right raise the horizon pitch and taps on the left lower it. These runs end
        // at 40 and -40.
        for (int i = 0; i < 15; i++) Tap(150, 330);
        Assert.Equal(40, look.horizonPitchAngle);
        for (int i = 0; i < 17; i++) Tap(30, 330);
        Assert.Equal(-40, look.horizonPitchAngle);
    }

    [Fact]
    public void Scene1Settings_NoOrientationMenuInTheEditor_GyroscopeNotAvailable()
    {
        Load("scene1", editor: true, gyroscope: false);
        Tap(30, 30);
        // In the editor the settings draw no Orientation label, and the gyroscope line reads n/a.
        Assert.False(GUI.drawn.Exists(d => d.label.StartsWith("Orientation")));
        Assert.True(Drew("Gyroscope: n/a"));
    }

    [Fact]
    public void Scene2Settings_SteeringEffectAndSpeedCompensationToggles()
    {
        Load("scene2");
        FPV_SteeringWheelScript steering = Get<FPV_SteeringWheelScript>("Car");
        // Settings open at (30, 30). The tap at (300, 80) toggles the steering effect and the one
        // at (300, 140) toggles velocity compensation.
        Tap(30, 30);
        Tap(300, 80);
        Tap(300, 140);
        Assert.False(steering.steeringWheelEnabled);
        Assert.False(steering.velocityCompensationEnabled);
        // A second tap turns steering back on, and the labels drawn on the next frame show each
        // state.
        Tap(300, 80);
        Assert.True(steering.steeringWheelEnabled);
        Frames(1);
        Assert.True(Drew("Steering Effect: ON") && Drew("SW Velocity Comp: OFF"));
    }
}
