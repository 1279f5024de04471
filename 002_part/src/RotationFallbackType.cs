using System;

/// <summary>
/// Possible fallback stragegies whe sensor information is not available.
/// </summary>
public enum RotationFallbackType
{
    /// <summary>
    /// Use the old and broken Unity API
    /// </summary>
    [Obsolete("Not using QCAR API will make physics interaction flaky")]
    RotationQuaternion,
    /// <summary>
    /// Use the device acceleration API to get a vector
    /// that roughly points straight up (sensor field), for augmentations
    /// along the Z axis.
    /// </summary>
    OrientationAndAcceleration,
    /// <summary>
    /// Use the magnetic field API. Augmentations will be consistent, but 
    /// not necessarily aiming upwards.
    /// </summary>
    MagneticField
}
