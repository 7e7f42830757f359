/*
 * A one-time bonus for linking a Facebook account. Its claim and visibility rules come from the
 * profile rather than from the completed-state count: both CanGetBonus and IsShow are overridden,
 * and both depend on Profile.ProfileData.IsFacebookBonusTaken. Progress is fixed at 1, and the
 * icon is looked up by key in the main menu texture table.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityEngine;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusFacebook : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return "Facebook";
            }
        }

        public override string Description
        {
            get
            {
                return LocalizationManager.ToLocalizedString(LocalizationKey.LinkFacebookAccount);
            }
        }

        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.Facebook;
            }
        }

        public override List<FreeBonusState> States
        {
            get
            {
                if (this.states == null)
                {
                    this.states = new List<FreeBonusState>
                    {
                        new FreeBonusState(1, new SecureInt32(20), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                return 1;
            }
        }

        public override Texture Texture
        {
            get
            {
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFacebookBlue"];
            }
        }

        public override bool CanGetBonus
        {
            get
            {
                // Claimable only outside the VK web build, only when a Facebook user id is stored,
                // and only before the profile marks the bonus taken.
                return !Version.IsWebVK && !string.IsNullOrEmpty(Profile.FBUserId) && !Profile.ProfileData.IsFacebookBonusTaken;
            }
        }

        public override bool IsShow
        {
            get
            {
                // && binds tighter than ||, so the bonus is shown in two cases. The first is
                // whenever it is claimable. The second is before it is taken, on iOS, Android or
                // web builds that are neither VK nor China builds, while online.
                return this.CanGetBonus || (Version.IsIOs || Version.IsAndroid || Version.IsWeb) && !Version.IsWebVK && !Version.IsChinaBuild && NetworkManager.IsInternetAvailable && !Profile.ProfileData.IsFacebookBonusTaken;
            }
        }
    }
}
