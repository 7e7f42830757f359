using System;
using Assets.Scripts.GuiMenu.Tools;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

/// <summary>
/// The menus' click areas. A button is an invisible GUI.Button over a rectangle (a texture can
/// be drawn in it); when GUI.Button answers true the handler is called and Button returns true.
/// While an alert is shown only the alert's own buttons (isAlertButton) take clicks, so the
/// screen under the alert does not react. While AlertHelper asks for it, the click area grows
/// by ExtendedRegion design units on every side. A button with a title marks the "new" badge
/// of that name as seen (see GuiMenuCommon.Draw.DrawNewIcon).
/// </summary>
public static class ButtonHelper
{
	private const int ExtendedRegion = 20;

	public static bool Button(Rect rect, Delegates.DelegateWithManyParameters onClick, params object[] parameters)
	{
		return Button(rect, onClick, parameters, null, null, true, false, null);
	}

	public static bool Button(Rect rect, Delegates.DelegateWithManyParameters onClick, object[] parameters,
							  Texture texture, Texture texturePressed, bool playSound, bool isAlertButton, string title)
	{
		if (!DoButton(rect, texture, texturePressed, isAlertButton, title))
		{
			return false;
		}

		if (playSound)
		{
			GuiMenuCommon.Audio.OnClick();
		}
		if (onClick != null)
		{
			onClick(parameters);
		}
		return true;
	}

	public static bool Button(Rect rect, Action onClick, Texture texture = null, Texture texturePressed = null,
							  bool playSound = true, bool isAlertButton = false, string title = null)
	{
		if (!DoButton(rect, texture, texturePressed, isAlertButton, title))
		{
			return false;
		}

		if (playSound)
		{
			GuiMenuCommon.Audio.OnClick();
		}
		if (onClick != null)
		{
			onClick();
		}
		return true;
	}

	/// <summary>A button covering a whole icon cell, with the usual click sound.</summary>
	public static bool FullScreenButton(Rect rect, Delegates.DelegateWithManyParameters onClick, object[] parameters)
	{
		return Button(rect, onClick, parameters, null, null, true, false, null);
	}

	private static bool DoButton(Rect rect, Texture texture, Texture texturePressed, bool isAlertButton, string title)
	{
		Rect clickRect = rect;
		if (AlertHelper.NeedToExtendButtonRegion)
		{
			float extension = ExtendedRegion * DeviceMultipliers.SizeMultiplier;
			clickRect = new Rect(rect.x - extension, rect.y - extension, rect.width + extension * 2, rect.height + extension * 2);
		}

		bool wasEnabled = GUI.enabled;
		if (AlertHelper.IsActive && !isAlertButton)
		{
			GUI.enabled = false;
		}
		bool clicked = GUI.Button(clickRect, title ?? string.Empty, GUIStyle.none);
		GUI.enabled = wasEnabled;

		Texture shown = clicked && texturePressed != null ? texturePressed : texture;
		if (shown != null)
		{
			GUI.DrawTexture(rect, shown);
		}

		if (clicked && !string.IsNullOrEmpty(title))
		{
			GuiMenuCommon.Draw.MarkNewIconSeen(title);
		}
		return clicked;
	}
}
