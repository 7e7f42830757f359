/*
 * Shows a full-screen notice in place of the normal GUI: on Awake the common GUI is deactivated
 * and an event is logged, then each OnGUI draws a centered window background, a message and one
 * button. Version.IsUnsupported decides the content: an unsupported-device message with Quit, or a
 * download-basic-version message with Download. Either button quits the application, and Download
 * first opens the default version's site.
 */
using Assets.Scripts.Localization;
using UnityEngine;

public class GuiMenuNotSupportedDevice : UnityBehaviour, Irrelevant.Assets.Scripts.Utils.IGui
{
    public LazyObjects<Texture> MainMenuTextures = new LazyObjects<Texture>(
            "GUI/Textures/Menu3/MenuAlertWindow"
        );
    #region Unity Methods
    public void OnGUI()
    {
        // The skin is only reassigned when it differs from the shared one.
        if (GUI.skin != CommonGameObject.Instance.Skin)
            GUI.skin = CommonGameObject.Instance.Skin;

        this.DrawBackground();
        DrawLabel();
        this.DrawButton();
    }
    #endregion

    protected override void Awake()
    {
        CommonGameObject.Instance.DeactivateGui();
        StoreKitBinding.LogEvent("NotSupportedDevice");
    }

    protected override void Update()
    {
    }

    private static void DrawLabel()
    {
        FontHelper.SetFontSize(FontSize.Pt36);
        string text = Version.IsUnsupported ? LocalizationManager.ToLocalizedString(LocalizationKey.DeviceUnsupported) :
            string.Format("{0}\n\n{1}",
            LocalizationManager.ToLocalizedString(LocalizationKey.DownloadBasicVersion),
            LocalizationManager.ToLocalizedString(LocalizationKey.DownloadBasicVersionDescription));
        var style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.AlmostWhiteColor;
        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 420, 250, 400, 500);
        LabelHelper.GuiLabel(rect, text, style);
    }

    private void DrawBackground()
    {
        var texture = this.MainMenuTextures["GUI/Textures/Menu3/MenuAlertWindow"];
        Rect positionRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, 0, 0);

        //calculate scale factor from screen width height and our texture width/height 
        float scaleFactor = (float)DeviceMultipliers.ScreenWidth / 1024;

        //creat the position rect relative to 0, 0 with the final width/ height  
        positionRect.width = texture.width * scaleFactor;
        positionRect.height = texture.height * scaleFactor;
        //creat the position rect relative to the center of the screen
        positionRect.x = (DeviceMultipliers.ScreenWidth - positionRect.width) / 2;
        positionRect.y = (DeviceMultipliers.ScreenHeight - positionRect.height) / 2;

        // Example: a 2048-wide screen gives scale 2, so a 600-wide texture becomes 1200 wide at x
        // = (2048 - 1200) / 2 = 424.
        GUI.DrawTexture(positionRect, texture);
    }

    private void DrawButton()
    {
        var text = Version.IsUnsupported ? LocalizationManager.ToLocalizedString(LocalizationKey.Quit) : LocalizationManager.ToLocalizedString(LocalizationKey.Download);

        int left = 480;
        int top = 640;
        var texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCentralButton"];
        // The button is centered on x 480 with its bottom 5 above y 640; the click rect extends 10
        // above and below the drawn texture.
        int buttonLeft = 480 - texture.width / 2;
        int buttonTop = 640 - texture.height - 5;
        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, buttonLeft, buttonTop - 10, texture.width, texture.height + 20, left, top);

        // When the component is disabled the button still draws but cannot be clicked.
        if (this.enabled)
        {
            if (ButtonHelper.Button(rect, objects =>
            {
                if (!Version.IsUnsupported)
                    NetworkManager.OpenUrl(Options.GetVersionSite(Assets.Scripts.Device.VersionType.Default));
                Application.Quit();
            }, null, null, null, false, false, null))
            {
                // While Button reports a press, the pushed texture is drawn instead.
                texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCentralButtonPushed"];
            }
        }

        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, buttonLeft, buttonTop, texture.width, texture.height, left, top);
        GUI.DrawTexture(rect, texture);

        var style = new GUIStyle("label") { normal = { textColor = ColorHelper.AlmostWhiteColor }, alignment = TextAnchor.UpperCenter };
        int labelWidth = texture.width;
        int labelLeft = buttonLeft;
        // The label is drawn 9 below the button top, centered across the button's width.
        int labelTop = buttonTop + 9;

        FontHelper.SetFontSize(FontSize.Pt30);
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, labelLeft, labelTop, labelWidth, 100, left, top);
        LabelHelper.GuiLabel(rect, text, style);
    }
}
