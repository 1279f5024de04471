// Stand-in for the AR tracker's behaviour: not the tracker. It tracks nothing; it keeps each
// registered handler and tells it once a frame that the trackables were updated.
using System.Collections.Generic;
using UnityEngine;

public class QCARBehaviour : MonoBehaviour
{
    public readonly List<ITrackerEventHandler> trackerEventHandlers = new List<ITrackerEventHandler>();

    public void RegisterTrackerEventHandler(ITrackerEventHandler trackerEventHandler)
    {
        trackerEventHandlers.Add(trackerEventHandler);
    }

    private void Update()
    {
        foreach (ITrackerEventHandler handler in trackerEventHandlers) handler.OnTrackablesUpdated();
    }
}
