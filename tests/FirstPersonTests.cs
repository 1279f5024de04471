using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FirstPersonTests
{
    internal static void AssertClose(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
    }

    [Fact]
    public void GyroscopeLook_FollowsAttitude_ThenPitchConstraintAndWrappedYaw()
    {
        Frame.Clear();
        GameObject camera = new GameObject("Camera");
        FPV_GyroscopeAccelerometerScript look = camera.AddComponent<FPV_GyroscopeAccelerometerScript>();
        Input.gyro.attitude = Quaternion.Euler(0, 90, 0);
        Frame.Step();
        // Level along -z, lifted by the horizon pitch of -30: sin 30 = 0.5 over a forward of 1.
        AssertClose(new Vector3(0, 0.447f, -0.894f), camera.transform.forward);

        look.yawOffset = 200;
        look.angleConstraint = new Vector3(20, 180, 180);
        Frame.Step();
        Assert.Equal(-160, look.yawOffset);
        // Pitch held at 20 up; heading -z turned by -160 about y.
        AssertClose(new Vector3(0.321f, 0.342f, 0.883f), camera.transform.forward);
    }
}
