using System.Collections.Generic;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.World.Players;
using UnityEngine;

public static partial class GuiMenuInGameMultiplayerStatistics
{
    /// <summary>
    /// One small row a player, in the table's order: place, name in the player's colour, rank,
    /// helicopter, kills and deaths. The table is keyed by the helicopters' order numbers; a
    /// tournament player who has no helicopter in play is named from the tournament game.
    /// </summary>
    private static void DrawListOnSlider(List<KeyValuePair<int, RatingRecord>> table)
    {
        var helicopters = PlayerFactory.GetHelicoptersDictionary();
        var mine = PlayerFactory.GetMineHelicopter();
        var top = 0;
        for (var i = 0; i < table.Count; i++)
        {
            var record = table[i].Value;
            Helicopter helicopter;
            helicopters.TryGetValue(table[i].Key, out helicopter);
            string userName = null;
            Rank? rank = null;
            HelicopterModelType? model = null;
            var profileUserId = 0;
            string facebookUserId = null;
            if (helicopter != null)
            {
                userName = helicopter.UserName;
                rank = helicopter.Rank;
                model = helicopter.HelicopterModelType;
                profileUserId = helicopter.ProfileUserId;
                facebookUserId = helicopter.FacebookUserId;
            }
            else if (NetworkManager.CurrentTournamentGame != null)
            {
                var player = NetworkManager.CurrentTournamentGame.Players.FirstOrDefault(p => p.UserId == table[i].Key);
                if (player != null)
                {
                    userName = player.PilotName;
                }
            }
            var isMine = mine != null && mine.UserOrderNamber == table[i].Key;
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawStatisticsItem(profileUserId, facebookUserId, 0, false, isMine, top,
                (i + 1).ToString(), rank, userName, GuiColorManager.GetColorById(table[i].Key), -1, -1,
                record.HitCount, record.DeathCount, null, null, false, model);
            top += Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemSmallHeight;
        }
    }
}
