// Stand-in for NGUI (not available here): lets the player drag an object; no dragging happens here, the
// component only holds whether it is enabled.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
}
