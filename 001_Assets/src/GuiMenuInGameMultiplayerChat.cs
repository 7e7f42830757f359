using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

/// <summary>
/// The chat page of the multiplayer pause: the round's last messages (GameContent's chat), a
/// field for the player's message, sent with Ok or Enter through the RPC relay to every player,
/// and the pause's icon row. After a message the next one waits a short pause.
/// </summary>
public static class GuiMenuInGameMultiplayerChat
{
	private const float SendMessagePause = 2f;
	private const int MessagesShown = 8;
	private const int LineHeight = 40;
	private const string FieldName = "ChatMessage";

	private static float timeLeftToSendMessage;
	private static string message = string.Empty;
	private static int selectedIndex = 1;

	public static void Awake()
	{
		message = string.Empty;
	}

	public static void OnGui()
	{
		GUIStyle style = StyleHelper.LabelStyle;
		var messages = GameContent.Instance.ChatMessages;
		var first = Mathf.Max(0, messages.Count - MessagesShown);
		for (var i = first; i < messages.Count; i++)
		{
			var helicopter = PlayerFactory.GetHelicopter(messages[i].UserId);
			style.normal.textColor = GuiColorManager.GetColorById(messages[i].UserId);
			var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft, 71 + (i - first) * LineHeight, 730, LineHeight);
			LabelHelper.GuiLabel(rect, (helicopter != null ? helicopter.UserName + ": " : string.Empty) + messages[i].Message, style);
		}

		GUI.FocusControl(FieldName);
		GUI.SetNextControlName(FieldName);
		message = GUI.TextField(RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft, 420, 520, 60), message);
		GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Ok), OnSendClick, 645, 420, 0, 0, true);
		GuiMenuInGameMultiplayerStatistics.DrawIcons(ref selectedIndex);
	}

	public static void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			OnSendClick(null);
		}
	}

	/// <summary>The chat icon is highlighted when the page opens.</summary>
	public static void SetSelectedIndexToDefault()
	{
		selectedIndex = 1;
	}

	public static void HideKeyboard()
	{
		IphoneKeyboardHelper.HideKeyboard();
	}

	/// <summary>Counts down the pause before the next message may be sent (unscaled time).</summary>
	public static void UpdateChatSendMessageTimer()
	{
		if (timeLeftToSendMessage > 0f)
		{
			timeLeftToSendMessage = Mathf.Max(0f, timeLeftToSendMessage - Time.unscaledDeltaTime);
		}
	}

	private static void OnSendClick(object[] parameters)
	{
		var text = message.Trim();
		if (text.Length == 0 || timeLeftToSendMessage > 0f)
		{
			return;
		}
		PlayerFactory.SendChatMessage(text);
		message = string.Empty;
		timeLeftToSendMessage = SendMessagePause;
	}
}
