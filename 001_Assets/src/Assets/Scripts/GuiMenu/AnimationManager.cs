/*
 * Runs two fades on the main menu, one for the logo and one for the Akcija banner below it. Each
 * is a state machine moving from NotVisible to fade-in, shown, fade-out and back to NotVisible.
 * The public fade methods set a phase and reset its clock. Update, run each frame, adds unscaled
 * time and moves to the next phase once the elapsed time reaches that phase's duration. OnGui
 * draws both with an opacity and position taken from the current progress. When the logo finishes
 * fading in while a banner message exists, the banner starts fading in by itself.
 */
using System;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;
using UnityEngine;

namespace Assets.Scripts.GuiMenu
{
    using GUI = UnityEngine.GUI;
    public static class AnimationManager
    {
        /// <summary>
        /// Fade-out length in seconds for both the logo and the banner. Fade-ins take 0.9 s.
        /// </summary>
        public const float AnimationDurationToSwitchMenuDialogs = 0.3f;
        private static AnimationPhaseAkcija animationPhaseAkcija;
        /// <summary>
        /// Public phase of the logo. The banner's phase is private and can only start while the
        /// logo is fading in or shown.
        /// </summary>
        public static AnimationPhaseLogo animationPhaseLogo = AnimationPhaseLogo.NotVisible;
        /// <summary>
        /// Seconds spent in the current phase, reset to zero at every phase change.
        /// </summary>
        private static float progressTimeLogo;
        private static float progressTimeAkcija;

        private static Texture LogoTexture
        {
            get
            {
                return Options.GameVersionTypeByBundle == VersionType.Hd
                                      ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoHd"]
                                      : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
            }
        }

        private static Texture AkcijaTexture {get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuAction"]; }}

        /// <summary>
        /// True only for the two fade phases, which are the only ones Update advances.
        /// </summary>
        private static bool IsAnimatingLogo
        {
            get { return animationPhaseLogo != AnimationPhaseLogo.NotVisible && animationPhaseLogo != AnimationPhaseLogo.Logo; }
        }

        private static bool IsAnimatingAkcija
        {
            get { return animationPhaseAkcija != AnimationPhaseAkcija.NotVisible && animationPhaseAkcija != AnimationPhaseAkcija.Akcija; }
        }

        public static void OnGui()
        {
            DrawLogo();
            DrawAkcija();
        }

        private static void DrawLogo()
        {
            if (animationPhaseLogo != AnimationPhaseLogo.NotVisible)
            {
                Texture logo = LogoTexture;
                // During fade-in the logo slides down from 50 to 73. Example: 0.45 s into the 0.9
                // s fade, progress is 0.5, top is 61 after truncating 61.5, and opacity is 0.5.
                int topMenuMainLine = animationPhaseLogo == AnimationPhaseLogo.LogoFadeIn ? (int)Mathf.Lerp(50f, 73, GetAnimationProgressLogo(animationPhaseLogo)) : 73;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 8, topMenuMainLine, logo.width, logo.height, -1, -1);
                ColorHelper.SetOpacity(GetOpacityLogo(animationPhaseLogo));
                GUI.DrawTexture(rect, logo);
                ColorHelper.ResetOpacity();
            }
        }

