using System;
using Assets.Scripts.Localization;
using UnityEngine;

/// <summary>
/// The tournament screens' message box (NGUI, prefab "GUI/Prefabs/Tournament Message"): a text
/// with OK, or a question with Yes and No. The answer closes it and runs the action given for OK
/// or Yes.
/// </summary>
public class GuiTournamentMessage : MonoBehaviour
{
	private const string MessagePrefab = "GUI/Prefabs/Tournament Message";

	private static GuiTournamentMessage instance;

	private Action onAccept;

	public static GuiTournamentMessage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = ((GameObject)Instantiate(Resources.Load(MessagePrefab))).GetComponent<GuiTournamentMessage>();
				instance.name = "Tournament Message";
				instance.gameObject.SetActive(false);
			}
			return instance;
		}
	}

	public void ShowOk(string message)
	{
		ShowOk(message, null);
	}

	public void ShowOk(string message, Action onOk)
	{
		Show(message, onOk, false);
	}

	public void ShowYesNo(string message, Action onYes)
	{
		Show(message, onYes, true);
	}

	protected void Awake()
	{
		AddButton("Button Ok", LocalizationKey.Ok, true);
		AddButton("Button Yes", LocalizationKey.Yes, true);
		AddButton("Button No", LocalizationKey.No, false);
	}

	private void AddButton(string path, LocalizationKey text, bool accept)
	{
		Transform button = transform.FindChild(path);
		GuiTournamentLocalizer.LocalizeLabel(button.FindChild("Label").GetComponent<UILabel>(), text);
		button.GetComponent<ButtonBehavior>().ButtonClickEvent += delegate { Answer(accept); };
	}

	/// <summary>
	/// The player's answer: OK or Yes (accept), or No.
	/// </summary>
	private void Answer(bool accept)
	{
		Action action = onAccept;
		onAccept = null;
		gameObject.SetActive(false);
		if (accept && action != null)
		{
			action();
		}
	}

	private void Show(string message, Action onAccepted, bool isQuestion)
	{
		GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Label Text").GetComponent<UILabel>(), message);
		transform.FindChild("Button Ok").gameObject.SetActive(!isQuestion);
		transform.FindChild("Button Yes").gameObject.SetActive(isQuestion);
		transform.FindChild("Button No").gameObject.SetActive(isQuestion);
		onAccept = onAccepted;
		gameObject.SetActive(true);
	}
}
