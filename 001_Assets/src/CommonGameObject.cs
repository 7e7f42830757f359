using System;
using Assets.Plugins.PushPlugin;
using UnityEngine;

/// <summary>
/// The game's object kept across levels (made in the boot level): the GUI skin, the texture
/// caches shared by the menu and the game and used by the loading screen, the loading screen
/// itself (drawn while the GUI is on: PlayerFactory turns it on when it leaves a level, the
/// level that comes turns it off when it is ready), the player's rank before and after a round,
/// and the flags that one level leaves for the next. Outside the menu it also runs the alerts'
/// timers and keys (the menu runs them itself).
/// </summary>
public class CommonGameObject : MonoBehaviour
{
	/// <summary>Users' Facebook pictures older than this many days are fetched again.</summary>
	private const int FacebookPictureDaysToExpire = 7;

	public static CommonGameObject Instance { get; private set; }

	/// <summary>The command of the push notification that opened the game, if any.</summary>
	public static PushCommand PushNotificationCommand { get; set; }

	public GUISkin Skin;

	public readonly LazyObjects<Texture> MenuAndGameTextures = new LazyObjects<Texture>();

	public readonly LazyObjects<Texture> LoadingLevelTextures = new LazyObjects<Texture>(
		GuiMenuLoadingLevel.BackgroundTexture,
		GuiMenuLoadingLevel.TournamentBackgroundTexture);

	/// <summary>The audio listener that follows the player's helicopter in a map.</summary>
	public GameObject AudioListenerObject;

	public bool IsCalibrated;

	/// <summary>The dialog the menu opens when it loads.</summary>
	public GameDialog MenuToLoadOnAwake;

	/// <summary>The menu opens the tournaments when it loads.</summary>
	public bool NeedToShowTournamentMenuOnAwake;

	/// <summary>A round went well (a new rank or a win): the main menu may ask for a rating.</summary>
	public bool HasPlayedGoodGame;

	public Rank OldRank;

	public Rank NewRank;

	public void ActivateGui()
	{
		GuiMenuLoadingLevel.IsShowing = true;
	}

	public void DeactivateGui()
	{
		GuiMenuLoadingLevel.IsShowing = false;
	}

	/// <summary>Drops the textures that are not needed now and collects the garbage.</summary>
	public void FreeMemory()
	{
		MenuAndGameTextures.Clear(false);
		if (GuiMenuManager.Instance != null)
		{
			GuiMenuManager.Instance.MainMenuTextures.Clear(false);
		}
		GC.Collect();
	}

	protected void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		GameCenterUserFacebookPictureHelper.DeleteAllExpiredFacebookPictures(FacebookPictureDaysToExpire);
	}

	protected void Update()
	{
		if (GuiMenuManager.Instance == null)
		{
			AlertHelper.Update();
		}
	}

	protected void OnGUI()
	{
		if (!GuiMenuLoadingLevel.IsShowing)
		{
			return;
		}
		if (GUI.skin != Skin)
		{
			GUI.skin = Skin;
		}
		GuiMenuLoadingLevel.OnGui();
	}

	protected void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
