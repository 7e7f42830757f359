using UnityEngine;

/// <summary>
/// The in-game chat's members that the pause screens and the game call. The chat screen itself
/// (its message list, typing and sending) is not in this code, so it draws nothing. The pause
/// between two sent messages counts down; no message is sent without the screen, so it stays 0.
/// </summary>
public static class GuiMenuInGameMultiplayerChat
{
	private static float timeLeftToSendMessage;

	public static void Awake()
	{
	}

	public static void OnGui()
	{
	}

	public static void Update()
	{
	}

	/// <summary>The page's pad and keyboard selection (none without the page).</summary>
	public static void SetSelectedIndexToDefault()
	{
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
}
