using System;
using Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	public static partial class GuiMenuCommon
	{
		/// <summary>
		/// Switching between menu dialogs. The menu camera turns towards the next dialog while the
		/// delay runs; then the dialog becomes DialogsHelper.CurrentDialog and GuiMenuManager wakes
		/// it. A request for the dialog already on its way is ignored (screens may ask every
		/// frame); a request for another dialog replaces it.
		/// </summary>
		public static class Click
		{
			/// <summary>The camera turn of the menus, as the main menu's own buttons use.</summary>
			private const float DefaultDelay = 0.3f;

			private static bool hasPendingDialog;
			private static GameDialog pendingDialog;
			private static int requestNumber;

			public static void OnNextDialogClick(GameDialog dialog)
			{
				OnNextDialogClick(dialog, DefaultDelay);
			}

			/// <summary>As a click handler: the dialog, then optionally the delay in seconds.</summary>
			public static void OnNextDialogClick(object[] parameters)
			{
				GameDialog dialog = (GameDialog)parameters[0];
				float delay = parameters.Length > 1 ? Convert.ToSingle(parameters[1]) : DefaultDelay;
				OnNextDialogClick(dialog, delay);
			}

			public static void OnNextDialogClick(GameDialog dialog, float delay)
			{
				if (hasPendingDialog && pendingDialog == dialog)
				{
					return;
				}
				// A dialog whose screen is not in this code leaves the player on the open one, as it
				// was: the main menu's logo and banner, faded out by the button, come back.
				if (GuiMenuManager.Instance != null && !GuiMenuManager.HasScreen(dialog))
				{
					if (DialogsHelper.CurrentDialog == GameDialog.MainMenu && (AnimationManager.animationPhaseLogo == AnimationManager.AnimationPhaseLogo.LogoFadeOut
						|| AnimationManager.animationPhaseLogo == AnimationManager.AnimationPhaseLogo.NotVisible))
					{
						AnimationManager.LogoFadeIn();
					}
					return;
				}

				requestNumber++;
				if (GuiMenuManager.Instance != null)
				{
					GuiMenuCameraHelper.AnimateCameraRotationTo(dialog, delay);
				}

				if (delay <= 0)
				{
					hasPendingDialog = false;
					SwitchDialog(dialog);
					return;
				}

				hasPendingDialog = true;
				pendingDialog = dialog;
				int request = requestNumber;
				DelayHelper.Add(delay, delegate(object[] delayParameters)
				{
					if (request == requestNumber)
					{
						hasPendingDialog = false;
						SwitchDialog(dialog);
					}
				}, null);
			}

			/// <summary>Back to the dialog that was shown before the current one.</summary>
			public static void OnBackClick(object[] parameters)
			{
				OnNextDialogClick(DialogsHelper.PopLastDialog(), DefaultDelay);
			}

			/// <summary>Opens the game's page in the store of this edition, where it can be rated.</summary>
			public static void GoToRateApplicationPage()
			{
				NetworkManager.OpenUrl(Options.GetVersionSite(Options.GameVersionTypeByBundle));
			}

			private static void SwitchDialog(GameDialog dialog)
			{
				DialogsHelper.CurrentDialog = dialog;
				if (GuiMenuManager.Instance != null)
				{
					GuiMenuManager.Instance.AwakeDialog();
				}
			}
		}
	}
}
