// Stand-in for NGUI (not available here): the base of the drawn elements. Nothing is drawn; the element holds
// what it would show, and its size is its transform's scale, as in NGUI 2.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Transform cachedTransform
	{
		get { return transform; }
	}
}
