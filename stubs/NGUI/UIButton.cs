// Stand-in for NGUI (not available here): a button; a disabled one takes no click (see UICamera.Click).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	private bool buttonEnabled = true;

	public bool isEnabled
	{
		get { return buttonEnabled; }
		set { buttonEnabled = value; }
	}
}
