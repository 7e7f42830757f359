using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

/// <summary>
/// The tutorial: first the movement lesson (MissionTutorialCalibrate), then the shooting lesson
/// (MissionTutorialBot); it is won when the shooting lesson ends. It also holds the lessons'
/// shared GUI: the text box that slides open at the top of the screen, and the hint pictures.
/// </summary>
public class MissionDescriptionTutorial : MissionDescriptionBase
{
	/// <summary>
	/// The style of the lessons' text box.
	/// </summary>
	public static GUIStyle textAreaStyle = CreateTextAreaStyle();

	/// <summary>
	/// The lessons are laid out for one map; the first map of the menu's list is used.
	/// </summary>
	private const Level TutorialLevel = Level.MexicanGulf;

	/// <summary>
	/// The text box spans this share of the screen's width, centred, this share of the height
	/// below the top.
	/// </summary>
	private const float MessageWidthShare = 0.6f;
	private const float MessageTopShare = 0.05f;

	/// <summary>
	/// Seconds the text box takes to slide fully open.
	/// </summary>
	private const float MessageSlideSeconds = 0.5f;

	public override string Key
	{
		get { return "Tutorial"; }
	}

	public override Level Level
	{
		get { return TutorialLevel; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTutorial); }
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTutorialDescription); }
	}

	/// <summary>
	/// Closes the text box to its place at the top of the screen, ready to slide open for a new
	/// text.
	/// </summary>
	public static void ReinitGUIMessage(ref Rect rect, ref bool animate, ref float height)
	{
		float width = Screen.width * MessageWidthShare;
		rect = new Rect((Screen.width - width) / 2f, Screen.height * MessageTopShare, width, 0f);
		height = 0f;
		animate = true;
	}

	/// <summary>
	/// Opens the text box a step further, towards the height its text needs. Returns whether it
	/// is still opening.
	/// </summary>
	public static bool AnimateGUIMessageSlide(ref Rect rect, ref GUIContent content, ref float height)
	{
		float fullHeight = textAreaStyle.CalcHeight(content, rect.width);
		height += fullHeight / MessageSlideSeconds * Time.unscaledDeltaTime;
		bool isOpening = height < fullHeight;
		if (!isOpening)
		{
			height = fullHeight;
		}

		rect.height = height;
		return isOpening;
	}

	/// <summary>
	/// A hint picture in the middle of the screen, shown as it is drawn.
	/// </summary>
	public static GuiElementInitParameters InitTutorialImageParams(string texturePath)
	{
		return new GuiElementInitParameters { TexturePath = texturePath };
	}

	/// <summary>
	/// A hint picture in the middle of the screen, tinted with the colour.
	/// </summary>
	public static GuiElementInitParameters InitTutorialImageParams(string texturePath, Color color)
	{
		return new GuiElementInitParameters { TexturePath = texturePath, TextuteColor = color };
	}

	/// <summary>
	/// Moves the picture by the given multiples of its own width and height (y up): (-1, -1) puts
	/// it one picture to the left and one below.
	/// </summary>
	public static void MoveGUITextureRealativeItself(ref GuiImage image, Vector2 sizes)
	{
		Rect inset = image.PixelInset;
		inset.x += sizes.x * inset.width;
		inset.y += sizes.y * inset.height;
		image.PixelInset = inset;
	}

	protected override MissionStateBase[] CreateMissionStates()
	{
		return new MissionStateBase[] { new MissionTutorialCalibrate(), new MissionTutorialBot() };
	}

	private static GUIStyle CreateTextAreaStyle()
	{
		GUIStyle style = new GUIStyle();
		style.wordWrap = true;
		style.alignment = TextAnchor.UpperCenter;
		style.normal.textColor = Color.white;
		return style;
	}
}
