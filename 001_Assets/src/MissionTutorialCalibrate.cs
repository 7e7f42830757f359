/*
 * Teaches the movement controls in timed stages: hold forward, then backward, then rotate one way,
 * then the other, with only the axis being taught unlocked on the player's helicopter. Init locks
 * every axis and, on mobile without known pads, waits for the GUI calibration event before any
 * stage can run; elsewhere calibration is treated as already done. OnUpdate adds up the time the
 * player holds the required axis and calls NextStage, which swaps the label and the glow texture.
 * OnGUI draws the label and pulses the glow. After the last stage all axes are unlocked, the hint
 * images are destroyed and the mission-ended event is raised.
 */
using UnityEngine;

using Assets.Scripts.NotificationCenter;
using Assets.Scripts.NotificationCenter.Data;
using Assets.Scripts.NotificationCenter.Message.Twitter;
using Assets.Scripts.NotificationCenter.Message.Facebook;

using Assets.Scripts.Utils.Facebook;
using Irrelevant.Assets.Scripts.Utils.Twitter;

public class MissionTutorialCalibrate : MissionStateBase
{
    /// <summary>
    /// Passed once to ShowLearningGUIElements in Init.
    /// </summary>
    private const int MissionStage = 1;
    /// <summary>
    /// An axis must reach at least this value, or at most its negative, for the hold time to count.
    /// </summary>
    private const float AxisTtreshold = 0.3f;
    /// <summary>
    /// Seconds of unscaled time the axis must be held, summed over every frame spent past the
    /// threshold.
    /// </summary>
    private const float TimeTtreshold = 1.5f;

    /// <summary>
    /// 0 forward, 1 backward, 2 rotation at or below -0.3, 3 rotation at or above 0.3, and 4
    /// finishing; advanced only by NextStage.
    /// </summary>
    private int stage;
    /// <summary>
    /// Only counts up, and is reset to zero by NextStage, so letting go of the axis pauses the
    /// count rather than restarting it.
    /// </summary>
    private float dirAmount;
    /// <summary>
    /// While false, OnUpdate runs no stage and OnGUI draws only the label, so nothing moves before
    /// calibration.
    /// </summary>
    private bool isCalibrated;
    private bool isCurrentMission;

    private GuiImage outerGlow;
    private GuiImage tutorialImage;
    GuiButton calibrateButton;
    private Rect outerGlowRect;
    private Color outerGlowColor;

    
    /// <summary>
    /// Starts at 1, so this glow brightens first from its initial 0.75 alpha.
    /// </summary>
    private int sign = 1;
    private float glowSpeed = 1.0f;

    private GUIContent labelContent = new GUIContent();
    private Rect labeTextRect;
    private bool animateLabelSlide;

    private GuiImage fingerImage;
    private float forceAnimateHeight;

    public MissionTutorialCalibrate()
    {
    }

    /// <summary>
    /// Every axis is locked first; only the forward axis is unlocked once calibration is done,
    /// either at once on desktop or in OnCalibrated on mobile.
    /// </summary>
    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        PlayerFactory.GetMineHelicopter().ControlAxis.LockAllAxes(true);

