/*
 * Runs a three-step weapons tutorial against one enemy helicopter, advancing only when the player
 * hits it with a bullet, then a rocket, then an auto-aiming rocket, in that order. Init sets the
 * first prompt, picks a hint image for the platform and controller, and spawns the bot, whose hit
 * event drives OnBotHit. OnBotHit holds the step counter, swaps the localized label and hint image
 * at each step, and on the last step destroys its images and raises the mission-ended event. OnGUI
 * draws the sliding label and pulses the glow image each pass while the mission is current.
 */
using UnityEngine;

using Assets.Scripts.NotificationCenter.Data;
using Assets.Scripts.NotificationCenter;

public class MissionTutorialBot : MissionStateBase
{
    #region Private Variables
    
    /// <summary>
    /// The enemy spawned by InitEnemyHelicopter; its HelicopterHit event is the only thing that
    /// moves the tutorial forward.
    /// </summary>
    private HelicopterAI bot;
    /// <summary>
    /// Step counter: 0 waits for a bullet hit, 1 for a rocket, 2 for an auto-aiming rocket, and 3
    /// means finished; OnBotHit is the only place it changes.
    /// </summary>
    private int state;
    private GUIContent labelContent = new GUIContent();
    private Rect labeTextRect;
    private bool animateLabelSlide;
    private float forceAnimateHeight;
    /// <summary>
    /// Set true at the end of Init and false on the final hit, so OnGUI stops drawing once the
    /// mission has ended.
    /// </summary>
    private bool isCurrentMission;

    /// <summary>
    /// Holds whichever hint is shown: an arrow image on mobile without known pads, or a
    /// mouse-button image on desktop; stays null on the other paths.
    /// </summary>
    private GuiImage image;
    private GuiImage tutorialImage;

    /// <summary>
    /// Its alpha is animated by UpdateButtonGlowGUI, starting from the 0.75 set in
    /// InitAppleJoysticButton.
    /// </summary>
    private Color outerGlowColor;
    private GuiImage outerGlow;

    /// <summary>
    /// Direction of the alpha change; starting at -1 makes the glow fade first.
    /// </summary>
    private int sign = -1;
    private float glowSpeed = 1.0f;

    #endregion

    #region Public Method

    public MissionTutorialBot()
    {
    }

    /// <summary>
    /// Each label is chosen by whether known pads are present, and ReinitGUIMessage runs after the
    /// text is set, so the slide-in is restarted for the new prompt.
    /// </summary>
    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        state = 0;

