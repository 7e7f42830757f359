using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: what each level holds. There are no scene files; the engine calls BuildLevel as a
/// level loads, and it creates the level's objects with their scripts and connects them, as the
/// level's scene would. An object is made inactive, its scripts' fields are set, and then it is
/// activated, so each script's Awake finds its fields set.
/// The boot level holds the objects kept across levels; PlayerFactory then loads the menu (or
/// the page for devices that cannot run the game), and every later level goes through the
/// Loading level, whose loading screen CommonGameObject draws.
/// </summary>
public static class GameStart
{
	/// <summary>The first level, which the engine loads at start.</summary>
	public const string BootLevel = "Boot";

	/// <summary>The maps have no scenery here: each is taken as this many units from its centre each way.</summary>
	private const float MapHalfSize = 5000f;

	/// <summary>The maps' ceiling, high above the missions' places (the tutorial's bot flies at 150).</summary>
	private const float MapHeight = 600f;

	public static void BuildLevel(string levelName)
	{
		if (levelName == BootLevel)
		{
			BuildBoot();
			return;
		}

		Level level = (Level)Enum.Parse(typeof(Level), levelName);
		switch (level)
		{
			case Level.Menu:
				BuildMenu();
				break;
			case Level.Loading:
				// The loading screen belongs to CommonGameObject, kept from the boot level.
				break;
			case Level.NotSupportedDevice:
				new GameObject("GuiMenuNotSupportedDevice").AddComponent<GuiMenuNotSupportedDevice>();
				break;
			default:
				BuildMap(level);
				break;
		}
	}

	private static void BuildBoot()
	{
		GameObject commonObject = new GameObject("CommonGameObject");
		commonObject.SetActive(false);
		CommonGameObject common = commonObject.AddComponent<CommonGameObject>();
		common.Skin = (GUISkin)Resources.Load("GUI/Skin", typeof(GUISkin));
		commonObject.SetActive(true);

		new GameObject("PlayerFactory").AddComponent<PlayerFactory>();
		new GameObject("StoreKitManager").AddComponent<StoreKitManager>();

		// Run as a tournament's own server when the setting names the game it plays.
		string serverGame = Environment.GetEnvironmentVariable("TOURNAMENT_SERVER_GAME");
		if (!string.IsNullOrEmpty(serverGame))
		{
			AutoLoadedServer.Start(int.Parse(serverGame));
		}
	}

	private static void BuildMenu()
	{
		GameObject cameraObject = CreateCamera();

		GameObject menuObject = new GameObject("GuiMenuManager");
		menuObject.SetActive(false);
		GuiMenuManager menu = menuObject.AddComponent<GuiMenuManager>();
		menu.CameraObject = cameraObject;
		menuObject.SetActive(true);
	}

	private static void BuildMap(Level level)
	{
		GameObject cameraObject = CreateCamera();
		cameraObject.AddComponent<CameraThirdPerson>();
		cameraObject.AddComponent<FrostEffect>();
		new GameObject("GuiManager").AddComponent<GuiManager>();

		GameObject contentObject = new GameObject("GameContent");
		contentObject.SetActive(false);
		GameContent content = contentObject.AddComponent<GameContent>();
		content.Map = level;
		content.MapLimitMin = new Vector3(-MapHalfSize, 0f, -MapHalfSize);
		content.MapLimitMax = new Vector3(MapHalfSize, MapHeight, MapHalfSize);
		content.GuiObject = new GameObject("GameContentGui");
		content.GuiObject.AddComponent<GameContentGui>();
		content.GuiObject.SetActive(false);
		content.HelicopterBasePrefab = LoadPrefab("Objects/Helicopters/Prefabs/HelicopterBasePrefab");
		content.HelicopterAiBasePrefab = LoadPrefab("Objects/Helicopters/Prefabs/HelicopterAiBasePrefab");
		// The other prefab fields (projectiles, explosions, wrecks) are prefabs named as the field.
		foreach (FieldInfo field in typeof(GameContent).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject) && field.GetValue(content) == null)
			{
				field.SetValue(content, LoadPrefab("Prefabs/" + field.Name));
			}
		}
		content._Mission = contentObject.AddComponent<Assets.Scripts.MManager.MMission>();
		contentObject.AddComponent<ProjectileFactory>();
		MissionManager missionManager = contentObject.AddComponent<MissionManager>();
		// Where a mission's bots appear (the defence mission's attackers): a stretch of sky well
		// away from the defended base at (390, 90, -35).
		missionManager.MinBotArea = new Vector3(1500f, 150f, -1000f);
		missionManager.MaxBotArea = new Vector3(2500f, 250f, 1000f);
		contentObject.SetActive(true);
	}

	private static GameObject CreateCamera()
	{
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		return cameraObject;
	}

	private static GameObject LoadPrefab(string path)
	{
		return (GameObject)Resources.Load(path, typeof(GameObject));
	}
}