        if (Version.IsMobileOs)
        {
            // Mobile without known pads subscribes to the calibration event and shows a finger
            // image until it fires.
            if (!JoystickGameController.IsHasKnowPads)
            {
                isCalibrated = false;
                GuiManager.Instance.OnCalibrate += OnCalibrated;
                labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialCalibate);
                InitCalibrateFinger();
            }
            else
            {
                // With known pads, calibration is completed immediately by calling the handler
                // directly, with no sender or arguments.
                OnCalibrated(null, null);
            }
        }
        else
        {
            isCalibrated = true;
            // Desktop shows the key images and glow at once, since it skips calibration.
            InitGuiTextures();
            PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(Irrelevant.Assets.Resources.Objects.Helicopters.Scripts.HelicopterControlAxis.AxisLock.ForwardAxis);
            labelContent.text = JoystickGameController.IsHasKnowPads ?
                Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialLeftStickForward) :
                Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialKeyboardForward);
        }

        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
        
        isCurrentMission = true;

        GuiManager.Instance.ShowLearningGUIElements(MissionStage);
    }

    /// <summary>
    /// Example: with the forward axis at 0.5 for 1.5 s of unscaled time in total, even across
    /// separate holds, stage 0 ends and the next frame starts checking backward.
    /// </summary>
    public override void OnUpdate()
    {
        if (!isCurrentMission)
            return;
        
        if (isCalibrated)
        {
            if (stage == 0)
            {
                if (GuiManager.Instance.GetAxisZ(true) >= AxisTtreshold)
                {
                    dirAmount += Time.unscaledDeltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    NextStage();
                }
            }
            else if (stage == 1)
            {
                if (GuiManager.Instance.GetAxisZ(true) <= -AxisTtreshold)
                {
                    dirAmount += Time.unscaledDeltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    NextStage();

                    // After backward is learned, the axes are locked again and only rotation is
                    // unlocked for stages 2 and 3.
                    PlayerFactory.GetMineHelicopter().ControlAxis.LockAllAxes(true);
                    PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(Irrelevant.Assets.Resources.Objects.Helicopters.Scripts.HelicopterControlAxis.AxisLock.RotationAxis);
                }
            }
            else if (stage == 2)
            {
                if (GuiManager.Instance.GetAxisRotation() <= -AxisTtreshold)
                {
                    dirAmount += Time.unscaledDeltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    NextStage();
                }
            }
            else if (stage == 3)
            {
                if (GuiManager.Instance.GetAxisRotation() >= AxisTtreshold)
                {
                    dirAmount += Time.unscaledDeltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    NextStage();
                }
            }
            else if (stage == 4)
            {
                // Stage 4 is reached on the update after stage 3 completes; it frees all axes and
                // ends the mission.
                PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAllAxes();
               
                isCurrentMission = false;

                // The hint images exist wherever InitGuiTextures ran, a desktop with a pad included.
                if (outerGlow != null)
                {
                    GameObject.Destroy(outerGlow.gameObject);
                    // tutorialImage is created in the same InitGuiTextures call as outerGlow, so
                    // testing outerGlow is enough.
                    GameObject.Destroy(tutorialImage.gameObject);
                }

                OnMissionStateEnded(System.EventArgs.Empty);
            }
        }
        
    }
    
    /// <summary>
    /// Before calibration only the label is drawn; the glow pulses only without known pads.
    /// </summary>
    public override void OnGUI()
    {
        if (!isCurrentMission)
            return;

        if (animateLabelSlide)
            animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
        GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);

        if (!isCalibrated)
            return;
        if (!JoystickGameController.IsHasKnowPads)
            UpdateGlow();
    }

    #region Private Methods

    /// <summary>
    /// Resetting dirAmount here makes each stage need its own full 1.5 s hold. Stages 1 to 3
    /// restart the label slide and set the text for the platform and controller; stage 4 changes
    /// nothing here.
    /// </summary>
    private void NextStage()
    {
        stage++;
        dirAmount = 0.0f;
        if (stage == 1)
        {
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
            if (Version.IsMobileOs)
            {
                if (JoystickGameController.IsHasKnowPads)
                {
                    labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialLeftStickBackward);
                }
                else
                {
                    labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialAccelerometrBackward);
                    // The glow exists here because OnCalibrated ran InitGuiTextures before any
                    // stage could advance.
                    outerGlow.SetTexture((Texture2D)Resources.Load("Objects/Missions/Textures/1 study new glow b"));//back glow
                }
            }
            else
            {
                labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialKeyboardBackward);
                // Desktop always created the glow in Init, whether or not pads are known.
                outerGlow.SetTexture((Texture2D)Resources.Load("Textures/learning_forw_back_left_right_glow_s"));//back glow
            }
        }
        else if (stage == 2)
        {
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
            if (Version.IsMobileOs)
            {
                if (JoystickGameController.IsHasKnowPads)
                {
                    labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialLeftStickLeft);
                }
                else
                {
                    labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialAccelerometrLeft);
                    outerGlow.SetTexture((Texture2D)Resources.Load("Objects/Missions/Textures/1 study new glow l"));//left glow
                }
            }
            else
            {
                labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialKeyboardLeft);
                outerGlow.SetTexture((Texture2D)Resources.Load("Textures/learning_forw_back_left_right_glow_left"));//left glow
            }
        }
        else if (stage == 3)
        {
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
            if (Version.IsMobileOs)
            {
                if (JoystickGameController.IsHasKnowPads)
                {
                    labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialRightStickRight);
                }
                else
                {
                    labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialAccelerometrRight);
                    outerGlow.SetTexture((Texture2D)Resources.Load("Objects/Missions/Textures/1 study new glow r"));//right glow
                }
            }
            else
            {
                labelContent.text = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialKeyboardRight);
                outerGlow.SetTexture((Texture2D)Resources.Load("Textures/learning_forw_back_left_right_glow_right"));//right glow
            }
        }
    }

    /// <summary>
    /// Creates the direction image and its glow at a mobile or desktop texture, starting the glow
    /// alpha at 0.75.
    /// </summary>
    private void InitGuiTextures()
    {
        string texturePath = string.Empty;
        if (Version.IsMobileOs)
        {
            texturePath = "Objects/Missions/Textures/1 study new";// Mobile
        }
        else
        {
            texturePath = "Textures/learning_forw_back_left_right"; // PC
        }

        GuiManager.Instance.InitGuiElement<GuiImage>(out tutorialImage, MissionDescriptionTutorial.InitTutorialImageParams(texturePath));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref tutorialImage, new Vector2(-1.0f, -1.0f));

        outerGlowColor = new Color(1.0f, 1.0f, 0.25f, 0.75f);

        if (Version.IsMobileOs)
        {
            texturePath = "Objects/Missions/Textures/1 study new glow f";// Mobile
        }
        else
        {
            texturePath = "Textures/learning_forw_back_left_right_glow_w"; // PC
        }
        GuiManager.Instance.InitGuiElement<GuiImage>(out outerGlow, MissionDescriptionTutorial.InitTutorialImageParams(texturePath, outerGlowColor));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref outerGlow, new Vector2(-1.0f, -1.0f));
    }

    /// <summary>
    /// From 0.75 the alpha rises above 1.0 in about 0.25 s, falls below 0.3 in about 0.7 s, then
    /// climbs again, at one unit per second of unscaled time.
    /// </summary>
    private void UpdateGlow()
    {
        outerGlowColor.a += Time.unscaledDeltaTime * sign * glowSpeed;
        if (outerGlowColor.a > 1.0f && sign > 0) { sign = -1; } // light
        else if (outerGlowColor.a < 0.3 && sign < 0) { sign = 1; }

        outerGlow.SetTextureColor(outerGlowColor);
    }

    /// <summary>
    /// Shows the finger hint during mobile calibration; OnCalibrated destroys it afterwards.
    /// </summary>
    private void InitCalibrateFinger()
    {
        Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters initParams = new Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters()
        {
            TexturePath = "Textures/learning_motiongesture_finger",
            TextuteColor = Color.white,
            Position = new Vector2(-68.0f, -48.5f),
            Align = new Vector2(1.0f, 1.0f),
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out fingerImage, initParams);
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref fingerImage, new Vector2(1.0f, -1.0f));
    }

    /// <summary>
    /// Marks calibration done, frees only the forward axis for stage 0, and unsubscribes, so the
    /// event drives it once.
    /// </summary>
    private void OnCalibrated(object sender, System.EventArgs e)
    {
        isCalibrated = true;
        PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(Irrelevant.Assets.Resources.Objects.Helicopters.Scripts.HelicopterControlAxis.AxisLock.ForwardAxis);
        GuiManager.Instance.OnCalibrate -= OnCalibrated;

        labelContent.text = JoystickGameController.IsHasKnowPads ?
                Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialLeftStickForward) :
        	    Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TutorialAccelerometrForward);
        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

        // With known pads no direction images are created, so OnUpdate and NextStage must not rely
        // on them on that path.
        if (!JoystickGameController.IsHasKnowPads)
        {
            InitGuiTextures();
        }

        if (Version.IsMobileOs)
        {
            // The finger image exists only on the mobile path that subscribed to calibration; on
            // the path with pads it was never created.
            if (fingerImage != null) { GameObject.Destroy(fingerImage.gameObject); }
        }
    }

    #endregion
}