        labelContent.text = JoystickGameController.IsHasKnowPads ?
                Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LearningBulletEnemyJoystick) :
                Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LearningBulletEnemy);

        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

        // Mobile with an Apple controller gets button images, mobile without a controller or known
        // pads gets an arrow, mobile with known pads gets no image, and desktop gets the mouse
        // image.
        if (Version.IsMobileOs)
        {
            if (Assets.Scripts.Utils.GameControllerApple.IsConnected)
            {
                InitAppleJoysticButton();
            }
            else
            {
                if (!JoystickGameController.IsHasKnowPads)
                {
                    InitArrowBullet();
                }
            }
        }
        else
        {
            InitTextureBullet();
        }

        isCurrentMission = true;

        // Spawning the bot after the hint setup means its hits always find the images already in
        // place.
        InitEnemyHelicopter();
    }

    /// <summary>
    /// The only method that creates outerGlow and tutorialImage, so later steps test outerGlow for
    /// null to know whether this path was taken.
    /// </summary>
    private void InitAppleJoysticButton() {
        string textPath = "Textures/apple_joystick_right";
        GuiManager.Instance.InitGuiElement<GuiImage>(out tutorialImage, MissionDescriptionTutorial.InitTutorialImageParams(textPath));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref tutorialImage, new Vector2(-10.5f, -1.0f));


        outerGlowColor = new Color(1.0f, 1.0f, 0.25f, 0.75f);

        textPath = "Textures/apple_joystick_button2";
        GuiManager.Instance.InitGuiElement<GuiImage>(out outerGlow, MissionDescriptionTutorial.InitTutorialImageParams(textPath, outerGlowColor));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref outerGlow, new Vector2(-41.76f, -5.65f));
    }

    /// <summary>
    /// Draws nothing after the final hit; otherwise advances the label slide until
    /// AnimateGUIMessageSlide reports it has finished.
    /// </summary>
    public override void OnGUI()
    {
        if (!isCurrentMission)
            return;

        if (animateLabelSlide)
            animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
        GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);

        // Init created outerGlow only for a controller connected then; on the other paths it stays
        // null, also when a controller is connected later.
        if (outerGlow != null)
            UpdateButtonGlowGUI();

        // Called on every pass while the mission is current, not only once in Init.
        GuiManager.Instance.ShowLearningGUIElements(5);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Spawns an Rah66 bot for Team2 in the Wait state at a fixed point, hooks its hit event and
    /// sets it as the GUI target.
    /// </summary>
    private void InitEnemyHelicopter()
    {
        bot = LoadBot(Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType.Rah66, new Vector3(-340.0f, 150.0f, -500.0f), Team.Team2);
        bot.HelicopterHit += OnBotHit;
        bot.SetBotState(HelicopterBotState.Wait);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(bot.Transform, false));
    }

    /// <summary>
    /// Adds 1000 hit points on every hit, whatever the projectile or step, then advances only when
    /// the projectile type matches the current step; wrong or repeated types fall through without
    /// change.
    /// </summary>
    private void OnBotHit(object sender, HitEventArgs e)
    {
        ((HelicopterAI)sender).HelicopterInfo.HitPoints += 1.0e+3f;
        switch (e.ProjectileType)
        {
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Bullet:
                if (state == 0)
                {
                    state++;

                    labelContent.text = JoystickGameController.IsHasKnowPads ?
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LearningMissileEnemyJoystick) :
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LearningMissileEnemy);

                    MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

                    if (Version.IsMobileOs)
                    {
                        // With the Apple controller images, the existing glow is repositioned for
                        // the next button instead of new images being created.
                        if (outerGlow != null)
                            MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref outerGlow, new Vector2(-1.73f, -1.76f));
                        else
                        {
                            // Mobile with known pads but no Apple controller shows no image here,
                            // matching Init.
                            if (!JoystickGameController.IsHasKnowPads)
                            {
                                InitArrowArocket();
                            }
                        }
                    }
                    else
                    {
                        InitTextureMissile();
                    }
                }
                break;
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Rocket:
                if (state == 1)
                {
                    state++;

                    labelContent.text = JoystickGameController.IsHasKnowPads ?
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LearningAutoAimEnemyJoystick) :
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LearningAutoAimEnemy);

                    MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

                    if (Version.IsMobileOs)
                    {
                        if (outerGlow != null)
                            MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref outerGlow, new Vector2(-1.71f, 1.76f));
                        else
                        {
                            if (!JoystickGameController.IsHasKnowPads)
                            {
                                InitArrowMissile();
                            }
                        }
                    }
                    else
                    {
                        InitTextureArocket();
                    }
                }
                break;
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.RocketWithAutoAiming:
                // The last step: it stops drawing, destroys every hint image and nulls the fields,
                // so a later hit finds state 3 and does nothing.
                if (state == 2)
                {
                    state++;
                    bot.HelicopterInfo.HitPoints = 0.0f; // in any case, make sure that the bot is dead.
                    
                    isCurrentMission = false;

                    if (image != null)
                    {
                        GameObject.Destroy(image.gameObject);
                        image = null;
                    }

                    if (tutorialImage != null)
                    {
                        GameObject.Destroy(tutorialImage.gameObject);
                        tutorialImage = null;
                    }

                    if (outerGlow != null)
                    {
                        GameObject.Destroy(outerGlow.gameObject);
                        outerGlow = null;
                    }

                    // Signals the MissionStateBase owner that this step of the tutorial is over.
                    OnMissionStateEnded(System.EventArgs.Empty);
                }
                break;
        }
    }

    /// <summary>
    /// Called only from Init, where image is still null, so nothing needs to be destroyed first.
    /// </summary>
    private void InitArrowBullet()
    {
        Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters initParams = new Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters()
        {
            TexturePath = "Objects/Missions/Textures/4 study",
            TextuteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f),
            Position = new Vector2(-177.0f, 195.0f),
            Align = new Vector2(1.0f, 0.0f),
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out image, initParams);
    }

    /// <summary>
    /// Destroys the previous arrow before creating the new one, so only one arrow exists at a time.
    /// </summary>
    private void InitArrowMissile()
    {
        if (image != null)
        {
            GameObject.Destroy(image.gameObject);
            image = null;
        }

        Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters initParams = new Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters()
        {
            TexturePath = "Objects/Missions/Textures/4 study",
            TextuteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f),
            Position = new Vector2(-183.0f, 320.0f),
            Align = new Vector2(1.0f, 0.0f),
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out image, initParams);
    }

    private void InitArrowArocket()
    {
        if (image != null)
        {
            GameObject.Destroy(image.gameObject);
            image = null;
        }

        Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters initParams = new Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters()
        {
            TexturePath = "Objects/Missions/Textures/4 study",
            TextuteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f),
            Position = new Vector2(-69.0f, 270.0f),
            Align = new Vector2(1.0f, 0.0f),
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out image, initParams);
    }

    /// <summary>
    /// Creates the mouse hint only once; later desktop steps reuse this image and change only its
    /// texture.
    /// </summary>
    private void InitTextureBullet()
    {
        if (image == null)
        {
            GuiManager.Instance.InitGuiElement<GuiImage>(out image, MissionDescriptionTutorial.InitTutorialImageParams("Textures/learning_LMouse_les"));
            MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref image, new Vector2(-1.0f, -1.0f));
        }
    }

    /// <summary>
    /// Swaps the texture of the existing image in place, and does nothing if the image was never
    /// created.
    /// </summary>
    private void InitTextureMissile()
    {
        if (image != null)
        {
            image.SetTexture((Texture2D)Resources.Load("Textures/learning_RMouse_les"));
        }
    }

    private void InitTextureArocket()
    {
        if (image != null)
        {
            image.SetTexture((Texture2D)Resources.Load("Textures/learning_SMouse_Les"));
        }
    }

    /// <summary>
    /// Pulses the glow at one alpha unit per second of unscaled time: from 0.75 it falls below 0.1
    /// in about 0.65 s, then climbs above 1.0 in about 0.9 s, and repeats.
    /// </summary>
    private void UpdateButtonGlowGUI()
    {
        outerGlowColor.a += Time.unscaledDeltaTime * sign * glowSpeed;
        // The sign checks keep each reversal to one flip; the alpha may pass 1.0 or 0.1 by one
        // frame's step before turning back.
        if (outerGlowColor.a > 1.0f && sign > 0) // light
        {
            sign = -1;
        }
        else if (outerGlowColor.a < 0.1 && sign < 0) // dark
        {
            sign = 1;
        }

        outerGlow.SetTextureColor(outerGlowColor);
    }

    #endregion
}
