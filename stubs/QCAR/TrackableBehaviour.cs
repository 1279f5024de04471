// Stand-in for the AR tracker's trackable: not the tracker. It holds only the Status type that
// ITrackableEventHandler names; no state is named by the project, so none is listed.
using UnityEngine;

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status
    {
    }
}
