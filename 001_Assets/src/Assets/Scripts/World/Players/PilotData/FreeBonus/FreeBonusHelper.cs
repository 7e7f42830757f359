/*
 * Static entry points that look up bonuses in Profile.Pilot.FreeBonuses by enum value and act on
 * them. They query and reset state, build the visible list, count claimable bonuses, roll the
 * daily bonuses over to a new day, and grant a state's prizes. Counting synchronizes once with the
 * server's UTC time, then caches its result in static fields until ResetSuncFields is called. A
 * claim grants the current state's money, upgrade bonuses, helicopters and armory items, then
 * advances the completed count and logs an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.Analytics;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Enums;
using GameCenterUtils;
using Irrelevant.Assets.Scripts.GuiMenu;
using Plugins.GameCenter.Web;
using Plugins.Tournament;
using UnityEngine;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusHelper
    {
        private static bool syncStart;
        private static int availableBonusCount;
        private static bool sync = false;

        public static FreeBonusBase GetBonus(FreeBonus freeBonus)
        {
            // Returns null when the pilot has no bonus of that kind, and the first match in list
            // order when there are several.
            return Profile.Pilot.FreeBonuses.FirstOrDefault(bonus => bonus.FreeBonus == freeBonus);
        }

        public static bool IsBonusTaken(FreeBonus freeBonus)
        {
            FreeBonusBase freeBonusBase = GetBonus(freeBonus);
            // A missing bonus counts as not taken, so any bonus whose visibility depends on it
            // stays hidden.
            return freeBonusBase != null && freeBonusBase.IsTaken;
        }

        public static void ResetBonus(FreeBonus freeBonus, int completedStateCount = 0)
        {
            FreeBonusBase freeBonusBase = GetBonus(freeBonus);
            if (freeBonusBase != null)
            {
                freeBonusBase.ResetBonus(completedStateCount);
            }
        }

        public static List<FreeBonus> GetBonusListToShow()
        {
            List<FreeBonus> freeBonuses = new List<FreeBonus>();
            foreach (FreeBonusBase freeBonusBase in Profile.Pilot.FreeBonuses)
            {
                if (freeBonusBase != null && freeBonusBase.IsShow)
                {
                    freeBonuses.Add(freeBonusBase.FreeBonus);
                }
            }

            return freeBonuses;
        }

        public static int GetAvailableBonusCount()
        {
            // Returns 0 while an alert is active, and leaves the cached count untouched.
            if (AlertHelper.IsActive)
            {
                return 0;
            }

            // Until the server-time callback sets sync, the count is recomputed on every call.
            // After that, the cached value is returned unchanged until ResetSuncFields.
            if (!sync)
            {
                if (NetworkManager.IsInternetAvailable && !syncStart)
                {
                    // Set before the request, so only one request is issued per sync cycle.
                    syncStart = true;
                    TournamentRequests.GetServerUtcDateTime(
                       (sender, result) =>
                       {
                           if (!sender.HasError)
                           {
                               DateTime requestUtcNextDate = JsonUtils.DeserializeJson<DateTime>(result);
                               // The parsed time is marked as UTC whatever its Kind, then
                               // converted to local time, so ResetDailyBonuses compares local
                               // dates.
                               requestUtcNextDate = DateTime.SpecifyKind(requestUtcNextDate, DateTimeKind.Utc).ToLocalTime();
                               ResetDailyBonuses(requestUtcNextDate);
                           }

                           // Set even when the request failed, so no further request is made until
                           // ResetSuncFields.
                           sync = true;
                       });
                }

                availableBonusCount = 0;
                foreach (var bonus in Profile.Pilot.FreeBonuses)
                {
                    if (bonus.IsShow)
                    {
                        availableBonusCount += bonus.CanGetBonus ? 1 : 0;
                    }

                    // Daily has IsShow false and is skipped by the check above, so it is counted
                    // here instead, while online and not taken. Reading its IsTaken can also save
                    // a catch-up count.
                    if (NetworkManager.IsInternetAvailable && bonus.FreeBonus == FreeBonus.Daily && !bonus.IsTaken)
                    {
                        availableBonusCount++;
                    }
                }
            }

            return availableBonusCount;
        }

        public static void ResetSuncFields()
        {
            // Clearing both flags makes the next GetAvailableBonusCount call request server time
            // again and recount.
            sync = false;
            syncStart = false;
        }

        public static void ResetDailyBonuses(DateTime now)
        {
            // Runs only once the stored next-bonus date has been reached; only dates are compared,
            // not times of day.
            if (Profile.Pilot.BonusNextDate.Date <= now.Date)
            {
                // The streak continues only when today is exactly the stored date and the current
                // daily state was claimed. Day 30 wraps to 1, and a missed day or an unclaimed
                // bonus restarts the streak at 1.
                if (Profile.Pilot.BonusNextDate.Date == now.Date && IsBonusTaken(FreeBonus.Daily))
                {
                    Profile.Pilot.BonusesCount = Profile.Pilot.BonusesCount >= 30 ? 1 : Profile.Pilot.BonusesCount + 1;
                }
                else
                {
                    Profile.Pilot.BonusesCount = 1;
                }

                // Leaves the daily count one below the day, so today's state is claimable. For
                // example, day 5 sets the count to 4, which makes CurrentState the fifth state.
                ResetBonus(FreeBonus.Daily, Profile.Pilot.BonusesCount - 1);
                ResetBonus(FreeBonus.DailyFlight, 0);
                ResetBonus(FreeBonus.DailyOnlineFrags, 0);
                ResetBonus(FreeBonus.ShareInSocialNetwork, 0);
                Profile.Pilot.TodayFlightSeconds = 0;
                Profile.Pilot.TodayFragsOnline = 0;
                // The next date keeps now's time of day, but only its date is compared later.
                Profile.Pilot.BonusNextDate = now.AddDays(1);
                GuiMenuPurchase.NeedOpenDailyBonus = true;
                GuiMenuCommon.Draw.GoToDailyBonusPage(null);
            }
        }

        public static void CompleteCurrentState(FreeBonus freeBonus)
        {
            FreeBonusBase bonus = GetBonus(freeBonus);
            // Expects the bonus to be present in the pilot's list. A fully claimed bonus grants
            // nothing and logs nothing.
            if (bonus.CompletedStateCount < bonus.TotalStates)
            {
                GetMoneyPrize(bonus);
                GetUpgradeBonusesPrize(bonus);
                GetHelicoptersPrize(bonus);
                GetArmoryItemsPrize(bonus);

                // The prizes above must be granted before this increment, because CurrentState is
                // derived from the count and points at the next state afterwards.
                bonus.SetCompletedStateCount(bonus.CompletedStateCount + 1);
                LogEventGetFreeBonus(bonus);
            }
        }

        public static void LogEventGetFreeBonus(FreeBonusBase bonus)
        {
            string name = Enum.GetName(typeof(FreeBonus), bonus.FreeBonus);
            // Multi-state bonuses append the new count, for example NormalMissions_2 after the
            // second tier; single-state bonuses log the bare enum name.
            if (bonus.TotalStates > 1)
            {
                name = name + "_" + bonus.CompletedStateCount;
            }

            Analytics.LogEvent("Free Bonus", "get", name);
        }

        private static void GetMoneyPrize(FreeBonusBase bonus)
        {
            if (bonus.CurrentState.IsGivenMoney)
            {
                // The state's IsGold flag chooses between gold and ordinary money, and the same
                // amount and flag are logged.
                if (bonus.CurrentState.IsGold)
                {
                    Profile.Pilot.Gold += bonus.CurrentState.Money.Value;
                }
                else
                {
                    Profile.Pilot.Money += bonus.CurrentState.Money.Value;
                }

                NetworkManager.LogMoney(MoneyHistoryType.FreeBonus, bonus.FreeBonus.ToString(), bonus.CurrentState.Money.Value, bonus.CurrentState.IsGold, false, string.Empty);
            }
        }
                
        private static void GetUpgradeBonusesPrize(FreeBonusBase bonus)
        {
            if (bonus.CurrentState.IsGivenUpgradeBonuses)
            {
                foreach (KeyValuePair<UpgradeBonus.UpgradeBonus, int> adder in bonus.CurrentState.UpgradeBonusDictionary)
                {
                    UpgradeBonusHelper.GetUpgradeBonus(adder.Key, adder.Value);
                    // The dictionary value is logged as hours; for example, Gesture with 24 logs
                    // as GestureBoost_24hours.
                    NetworkManager.LogMoney(MoneyHistoryType.FreeBonus, string.Format("{0}Boost_{1}hours", adder.Key, adder.Value), 0, false, false, "DailyBonus");
                }
            }
        }

        private static void GetHelicoptersPrize(FreeBonusBase bonus)
        {
            if (bonus.CurrentState.IsGivenHelicopter)
            {
                foreach (var model in bonus.CurrentState.HelicopterModelTypes)
                {
                    // Models the pilot already owns are skipped, so a duplicate model grants and
                    // logs nothing.
                    if (!ProfileHelicopterHelper.HasHelicopter(model))
                    {
                        ProfileHelicopterHelper.BuyHelicopter(
                           model,
                           false,
                           true,
                           HelicopterUpgradeLevel.WithoutUpgrade,
                           0);
                        NetworkManager.LogMoney(MoneyHistoryType.FreeBonus, string.Format("{0}", model), 0, false, false, "DailyBonus");
                    }
                }
            }
        }

        private static void GetArmoryItemsPrize(FreeBonusBase bonus)
        {
            if (bonus.CurrentState.IsGivenArmory)
            {
                foreach (KeyValuePair<ArmoryItem, int> adder in bonus.CurrentState.ArmoryItemDictionary)
                {
                    ArmoryManager.AddBonus(adder.Key, adder.Value);
                    NetworkManager.LogMoney(MoneyHistoryType.FreeBonus, string.Format("{0}_{1}", adder.Key, adder.Value), 0, false, false, "DailyBonus");
                }
            }
        }
    }
}
