using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Network;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

/// <summary>
/// The Menu level's dispatcher: it runs the screen of DialogsHelper.CurrentDialog (its Awake
/// when it opens, then its OnGui and Update every frame, and its Back on Escape), the logo
/// animation, the alerts and the menu camera's turns, and keeps the menu's textures. A dialog
/// whose screen is not in this code is not opened from a screen (GuiMenuCommon.Click), and the
/// menu entered on one shows the main menu.
/// The purchase dialog's other bonuses tab is the daily bonus calendar or the free bonuses
/// (GuiMenuPurchase); the avatar choice is drawn over any dialog while it is shown, and the
/// profile dialog shows it until it closes. While the tournament screen is up, the menu's screen
/// under it is neither drawn nor updated.
/// </summary>
public class GuiMenuManager : MonoBehaviour
{
	public static GuiMenuManager Instance { get; private set; }

	public readonly LazyObjects<Texture> MainMenuTextures = new LazyObjects<Texture>();

	/// <summary>The menu camera, which GuiMenuCameraHelper turns between the dialogs.</summary>
	public GameObject CameraObject;

	private bool isAvatarSelectShown;

	/// <summary>
	/// Opens the screen of the current dialog. A screen may send the player on while it opens
	/// (the hangar sends a pilot without helicopters to the shop); then that dialog opens too.
	/// </summary>
	public void AwakeDialog()
	{
		GameDialog awoken;
		do
		{
			if (!HasScreen(DialogsHelper.CurrentDialog))
			{
				Debug.Log("GuiMenuManager: the " + DialogsHelper.CurrentDialog + " dialog has no screen here; the main menu stays");
				DialogsHelper.CurrentDialog = GameDialog.MainMenu;
			}
			awoken = DialogsHelper.CurrentDialog;
			AwakeScreen(awoken);
		}
		while (DialogsHelper.CurrentDialog != awoken);
	}

	protected void Awake()
	{
		Instance = this;
		PhotonNetworkManager.Connect();
		CommonGameObject common = CommonGameObject.Instance;
		if (common != null)
		{
			common.DeactivateGui();
			DialogsHelper.CurrentDialog = common.MenuToLoadOnAwake;
			common.MenuToLoadOnAwake = GameDialog.MainMenu;
		}
		// The menu scene shows the pilot's helicopter, which the hangar dresses and turns.
		GuiMenuCommon.Helicopter.InitializeHelicopter();
		AwakeDialog();
		// The main menu's tournament news (GuiMenuTournamentNotification) comes with the tournaments.
		GuiTournamentUpdater.LoadServerTime();
		GuiTournamentUpdater.LoadTournaments(null);

		if (common != null && common.NeedToShowTournamentMenuOnAwake)
		{
			common.NeedToShowTournamentMenuOnAwake = false;
			GuiMenuMain.OnTournamentButtonClick(true);
		}
		else if (GuiMenuPurchase.NeedOpenDailyBonus)
		{
			GuiMenuCommon.Draw.GoToDailyBonusPage(null);
		}
	}

	protected void Update()
	{
		GuiMenuCameraHelper.Update();
		AnimationManager.Update();
		bool alertWasUp = AlertHelper.IsActive;
		if (!GuiMenuLoadingLevel.IsShowing)
		{
			UpdateDialog();
		}
		// The alert answers after the screen, and only an alert that was up before it: the screens
		// leave the keys alone while an alert is up, and the key that opened one is not its answer.
		if (alertWasUp)
		{
			AlertHelper.Update();
		}
	}

	private void UpdateDialog()
	{
		if (GuiMenuAvatarSelect.shown)
		{
			if (!isAvatarSelectShown)
			{
				isAvatarSelectShown = true;
				GuiMenuAvatarSelect.Awake();
			}
			if (IsBackPressed())
			{
				GuiMenuAvatarSelect.shown = false;
			}
			return;
		}
		isAvatarSelectShown = false;
		if (GuiTournamentMain.IsShown)
		{
			return;
		}

		if (IsBackPressed())
		{
			BackScreen(DialogsHelper.CurrentDialog);
		}
		UpdateScreen(DialogsHelper.CurrentDialog);
	}

	protected void OnGUI()
	{
		// The loading screen (CommonGameObject) covers the menu while a level loads.
		if (GuiMenuLoadingLevel.IsShowing)
		{
			return;
		}
		if (CommonGameObject.Instance != null && GUI.skin != CommonGameObject.Instance.Skin)
		{
			GUI.skin = CommonGameObject.Instance.Skin;
		}

		if (GuiMenuAvatarSelect.shown)
		{
			GuiMenuAvatarSelect.OnGui();
		}
		else if (!GuiTournamentMain.IsShown)
		{
			DrawScreen(DialogsHelper.CurrentDialog);
		}
		if (DialogsHelper.CurrentDialog == GameDialog.MainMenu)
		{
			AnimationManager.OnGui();
		}
		AlertHelper.OnGui();
	}

