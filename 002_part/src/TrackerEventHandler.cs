using UnityEngine;

/// <summary>
/// Event handler that registers itself for tracker events
/// at the QCARBehaviour
/// </summary>
public class TrackerEventHandler : MonoBehaviour, ITrackerEventHandler
{
	#region MONOBEHAVIOUR_METHODS
	
	/// <summary>
	/// Register for events at the QCARBehaviour
	/// </summary>
	void Start()
	{
		QCARBehaviour qcarBehaviour = (QCARBehaviour) GetComponent(typeof (QCARBehaviour)); 
		// Registration needs a QCARBehaviour on this same GameObject. Without one, this handler is
		// not registered and gets no tracker callbacks.
		if (qcarBehaviour) 
		{ 
			qcarBehaviour.RegisterTrackerEventHandler(this); 
		}
	}
	
	#endregion // MONOBEHAVIOUR_METHODS
	
	
	#region PUBLIC_METHODS
	

	public void OnTrackablesUpdated()
	{
	}
	
	#endregion // PUBLIC_METHODS
}
