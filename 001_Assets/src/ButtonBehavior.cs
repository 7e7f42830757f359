using System;
using UnityEngine;

/// <summary>
/// Put on an NGUI button: turns the OnClick message NGUI sends to a clicked object into the
/// ButtonClickEvent the tournament panels subscribe to.
/// </summary>
public class ButtonBehavior : MonoBehaviour
{
	public event EventHandler ButtonClickEvent;

	private void OnClick()
	{
		EventHandler handler = ButtonClickEvent;
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}
}
