using System;
using UnityEngine;

/// <summary>
/// The tournament screens' message box: a text with OK, or a question with Yes and No. The
/// answer closes it and runs the action given for OK or Yes.
/// </summary>
public class GuiTournamentMessage : MonoBehaviour
{
	private static GuiTournamentMessage instance;

	private Action onAccept;

	public static GuiTournamentMessage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("GuiTournamentMessage").AddComponent<GuiTournamentMessage>();
				instance.gameObject.SetActive(false);
			}
			return instance;
		}
	}

	/// <summary>
	/// The text shown.
	/// </summary>
	public string Text { get; private set; }

	public void ShowOk(string message)
	{
		ShowOk(message, null);
	}

	public void ShowOk(string message, Action onOk)
	{
		Show(message, onOk);
	}

	public void ShowYesNo(string message, Action onYes)
	{
		Show(message, onYes);
	}

	/// <summary>
	/// The player's answer: OK or Yes (accept), or No.
	/// </summary>
	public void Answer(bool accept)
	{
		Action action = onAccept;
		onAccept = null;
		gameObject.SetActive(false);
		if (accept && action != null)
		{
			action();
		}
	}

	private void Show(string message, Action onAccepted)
	{
		Text = message;
		onAccept = onAccepted;
		gameObject.SetActive(true);
	}
}
