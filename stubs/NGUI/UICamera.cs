// Stand-in for NGUI (not available here): the camera that turns touches into NGUI events. Nothing is touched
// here; the host or a test delivers a click through Click.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Stand-in hook: clicks the object as NGUI does, sending OnClick to its components. An inactive object,
	/// or one whose UIButton is disabled, takes no click. Returns whether the click was delivered.
	/// </summary>
	public static bool Click(GameObject target)
	{
		if (target == null || !target.activeInHierarchy)
		{
			return false;
		}
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			return false;
		}
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
