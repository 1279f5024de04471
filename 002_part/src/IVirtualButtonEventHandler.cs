using UnityEngine;

			
/// <summary>
/// This Interface can be implemented on the same gameobject than a VirtualButtonBehaviour
/// to receive callbacks about button pressed and released events. 
/// The OnButtonPressed and OnButtonReleased methods will be called based on both Unity's
/// OnMouseDown/OnMouseUp methods and on detecting a finger touch on the virtual
/// button area on the screen.
/// </summary>
public interface IVirtualButtonEventHandler
{
    /// <summary>
    /// This method is called when a virtual button has been pressed.
    /// It is called either on a mouse click or if a single finger
    /// is on the screen and triggers the virtual button on the ground
    /// or on an analysis of the tracked image target.
    /// </summary>
    /// <param name="vb"></param>
    void OnButtonPressed(VirtualButtonBehaviour vb);

    /// <summary>
    /// This method is called when a virtual button has been released.
    /// It is called either on a mouse release or if the finger
    /// has been removed from the virtual button.
    /// </summary>
    /// <param name="vb"></param>
    void OnButtonReleased(VirtualButtonBehaviour vb);
}
