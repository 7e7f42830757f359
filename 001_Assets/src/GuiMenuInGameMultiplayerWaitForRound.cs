/*
 * Shows the screen for waiting until the next tournament round: a countdown label, a scrollable
 * list of helicopters whose camera can be watched, and a single Main Menu icon. Update turns a
 * one-shot start time from Options into a local countdown, and OnGui draws from that countdown
 * each frame. The watched helicopter is kept in a static field, so the choice persists across
 * frames. When none is set, the first listed helicopter is picked automatically.
 */
using Assets.Scripts.Localization;
using UnityEngine;
using Irrelevant.Assets.Scripts.GuiMenu;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

public static class GuiMenuInGameMultiplayerWaitForRound
{
    private static Helicopter helicopterToView;
    private static float timeLeftToRoundFinish;
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    public static void Initialize()
    {
        // Only the countdown is reset here; the watched helicopter and the slider position keep
        // their values.
        timeLeftToRoundFinish = 0;
    }

    public static void OnGui()
    {
        DrawTimerToWait();
        DrawListOfHelicoptersToChooseCamera();
        DrawIcons();
    }

    public static void Update()
    {
        slider.Update();
        // Options.NextStartTime is consumed once: it is copied into the countdown and cleared, so
        // only a new positive value restarts the count.
        if (Options.NextStartTime > 0)
        {
            timeLeftToRoundFinish = (float)Options.NextStartTime;
            Options.NextStartTime = 0;
        }

        // Counting stops once the value is at or below 1, so it settles at or just under 1.
        // Unscaled delta time keeps it running even when Time.timeScale is changed.
        if (timeLeftToRoundFinish > 1)
        {
            timeLeftToRoundFinish -= UnityEngine.Time.unscaledDeltaTime;
        }
    }

    private static void DrawIcons()
    {
        var index = 0;
        var count = 1;

        Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"],
            LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(),
            GuiMenuInGamePause.OnMultiplayerMainMenuClick,
            index, count);
    }

    private static void DrawListOfHelicoptersToChooseCamera()
    {
        var helicoptersList = PlayerFactory.GetHelicoptersList();
        var countOfPlayers = helicoptersList.Count;

        if (countOfPlayers <= 0)
        {
            return;
        }

        // On the first draw with any players, the first helicopter is chosen and the camera is
        // pointed at it.
        if (helicopterToView == null)
        {
            helicopterToView = helicoptersList[0];
            GameContent.SetCameraView(helicopterToView);
        }

        var buttonWidth = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"].width / 3;
        var buttonHeight = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"].height * 2 / 3;
        var vertSpace = 5;
        var listCountToView = 8;
        // The viewport holds eight rows, each two-thirds of the tab height plus 5 of spacing.
        // Content height uses the real player count, so scrolling is needed only from nine players
        // up.
        slider.BeginSlider(10, 80, buttonWidth, buttonHeight * listCountToView + vertSpace * listCountToView, 0, 0, 0, 0, buttonWidth, buttonHeight * countOfPlayers + vertSpace * countOfPlayers);

        for (var i = 0; i < countOfPlayers; i++)
        {
            DrawPlayerToView(i, vertSpace);
        }

        slider.EndSlider();
    }

    private static void DrawPlayerToView(int i, int vertSpace)
    {
        // Reads the list again and looks the helicopter up by the row index.
        var helicopter = PlayerFactory.GetHelicoptersList()[i];
        var tabHeight = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"].height * 2 / 3;
        var top = i * (tabHeight + vertSpace);
        
        // Selection is matched by UserOrderNamber, not by object reference.
        var isSelected = helicopterToView.UserOrderNamber == helicopter.UserOrderNamber;
        var tab = isSelected
                      ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabDark"]
                      : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"];

        var box = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, top, tab.width / 3, tab.height * 2 / 3);
        // No click button is made while the slider is moving, so dragging the list does not also
        // pick a camera.
        if (!slider.IsMoving)
        {
            ButtonHelper.Button(box, OnSelectCamera, helicopter);
        }

        if (!isSelected)
        {
            ColorHelper.SetOpacity(0.5f);
        }

        GUI.DrawTexture(box, tab);

        // Opacity is restored right after the tab so that the border and the name are drawn at
        // full opacity.
        ColorHelper.SetOpacity(1.0f);

        if (isSelected)
        {
            GUI.DrawTexture(box, CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabBorder"]);
        }

        var width = 300;
        var height = 100;
        var textTopOffset = 8;
        var text = helicopter.UserName;
        box = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 10, top + textTopOffset, width, height);
        
        var style = StyleHelper.LabelStyle;
        style.normal.textColor = isSelected ? ColorHelper.AlmostWhiteColor : ColorHelper.LightBlueColor;
        LabelHelper.GuiLabel(box, text, style);
    }

    private static void DrawTimerToWait()
    {
        var box = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 1, 960, 200);
        var style = StyleHelper.LabelStyle;
        style.alignment = TextAnchor.UpperCenter;
        style.normal.textColor = ColorHelper.LightBlueColor;
        // The countdown is cast to int, so 12.7 seconds shows as 12.
        var text = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.WaitForNextRound), (int)timeLeftToRoundFinish);
        // At round level 1, the wait text is replaced by the tournament-finished status.
        if (NetworkManager.CurrentTournamentGame.RoundLevel == 1)
        {
            text = LocalizationManager.ToLocalizedString(LocalizationKey.StatusTournamentFinished);
        }
        LabelHelper.GuiLabel(box, text, style);
    }

    private static void OnSelectCamera(object[] objects)
    {
        // objects[0] is the helicopter that DrawPlayerToView passed to ButtonHelper.Button for
        // that row.
        helicopterToView = (Helicopter)objects[0];
        GameContent.SetCameraView(helicopterToView);
    }
}
