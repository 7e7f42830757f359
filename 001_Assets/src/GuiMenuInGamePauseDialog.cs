/// <summary>The sub-screens of the in-game pause (GuiMenuInGamePause.Dialog).</summary>
public enum GuiMenuInGamePauseDialog
{
	SingleplayerOptions,
	SingleplayerComplete,
	MultiplayerPauseStatistics,
	MultiplayerPauseOptions,
	MultiplayerPauseChat,
	MultiplayerPauseRoundResult,
	MultiplayerPauseWaitForRound
}
