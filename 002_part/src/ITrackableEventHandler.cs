using UnityEngine;


//=========================================================================

/// <summary>
/// This interface can be implemented to receive callbacks about tracking
/// status events.
/// </summary>
public interface ITrackableEventHandler
{
    /// <summary>
    /// This method is called when a tracker updates the trackable state.
    /// The basic trackable data, previous and current states, are passed in as
    /// paramters to allow this method to handle custom behaviour.
    /// </summary>
    void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus);
}