	protected void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private static bool IsBackPressed()
	{
		if (AlertHelper.IsActive || AppleControllerInstruction.IsActive)
		{
			return false;
		}
		return Input.GetKeyDown(KeyCode.Escape)
			   || (GameControllerApple.IsConnected && GameControllerApple.IsButtonY)
			   || (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTY));
	}

	private static bool IsDailyBonusPage(GameDialog dialog)
	{
		return dialog == GameDialog.Purchase && GuiMenuPurchase.CurrentTab == GuiMenuPurchase.Tab.OtherBonuses;
	}

	public static bool HasScreen(GameDialog dialog)
	{
		switch (dialog)
		{
			case GameDialog.MainMenu:
			case GameDialog.Helicopter:
			case GameDialog.Armory:
			case GameDialog.Multiplayer:
			case GameDialog.NewServer:
			case GameDialog.Profile:
				return true;
			default:
				return IsDailyBonusPage(dialog);
		}
	}

	private static void AwakeScreen(GameDialog dialog)
	{
		switch (dialog)
		{
			case GameDialog.MainMenu:
				GuiMenuMain.Awake();
				break;
			case GameDialog.Helicopter:
				GuiMenuHangar.Awake();
				break;
			case GameDialog.Armory:
				GuiMenuArmory.Awake();
				break;
			case GameDialog.Multiplayer:
				GuiMenuMultiplayer.Awake();
				break;
			case GameDialog.NewServer:
				GuiMenuNewServer.Awake();
				break;
			case GameDialog.Purchase:
				GuiMenuPurchase.NeedOpenDailyBonus = false;
				GuiMenuPurchase.IsFreeBonusListShown = false;
				GuiMenuDailyBonus.Awake();
				break;
			case GameDialog.Profile:
				GuiMenuAvatarSelect.shown = true;
				break;
		}
	}

	private static void DrawScreen(GameDialog dialog)
	{
		switch (dialog)
		{
			case GameDialog.MainMenu:
				GuiMenuMain.OnGui();
				break;
			case GameDialog.Helicopter:
				GuiMenuHangar.OnGui();
				break;
			case GameDialog.Armory:
				GuiMenuArmory.OnGui();
				break;
			case GameDialog.Multiplayer:
				GuiMenuMultiplayer.OnGui();
				break;
			case GameDialog.NewServer:
				GuiMenuNewServer.OnGui();
				break;
			case GameDialog.Purchase:
				if (IsDailyBonusPage(dialog))
				{
					GuiMenuCommon.Draw.DrawMainTopButton(LocalizationManager.ToLocalizedString(LocalizationKey.Back), BackFromDailyBonus);
					GuiMenuCommon.Draw.DrawTitle(LocalizationManager.ToLocalizedString(LocalizationKey.DailyBonus));
					GuiMenuPurchase.DrawOtherBonuses();
				}
				break;
		}
	}

	private static void UpdateScreen(GameDialog dialog)
	{
		switch (dialog)
		{
			case GameDialog.MainMenu:
				GuiMenuMain.Update();
				break;
			case GameDialog.Helicopter:
				GuiMenuHangar.Update();
				break;
			case GameDialog.Armory:
				GuiMenuArmory.Update();
				break;
			case GameDialog.Multiplayer:
				GuiMenuMultiplayer.Update();
				break;
			case GameDialog.NewServer:
				GuiMenuNewServer.Update();
				break;
			case GameDialog.Profile:
				// The avatar choice has closed (chosen or Escape).
				GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu);
				break;
		}
	}

	private static void BackScreen(GameDialog dialog)
	{
		switch (dialog)
		{
			case GameDialog.Helicopter:
				GuiMenuHangar.Back();
				break;
			case GameDialog.Armory:
				GuiMenuArmory.Back();
				break;
			case GameDialog.Multiplayer:
				GuiMenuMultiplayer.Back();
				break;
			case GameDialog.NewServer:
				GuiMenuNewServer.Back();
				break;
			case GameDialog.Purchase:
				BackFromDailyBonus();
				break;
		}
	}

	private static void BackFromDailyBonus()
	{
		GuiMenuCommon.Click.OnBackClick(null);
	}
}
