using System.Collections.Generic;

/// <summary>
/// The dialog the player is in, and the way back. Each dialog opened is added to a history; a
/// dialog opened again cuts the history back to it, and the main menu and the game start it
/// anew. PopLastDialog drops the current dialog from the history and gives the one before it,
/// which the caller then opens.
/// </summary>
public static class DialogsHelper
{
	private static readonly List<GameDialog> history = new List<GameDialog> { GameDialog.MainMenu };
	private static GameDialog currentDialog = GameDialog.MainMenu;

	public static GameDialog CurrentDialog
	{
		get { return currentDialog; }
		set
		{
			currentDialog = value;
			if (value == GameDialog.MainMenu || value == GameDialog.Game)
			{
				history.Clear();
			}
			int index = history.LastIndexOf(value);
			if (index >= 0)
			{
				history.RemoveRange(index + 1, history.Count - index - 1);
			}
			else
			{
				history.Add(value);
			}
		}
	}

	/// <summary>True while a level is played (not in the menus).</summary>
	public static bool IsInGame
	{
		get { return currentDialog == GameDialog.Game; }
	}

	/// <summary>
	/// The design height's middle: the menus scale their vertical positions around it.
	/// </summary>
	public static int MenuVerticalCenter
	{
		get { return DeviceMultipliers.DefaultHeight / 2; }
	}

	/// <summary>
	/// Drops the last dialog of the history and returns the one before it (the main menu when
	/// there is none).
	/// </summary>
	public static GameDialog PopLastDialog()
	{
		if (history.Count > 0)
		{
			history.RemoveAt(history.Count - 1);
		}
		return history.Count > 0 ? history[history.Count - 1] : GameDialog.MainMenu;
	}
}
