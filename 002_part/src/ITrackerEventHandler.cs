/// <summary>
/// This interface can be implemented to receive callbacks
/// when the trackables have been updated.
/// </summary>
public interface ITrackerEventHandler
{
    /// <summary>
    /// This method is called after the trackables have been updated.
    /// </summary>
    void OnTrackablesUpdated();
}
