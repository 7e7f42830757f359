/*
 * Draws an avatar picker over the main menu window: a localized title, then ten clickable avatar
 * cells, six in the top row and four below. The cell matching the pilot's current avatar gets a
 * frame whose opacity pulses, using static state kept across frames. Clicking a cell stores that
 * avatar number on the pilot profile and clears shown.
 */
using Assets.Scripts.GuiMenu.Utils;
using Assets.Scripts.Localization;
using UnityEngine;

public static class GuiMenuAvatarSelect
{
    private const int LeftNotScaleFrom = 480;
    private const int TopNotScaleFrom = 320;

    private const int CellHeight = 100;
    private const int CellWidth = 100;

    /// <summary>
    /// Frame opacity and its direction (+1 or -1), shared across OnGui calls so the pulse continues
    /// from frame to frame.
    /// </summary>
    private static float opocity;
    public static bool shown = false;
    private static int sign = -1;

    public static void Awake()
    {
    }

    public static void OnGui()
    {
        DrawBox();
        DrawCalendar();
    }

    private static void DrawBox()
    {
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawMainWindow(null);
    }

    private static void DrawCalendar()
    {
        var style = StyleHelper.LabelStyle;
        FontHelper.SetFontSize(FontSize.Pt24);
        style.alignment = TextAnchor.UpperCenter;
        style.normal.textColor = ColorHelper.AlmostWhiteColor;

        var position = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 100, 70, 700, 100, LeftNotScaleFrom,
            TopNotScaleFrom);

        LabelHelper.GuiLabel(position, LocalizationManager.ToLocalizedString(LocalizationKey.ChooseAvatar),
            style);

        var index = 1;
        var i = 0;
        // Row i stays 0 until j reaches 6, so j=1..6 fill row 1 columns 1..6, and j=7..10 land in
        // row 2 columns 1..4.
        for (var j = 1; j <= 10; j++)
        {
            DrawCell(i + 1, j - i*6, index == Profile.Pilot.Avatar, index);
            index++;
            i = j/6;
        }
    }

    private static void DrawCell(int i, int j, bool active, int index)
    {
        var style = StyleHelper.LabelStyle;
        FontHelper.SetFontSize(FontSize.Pt18);
        style.alignment = TextAnchor.UpperCenter;
        var texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/Avatars/a" + index];

        // Cells step 106 units down and 110 across; row 2 column 1 sits at left 150, top 206.
        var top = 100 + CellHeight*(i - 1) + 6 * (i-1);
        var left = 150 + CellWidth * (j - 1) + 10 * (j-1);

        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, CellWidth, CellHeight,
            LeftNotScaleFrom, TopNotScaleFrom);

        GUI.DrawTexture(rect, texture);
        if (active)
        {
            texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/CalendarFrame"];
            // Opacity moves one unit per second of unscaled time, turning down above 1 and up
            // below 0.3, so it pulses even when timeScale is zero.
            opocity += Time.unscaledDeltaTime*sign*1f;
            if (opocity > 1 && sign > 0)
            {
                sign = -1;
            }
            else if (opocity < 0.3 && sign < 0)
            {
                sign = 1;
            }
            ColorHelper.SetOpacity(opocity);
            GUI.DrawTexture(rect, texture);
            ColorHelper.ResetOpacity();
        }

        ButtonHelper.Button(rect, () => { OnChooseAvatar(index); });
    }

    private static void OnChooseAvatar(int index)
    {
        Profile.Pilot.Avatar = index;
        shown = false;
    }
}
