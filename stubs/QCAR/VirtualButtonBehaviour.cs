// Stand-in for the AR tracker's virtual button: not the tracker. IVirtualButtonEventHandler names
// only the type.
using UnityEngine;

public class VirtualButtonBehaviour : MonoBehaviour
{
}