        private static void DrawAkcija()
        {
            if (animationPhaseAkcija != AnimationPhaseAkcija.NotVisible)
            {
                Texture akcija = AkcijaTexture;
                // While fading in, the banner slides from just under the logo (73 plus the logo
                // texture's height) down to 221.
                int topAkcija = animationPhaseAkcija == AnimationPhaseAkcija.AkcijaFadeIn ? (int)Mathf.Lerp(73 + LogoTexture.height, 221, GetAnimationProgressAkcija(animationPhaseAkcija)) : 221;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 21, topAkcija, akcija.width, akcija.height, 8, 73);
                ColorHelper.SetOpacity(GetOpacityAkcija(animationPhaseAkcija));
                GUI.DrawTexture(rect, akcija);
                // Clicking the banner clears its message but leaves its phase alone. The banner
                // keeps drawing with empty text until it fades out.
                ButtonHelper.Button(rect, delegate { GuiMenuTournamentNotification.AkcijaMessage = string.Empty; }, null, null, true, false, null); 
                FontHelper.SetFontSize(FontSize.Pt24);
                GUIStyle labelStyleLevel = StyleHelper.LabelStyle;
                labelStyleLevel.normal.textColor = ColorHelper.AlmostWhiteColor;
                // The text box starts 106 in and 5 below the banner top and is 90 narrower than
                // the texture.
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 106, topAkcija + 5, akcija.width - 90, 100, 8, 73);
                LabelHelper.GuiLabel(rect, GuiMenuTournamentNotification.AkcijaMessage, labelStyleLevel);
                ColorHelper.ResetOpacity();
            }
        }

        public static void Update()
        {
            if (IsAnimatingLogo)
            {
                progressTimeLogo += Time.unscaledDeltaTime;

                // The phase changes on the first frame at or past 0.9 s for a fade-in or 0.3 s for
                // a fade-out. Any overshoot is dropped when the clock resets.
                if (GetAnimationProgressLogo(animationPhaseLogo) >= 1f)
                {
                    progressTimeLogo = 0f;

                    switch (animationPhaseLogo)
                    {
                        case AnimationPhaseLogo.LogoFadeIn:
                            animationPhaseLogo = AnimationPhaseLogo.Logo;
                            // The banner follows the logo only if a message is waiting at that
                            // moment.
                            if (!string.IsNullOrEmpty(GuiMenuTournamentNotification.AkcijaMessage))
                                animationPhaseAkcija = AnimationPhaseAkcija.AkcijaFadeIn;
                            break;
                        case AnimationPhaseLogo.LogoFadeOut:
                            animationPhaseLogo = AnimationPhaseLogo.NotVisible;
                            break;
                        default:
                            // IsAnimatingLogo admits only the two fade phases, so this guard lets
                            // no other phase reach the default branch.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            if (IsAnimatingAkcija)
            {
                progressTimeAkcija += Time.unscaledDeltaTime;

                if (GetAnimationProgressAkcija(animationPhaseAkcija) >= 1f)
                {
                    progressTimeAkcija = 0f;

                    switch (animationPhaseAkcija)
                    {
                        case AnimationPhaseAkcija.AkcijaFadeIn:
                            animationPhaseAkcija = AnimationPhaseAkcija.Akcija;
                            break;
                        case AnimationPhaseAkcija.AkcijaFadeOut:
                            animationPhaseAkcija = AnimationPhaseAkcija.NotVisible;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        public static void LogoFadeIn()
        {
            progressTimeLogo = 0f;
            animationPhaseLogo = AnimationPhaseLogo.LogoFadeIn;
        }

        public static void LogoFadeOut()
        {
            progressTimeLogo = 0f;

            // A fully shown logo fades out. A logo in any other phase, including one still fading
            // in, disappears at once.
            if (animationPhaseLogo == AnimationPhaseLogo.Logo)
            animationPhaseLogo = AnimationPhaseLogo.LogoFadeOut;
            else 
                animationPhaseLogo = AnimationPhaseLogo.NotVisible;

            // The banner goes with the logo, also when a click has cleared its message.
            if (animationPhaseAkcija != AnimationPhaseAkcija.NotVisible)
            {
                if (animationPhaseAkcija == AnimationPhaseAkcija.Akcija)
                    animationPhaseAkcija = AnimationPhaseAkcija.AkcijaFadeOut;
                else
                    animationPhaseAkcija = AnimationPhaseAkcija.NotVisible;
            }
        }

        public static void AkcijaFadeIn()
        {
            progressTimeAkcija = 0f;

            // The banner starts only while the logo is fading in or shown. Otherwise the call just
            // resets the banner clock.
            if (animationPhaseLogo == AnimationPhaseLogo.LogoFadeIn || animationPhaseLogo == AnimationPhaseLogo.Logo)
                animationPhaseAkcija = AnimationPhaseAkcija.AkcijaFadeIn;
        }

        public static void AkcijaFadeOut()
        {
            progressTimeAkcija = 0f;

            // Same rule as the logo: only a fully shown banner fades out, and any other phase
            // disappears at once.
            if (animationPhaseAkcija == AnimationPhaseAkcija.Akcija)
                animationPhaseAkcija = AnimationPhaseAkcija.AkcijaFadeOut;
            else
                animationPhaseAkcija = AnimationPhaseAkcija.NotVisible;
        }

        /// <summary>
        /// Phase durations in seconds. The hidden and shown phases return 0 and are never advanced
        /// by Update.
        /// </summary>
        private static float GetAnimationTimeLogo(AnimationPhaseLogo phaseLogo)
        {
            switch (phaseLogo)
            {
                case AnimationPhaseLogo.NotVisible:
                    return 0f;
                case AnimationPhaseLogo.LogoFadeIn:
                    return 0.9f;
                case AnimationPhaseLogo.Logo:
                    return 0f;
                case AnimationPhaseLogo.LogoFadeOut:
                    return AnimationDurationToSwitchMenuDialogs;
                default:
                    throw new ArgumentOutOfRangeException("phaseLogo");
            }
        }

        private static float GetAnimationTimeAkcija(AnimationPhaseAkcija phaseAkcija)
        {
            switch (phaseAkcija)
            {
                case AnimationPhaseAkcija.NotVisible:
                    return 0f;
                case AnimationPhaseAkcija.AkcijaFadeIn:
                    return 0.9f;
                case AnimationPhaseAkcija.Akcija:
                    return 0f;
                case AnimationPhaseAkcija.AkcijaFadeOut:
                    return AnimationDurationToSwitchMenuDialogs;
                default:
                    throw new ArgumentOutOfRangeException("phaseAkcija");
            }
        }

        /// <summary>
        /// Opacity rises with progress during fade-in and is 1 minus progress during fade-out.
        /// Example: 0.15 s into a 0.3 s fade-out gives 0.5.
        /// </summary>
        private static float GetOpacityLogo(AnimationPhaseLogo phaseLogo)
        {
            switch (phaseLogo)
            {
                case AnimationPhaseLogo.NotVisible:
                    return 0f;
                case AnimationPhaseLogo.LogoFadeIn:
                    return GetAnimationProgressLogo(phaseLogo);
                case AnimationPhaseLogo.Logo:
                    return 1f;
                case AnimationPhaseLogo.LogoFadeOut:
                    return 1f - GetAnimationProgressLogo(phaseLogo);
                default:
                    throw new ArgumentOutOfRangeException("phaseLogo");
            }
        }

        private static float GetOpacityAkcija(AnimationPhaseAkcija phaseAkcija)
        {
            switch (phaseAkcija)
            {
                case AnimationPhaseAkcija.NotVisible:
                    return 0f;
                case AnimationPhaseAkcija.AkcijaFadeIn:
                    return GetAnimationProgressAkcija(phaseAkcija);
                case AnimationPhaseAkcija.Akcija:
                    return 1f;
                case AnimationPhaseAkcija.AkcijaFadeOut:
                    return 1f - GetAnimationProgressAkcija(phaseAkcija);
                default:
                    throw new ArgumentOutOfRangeException("phaseAkcija");
            }
        }

        /// <summary>
        /// Elapsed seconds divided by the phase duration: 0 at the start of the phase and 1 when it
        /// is due to change.
        /// </summary>
        private static float GetAnimationProgressLogo(AnimationPhaseLogo phaseLogo)
        {
            return progressTimeLogo/GetAnimationTimeLogo(phaseLogo);
        }

        private static float GetAnimationProgressAkcija(AnimationPhaseAkcija phaseAkcija)
        {
            return progressTimeAkcija / GetAnimationTimeAkcija(phaseAkcija);
        }

        /// <summary>
        /// Phases in the order the logo passes through them.
        /// </summary>
        public enum AnimationPhaseLogo
        {
            NotVisible,
            LogoFadeIn,
            Logo,
            LogoFadeOut
        }

        public enum AnimationPhaseAkcija
        {
            NotVisible,
            AkcijaFadeIn,
            Akcija,
            AkcijaFadeOut
        }
    }
}
