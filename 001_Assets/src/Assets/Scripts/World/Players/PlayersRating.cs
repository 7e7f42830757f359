/*
 * Tracks each player's rating, hit count and death count for one helicopter round, keyed by player
 * id, plus a running total of weighted damage in allHits. Hits and crashes change ratings through
 * CalculateRating and AddRating. They raise UserHit or UserCrashed, whose handlers post GUI
 * messages and, in a tournament game, queue frame messages, and then refresh the GUI rating table.
 * The state is written to and read back from a delimited string (GetRatingString and
 * ParseAndSetRating) so that peers can sync it. The timer counts down through Tick or SetLeftTime
 * and raises RoundFinished at zero. CalculateExperience then turns ratings and allHits into
 * experience and money for the local pilot, and in tournaments sends the results to the server
 * with retries.
 */
namespace Assets.Scripts.World.Players
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text;

	using Assets.Resources.Objects.Helicopters.Scripts;
	using Assets.Resources.Objects.Helicopters.Scripts.Info;
	using Assets.Scripts.GameState;
	using Assets.Scripts.GUI.Dialogs;
	using Assets.Scripts.GUI.Scripts;
	using Assets.Scripts.GUI.Scripts.GUI;
	using Assets.Scripts.GUI.Scripts.GUI.Mobile;
	using Assets.Scripts.Localization;
	using Assets.Scripts.Utils;
	using Assets.Scripts.Utils.GameVideo;

	using global::Plugins.GameCenter.Web;
	using global::Plugins.Tournament;

	using global::Scripts;
	using global::Scripts.Utils;

	using TournamentUtils.Models;

	using UnityEngine;

	using UnityUtils;
	using UnityUtils.Secure;

	using Irrelevant.Assets.Scripts.GUI;
	using Irrelevant.Assets.Scripts.World.Players;

	public class PlayersRating
	{
		/// <summary>
		/// Static, so it is shared by every instance; the event handlers lock it while adding and
		/// only add while AutoLoadedServer.TournamentGame is set.
		/// </summary>
		public static List<MessageFrameData> FrameMessages = new List<MessageFrameData>();

		public static string FrameRating = string.Empty;

		/// <summary>
		/// The rating string has the form id:rating,hits,deaths,available;id:...|allHits, built by
		/// GetRatingString and read by ParseAndSetRating.
		/// </summary>
		private const char EnumerationDelimiter = ',';

		/// <summary>
		/// Base experience for each local kill in HitOpponent; it is also the lower experience
		/// bound in free-fly training.
		/// </summary>
		private const int HelicopterHitExperience = 500;

		private const char ItemsDelimiter = ';';

		private const int MaxHitRating = 2;

		/// <summary>
		/// These two bound the round experience curve in CalculateExperience outside free-fly
		/// training.
		/// </summary>
		private const int MaxRoundExperience = 26000;

		private const int MinRoundExperience = 1000;

		private const char RatingDelimiter = '|';

		private const int StartRating = 0;

		private const char ValuesDelimiter = ':';

		/// <summary>
		/// Only the tournament constructor sets this, so it stays 0 otherwise; a 10 minute
		/// tournament gives 6 / 600 * 1.5 = 0.015 rating lost per penalty call.
		/// </summary>
		private readonly float penaltyForUnavalability;

		/// <summary>
		/// Sum of damage times the victim's rating factor, truncated per hit; the larger it grows,
		/// the closer round experience gets to the maximum.
		/// </summary>
		private long allHits;

		/// <summary>
		/// Replaced as a whole by ParseAndSetRating, which both constructors call before anything
		/// reads it.
		/// </summary>
		private Dictionary<int, RatingRecord> players;

		/// <summary>
		/// Counts StoreResults attempts; it is never reset, and retries stop once it passes 5.
		/// </summary>
		private int storeTournamentGameResultsAttentions;

		public event EventHandler RoundFinished;

		/// <summary>
		/// The sender must be a Helicopter because it is cast directly; the message text takes the
		/// crashed pilot's name.
		/// </summary>
		public event EventHandler UserCrashed = (o, e) =>
			{
				var helicopterName = ((Helicopter)o).UserName;
				if (AutoLoadedServer.TournamentGame != null) {
					lock (FrameMessages) {
						FrameMessages.Add(new MessageFrameData() { MessageType = GuiMessageType.UserCrashed, MessageParams = new string[] { helicopterName } });
					}
				}
				GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.UserCrashed), helicopterName));
			};

		/// <summary>
		/// Message parameters are the shooter's name first, then the victim's.
		/// </summary>
		public event EventHandler<UserHitEventArgs> UserHit = (o, e) =>
			{
				if (AutoLoadedServer.TournamentGame != null) {
					lock (FrameMessages) {
						FrameMessages.Add(new MessageFrameData() { MessageType = GuiMessageType.UserHit, MessageParams = new string[] { e.Helicopter.UserName, e.OpponentHelicopter.UserName } });
					}
				}
				GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.UserKilled), e.Helicopter.UserName, e.OpponentHelicopter.UserName));
			};

		/// <summary>
		/// ParseAndSetRating must run before UpdatePlayers because it creates the players
		/// dictionary. A non-empty startRating restores state from the string and does not add the
		/// helicopters. A leftTime of 0 or less calls FinishRound at once, before any caller can
		/// subscribe to RoundFinished. The local helicopter must exist, since its rank and hit
		/// points are read.
		/// </summary>
		public PlayersRating(List<Helicopter> helicopters, float leftTime, string startRating = null)
		{
			GuiManager.Instance.ShowTimer(true);
			LeftGameTime = leftTime;
			ParseAndSetRating(startRating);

			if (string.IsNullOrEmpty(startRating))
				UpdatePlayers(helicopters);

			var mineHelicopter = PlayerFactory.GetMineHelicopter();
			RoundRewards.Init((int)mineHelicopter.Rank, mineHelicopter.HelicopterInfo.MaxHitPoints.Value);
			IsTrainingFreeFlyMission = PlayerFactory.IsTrainingFreeFlyMission;
		}

		public PlayersRating(TournamentGame tournamentGame)
		{
			leftGameTime = float.MaxValue;
			// Assigning these replaces the handlers set by the field initializers, so any earlier
			// subscribers are dropped.
			UserCrashed = (o, e) =>
				{
					var helicopterName = ((Helicopter)o).UserName;
					if (AutoLoadedServer.TournamentGame != null) {
						lock (FrameMessages) {
							FrameMessages.Add(new MessageFrameData() { MessageType = GuiMessageType.UserCrashed, MessageParams = new string[] { helicopterName } });
						}
					}
					GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.UserCrashed), helicopterName));
				};
			UserHit = (o, e) =>
				{
					if (AutoLoadedServer.TournamentGame != null) {
						lock (FrameMessages) {
							FrameMessages.Add(new MessageFrameData() { MessageType = GuiMessageType.UserHit, MessageParams = new string[] { e.Helicopter.UserName, e.OpponentHelicopter.UserName } });
						}
					}
					GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.UserKilled), e.Helicopter.UserName, e.OpponentHelicopter.UserName));
				};
			Tournament = tournamentGame;

			// Restores the local helicopter's ammo, actives, hit points and shield from the saved
			// game state, but only when that state belongs to this tournament game.
			if (Helicopter.MineHelicopter != null && (Helicopter.MineHelicopterGameState.TournamentGameId == Tournament.Id))
			{
				Helicopter.MineHelicopter.HelicopterInfo.AutoAimingRockets = Helicopter.MineHelicopterGameState.AutoAimingRockets;
				Helicopter.MineHelicopter.HelicopterInfo.Rockets = Helicopter.MineHelicopterGameState.Rockets;
				Helicopter.MineHelicopter.HelicopterInfo.Bullets = Helicopter.MineHelicopterGameState.Bullets;
				Helicopter.MineHelicopter.HelicopterInfo.Actives = Helicopter.MineHelicopterGameState.Actives;

				Helicopter.MineHelicopter.HelicopterInfo.HitPoints = Helicopter.MineHelicopterGameState.HitPoints;
				Helicopter.MineHelicopter.HelicopterInfo.ShieldHitPoints = Helicopter.MineHelicopterGameState.ShieldHitPoints;
			}

			GuiManager.Instance.ShowTimer(true);
			LeftGameTime = Tournament.Duration * 60;
			penaltyForUnavalability = 6f / (Tournament.Duration * 60f) * 1.5f;

			// An empty string gives an empty table and leaves allHits at 0.
			ParseAndSetRating(string.Empty);

			// Every registered member gets a record up front, so absent players still show in the
			// table and can be penalized; Tournament is already set, so InitializePlayer does not
			// send options here.
			foreach (var member in tournamentGame.Players) {
				InitializePlayer(member.UserId);
			}

			UpdateRatingTable();
			if (AutoLoadedServer.TournamentGame != null)
			{
				// The capture file is named after the game id and stores a map from user id to
				// pilot name for playback.
				VideoHelper.StartVideoCapturing(System.IO.Path.Combine(Application.persistentDataPath, "Game", AutoLoadedServer.TournamentGame.Id + ".cv"), new VideoHeader()
				{
					Map = Options.SelectedLevel,
					ProtocolVersion = 1,
					Framerate = VideoHelper.VideoFps,
					Players = AutoLoadedServer.TournamentGame.Players.ToDictionary(player => Parser.To<string>(player.UserId), player => player.PilotName)
				});
			}
			
		}

		public bool IsTournament
		{
			get {
				return Tournament != null;
			}
		}

		public bool IsTrainingFreeFlyMission { get; private set; }

		public bool IsUserCustomServer { get; set; }

		private float leftGameTime = float.MaxValue;

		/// <summary>
		/// At 0 or less the setter calls FinishRound. Otherwise it updates the GUI only when the
		/// whole seconds change: going from 12.7 to 12.2 makes no call, but 11.9 pushes 11.
		/// </summary>
		public float LeftGameTime
		{
			get {
				return leftGameTime;
			}
			private set {
				leftGameTime = value;
				if (leftGameTime <= 0f) {
					FinishRound();
				} else {
					var leftTime = (int)leftGameTime;
					if (leftTime != this.LeftTime) {
						LeftTime = leftTime;
						GuiManager.Instance.SetTimer(LeftTime);
					}
				}
			}
		}

		/// <summary>
		/// Whole seconds last shown on the GUI timer.
		/// </summary>
		public int LeftTime { get; private set; }

		public int PlayersCount
		{
			get {
				return players != null ? players.Count : 0;
			}
		}

		public TournamentGame Tournament { get; private set; }

		/// <summary>
		/// Returns null for a null or empty string. Items without ':' are skipped, and an id that
		/// fails to parse becomes 0. A repeated id throws from Dictionary.Add. The rating is
		/// converted with the current culture.
		/// </summary>
		public static Dictionary<int, float> GetRatingTable(string tournamentRatingString)
		{
			Dictionary<int, float> ratingTabel = null;
			if (!string.IsNullOrEmpty(tournamentRatingString))
			{
				var items = tournamentRatingString.Split(ItemsDelimiter);
				ratingTabel = new Dictionary<int, float>(items.Length);
				foreach (var item in items)
				{
					var values = item.Split(ValuesDelimiter);
					if (values.Length >= 2)
					{
						int playerId;
						int.TryParse(values[0], out playerId);
						ratingTabel.Add(playerId, Convert.ToSingle(values[1]));
					}
				}
			}
			return ratingTabel;
		}

		/// <summary>
		/// Если игра есть на сервере, созраняет результаты и делает назначает таймер. Сначала отправлять, а только потом пересчитывать рейтинг.
		/// </summary>
		/// <returns>Результаты.</returns>	
		public Dictionary<int, RoundResult> CalculateExperience(string ratingString, out Team winTeam)
		{
			// Free-fly training uses narrower bounds of 13000 and 500.
			var RoundExperienceMax = !PlayerFactory.IsTrainingFreeFlyMission ? MaxRoundExperience : 13 * 1000;
			var RoundExperienceMin = !PlayerFactory.IsTrainingFreeFlyMission ? MinRoundExperience : HelicopterHitExperience;

			// The fields are written directly rather than through LeftGameTime, so FinishRound is
			// not triggered again.
			GuiManager.Instance.SetTimer(0);
			leftGameTime = 0;
			LeftTime = 0;

			// Replaces the local state with the given string before anything is computed from it.
			ParseAndSetRating(ratingString);

			var roundResults = new Dictionary<int, RoundResult>();
			var ratingTable = GetRatingTable(out winTeam);
			// On an auto-loaded tournament server only the results are stored; no rewards are
			// given and an empty dictionary is returned.
			if (AutoLoadedServer.IsAutoLoadedServer && IsTournament) {
				VideoHelper.StopVideoCapturing();
				StoreTournamentGameResults(ratingTable);
			} else if (ratingTable.Count > 0) {
				if (IsTournament){
					StoreTournamentGameResults(ratingTable);
				}
				// The table is sorted highest first, so the last row holds the lowest rating.
				// Subtracting it from every rating puts the bottom player at 0.
				var ratingOffset = -ratingTable[ratingTable.Count - 1].Value.Rating;
				var hitCount = (float)allHits;
				// With bounds 26000 and 1000 and RoundStake 1: zero hits gives 26000 - 25000 * 1 =
				// 1000, and one hit gives 26000 - 25000 * 0.5 = 13500. The value rises toward the
				// maximum as allHits grows.
				var roundExperience = RoundExperienceMax - (RoundExperienceMax - RoundExperienceMin) * Mathf.Pow((1 + (1f / Options.RoundStake)), -hitCount);
				var mineHelicopter = PlayerFactory.GetMineHelicopter();
				if (mineHelicopter != null)
				{
					// These multipliers come from the local helicopter's model and are applied to
					// every player's result.
					float experienceMultiplayer = RankHelper.GetHelicopterExperienceMultiplier(mineHelicopter.HelicopterModelType.GetValueOrDefault());
					float moneyMultiplayer = RankHelper.GetHelicopterMoneyMultiplier(mineHelicopter.HelicopterModelType.GetValueOrDefault());

					var helicoptersDictionary = PlayerFactory.GetHelicoptersDictionary();
					foreach (var record in ratingTable)
					{
						int playerId = record.Key;
						// Rated players without a helicopter in the scene get no result.
						if (helicoptersDictionary.ContainsKey(playerId))
						{
							var helicopter = helicoptersDictionary[playerId];
							float rating = record.Value.Rating + ratingOffset;
							// The bottom player, at a shifted rating of 0, gets RoundExperienceMin
							// times the multiplier. With roundExperience 13500 and a shifted
							// rating of 2: 13500 - 12500 / 1.96 ≈ 7122 before the multiplier.
							float experience = (roundExperience - (roundExperience - RoundExperienceMin) * Mathf.Pow(1.4f, -rating)) * experienceMultiplayer;
							int money = Mathf.RoundToInt(experience * moneyMultiplayer);
							roundResults.Add(playerId, new RoundResult
												{
													Experience = experience,
													Money = money,
													HitCount = record.Value.HitCount,
													DeathCount = record.Value.DeathCount,
													Team = helicopter.PlayerTeam,
													Rank = helicopter.Rank,
													HelicopterModel = helicopter.HelicopterModelType,
													UserName = helicopter.UserName,
													ProfileUserId = helicopter.ProfileUserId,
													FacebookUserId = helicopter.FacebookUserId,
													UserColor = helicopter.UserOrderNamber == -1 ? ColorHelper.AlmostWhiteColor : GuiColorManager.GetColorById(helicopter.UserOrderNamber)
												});
						}
					}
				}
				// Only the local pilot's entry actually credits the profile.
				AddExperienceAndMoney(roundResults, winTeam);
				// Win and loss statistics are skipped in free-fly training and on user custom
				// servers.
				if (!PlayerFactory.IsTrainingFreeFlyMission && !IsUserCustomServer)
				{
					CalculateGameStatistic(ratingTable);
				}
			}
			return roundResults;
		}

		/// <summary>
		/// In deathmatch a crash costs the player their full rating factor and counts a death. In
		/// other modes only the event and the reward bookkeeping happen. The death is recorded with
		/// no killer.
		/// </summary>
		public void CollisionDeath(int playerId)
		{
			var rating = 0f;
			switch (Options.GameType) {
				case GameType.Deathmatch:
					rating = CalculateRating(playerId);
					AddRating(playerId, -rating);
					break;
			}

			var attackedHelicopter = PlayerFactory.GetHelicopter(playerId);
			if (attackedHelicopter != null)
			{
				OnUserCrashed(attackedHelicopter);
				if (attackedHelicopter.IsMine)
				{
					RoundRewards.AddDeath(null);
				}
			}

			UpdateRatingTable();
		}

		public void FinishRound()
		{
			leftGameTime = 0;
			// The field is set to 0 before the event fires, so handlers see LeftGameTime as 0.
			OnRoundFinished(new EventArgs());
		}

		/// <summary>
		/// For player 3 with rating 1.5, 2 hits, 1 death and available, and allHits 120, the result
		/// is "3:1.5,2,1,True|120". With no players it is just "|120", which ParseAndSetRating
		/// still reads correctly.
		/// </summary>
		public string GetRatingString()
		{
			var result = new StringBuilder();
			if (players != null)
			{
				bool isFirst = true;
				foreach (var player in players)
				{
					result.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}{5}{4}{6}{4}{7}", isFirst ? string.Empty : ItemsDelimiter.ToString(CultureInfo.InvariantCulture),
					                    player.Key, ValuesDelimiter, player.Value.Rating, EnumerationDelimiter, player.Value.HitCount, player.Value.DeathCount, player.Value.IsAvailable);
					isFirst = false;
				}
			}
			result.AppendFormat("{0}{1}", RatingDelimiter, allHits);

			return result.ToString();
		}

		/// <summary>
		/// Получить таблицу рекордов
		/// </summary>
		/// <returns>Сотировання по убыванию рекордов игроков</returns>
		public List<KeyValuePair<int, RatingRecord>> GetRatingTable(out Team winTeam)
		{
			var result = players.ToList();
			result.Sort((o1, o2) => -o1.Value.Rating.CompareTo(o2.Value.Rating));

			winTeam = GetWinTeam();

			return result;
		}

		public void Hit(int playerId, int damage)
		{
			// Also creates a record for an unseen non-zero id. For example, damage 30 against a
			// victim factor of 1.2 adds 36.
			var rating = CalculateRating(playerId);
			allHits += (long)(damage * rating);
		}

		/// <summary>
		/// The victim's factor is taken before any rating changes, so both the kill bonus and the
		/// "killed the leader" check use the pre-hit standings.
		/// </summary>
		public void HitOpponent(int playerId, int opponentPlayerId)
		{
			var rating = 0f;
			rating = CalculateRating(opponentPlayerId);
			var helicopter = PlayerFactory.GetHelicopter(playerId);
			var opponent = PlayerFactory.GetHelicopter(opponentPlayerId);

			if (helicopter != null && opponent != null && helicopter.IsMine)
			{
				Team team;
				var sortedPlayer = GetRatingTable(out team);
				if (!opponent.IsAi)
				{
					var first = sortedPlayer.ElementAt(0);
					// The flag is true when the victim currently tops the table.
					RoundRewards.AddKill(first.Key == opponentPlayerId, opponentPlayerId, (int)opponent.Rank);
				}
			}

			switch (Options.GameType) {
				case GameType.Deathmatch:
					// With the victim at rating 0, the factor is 1.5^0 = 1: the shooter gains 1
					// and the victim loses 0.5, which also adds a hit and a death.
					AddRating(playerId, rating);
					AddRating(opponentPlayerId, -rating / 2);
					break;
			}

			var ownHelicopter = PlayerFactory.GetHelicopter(playerId);
			var opponentHelicopter = PlayerFactory.GetHelicopter(opponentPlayerId);
			if (ownHelicopter != null && opponentHelicopter != null)
			{
				OnUserHit(new UserHitEventArgs
				{
					Helicopter = ownHelicopter,
					OpponentHelicopter = opponentHelicopter
				});

				if (ownHelicopter.IsMine)
				{
					// With factor 1 and the same model multiplier on both sides, 1 * 500 * 2.51 =
					// 1255 XP; in training, 627.5 rounds to 628.
					var experienceToAdd = Mathf.RoundToInt(rating * HelicopterHitExperience * GetHitMultiplier(ownHelicopter, opponentHelicopter) * (PlayerFactory.IsTrainingFreeFlyMission ? .5f : 1f));
					Profile.Pilot.AddExperienceWithBonuses(experienceToAdd); //Тут идёт начисление опыта при уничтожении вертолёта танка. Тренировки рассмотрены.
					GuiManager.Instance.AddMessage(string.Format("+{0} XP", experienceToAdd));
				}

				// The local player was killed, so the killer's id is recorded as the cause of
				// death.
				if (opponentHelicopter.IsMine)
				{
					RoundRewards.AddDeath(playerId);
				}
			}

			UpdateRatingTable();
		}

		/// <summary>
		/// Unknown ids are ignored; the record is a reference, so the dictionary entry itself is
		/// updated.
		/// </summary>
		public void SetLastPosition(int userId, Vector3 position)
		{
			if (players.ContainsKey(userId))
			{
				var data = players[userId];
				data.LastPosition = position;
			}
		}

		public void SetLeftTime(float leftTime)
		{
			LeftGameTime = leftTime;
		}

		/// <summary>
		/// The timer is set first, so a leftTime of 0 or less finishes the round before the new
		/// ratings are applied.
		/// </summary>
		public void SynkRating(string ratingString, float leftTime)
		{
			LeftGameTime = leftTime;
			ParseAndSetRating(ratingString);
			UpdateRatingTable();
		}

		public void Tick(float time)
		{
			LeftGameTime -= time;
		}

		public void UpdatePlayers(List<Helicopter> helicopters)
		{
			// Work is done only when the helicopter count differs from the record count; only
			// visible helicopters with a positive order number are added.
			if (helicopters.Count != players.Count)
			{
				if (!IsTournament)
				{
					foreach (var helicopter in helicopters)
					{
						if ((helicopter != null) && (helicopter.UserOrderNamber > 0) && (helicopter.Model.Visible))
						{
							InitializePlayer(helicopter.UserOrderNamber);
						}
					}

					// Outside tournaments, records whose ids no longer match any helicopter are
					// dropped.
					ClearDisconnectedPlayers(helicopters);
					UpdateRatingTable();
				}
				else
				{
					foreach (var helicopter in helicopters)
					{
						if ((helicopter != null) && (helicopter.UserOrderNamber > 0) && (helicopter.Model.Visible))
						{
							InitializePlayer(helicopter.UserOrderNamber);
						}
					}
					
					UpdateRatingTable();

					// Penalties apply only after the ready period and before the end: with a 10
					// minute game and 30 seconds to ready, LeftTime must be between 1 and 569.
					if (LeftTime > 0 && LeftTime < Tournament.Duration * 60 - Options.TimeToReadyTournament)
					{
						PenaltyForUnavalability(PlayerFactory.HelicoptersInScene);
					}
				}
			}
		}

		/// <summary>
		/// Money goes to the local pilot only if winTeam is Undefined or matches their team, and
		/// GetWinTeam always returns Undefined; experience is added in every case. A rank change is
		/// flagged by comparing the new rank with OldRank.
		/// </summary>
		private static void AddExperienceAndMoney(Dictionary<int, RoundResult> roundResults, Team winTeam)
		{
			foreach (var result in roundResults)
			{
				var roundResult = result.Value;

				if ((winTeam == Team.Undefined) || (winTeam == roundResult.Team))
				{
					if (PlayerFactory.IsMineHelicopter(result.Key))
					{
						var finalMoney = Profile.Pilot.AddMoneyWithBonuses(roundResult.Money);

						// записываем как получили деньги на сервере (после боя)
						NetworkManager.LogMoney(Enums.MoneyHistoryType.BattleRewardReceived, "", finalMoney, false);
					}
				}

				if (PlayerFactory.IsMineHelicopter(result.Key))
				{
					Profile.Pilot.AddExperienceWithBonuses(Mathf.RoundToInt(roundResult.Experience)); //Прогресс бар обновляет 
				}
			}

			CommonGameObject.Instance.NewRank = Profile.Pilot.Rank;
			if (CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank)
			{
				CommonGameObject.Instance.HasPlayedGoodGame = true;
			}
		}

		/// <summary>
		/// Place counts from 1 in table order; first place counts a win and last counts a loss, so
		/// a lone player counts only the win.
		/// </summary>
		private static void CalculateGameStatistic(List<KeyValuePair<int, RatingRecord>> ratingTable)
		{
			int place = 0; //по рейтиногу место игрока
			foreach(var ratingRecord  in ratingTable)
			{
				place++;
				if (PlayerFactory.IsMineHelicopter(ratingRecord.Key))
				{
					switch (Options.GameType) {
						case GameType.Deathmatch:
							if (place == 1)
							{
								Profile.Pilot.DeathMatchWonNotOnlyBot++;
							}
							else if (place == ratingTable.Count)
							{
								Profile.Pilot.DeathMatchLost++;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// The change is rounded to 3 decimals. Unless isShare is set, a positive change counts a
		/// hit and a zero or negative change counts a death. Unknown ids are ignored.
		/// </summary>
		private void AddRating(int playerId, float rating, bool isShare = false)
		{
			if (players.ContainsKey(playerId))
			{
				var record = players[playerId];
				record.Rating += (float)Math.Round(rating, 3);
				if (!isShare) {
					if (rating > 0) {
						record.HitCount++;
					} else {
						record.DeathCount++;
					}
				}
			}
		}

		/// <summary>
		/// Рейтинг со знаком показывает сколько рекорда нужно отдать в случае убийства
		/// объекта.
		/// </summary>
		private float CalculateRating(int playerId)
		{
			var rating = GetPlayerRating(playerId);
			float result;
			if (rating > 0) {
				result = 2 - Mathf.Pow(1.4f, -rating);
			} else {
				result = Mathf.Pow(1.5f, rating);
			}
			return result; 
		}

		private void ClearDisconnectedPlayers(IEnumerable<Helicopter> helicopters)
		{
			// A null entry in helicopters would throw here, since every entry's order number is
			// read.
			var currentPlayerIds = helicopters.Select(h => h.UserOrderNamber).ToList();
			var allPlayerIds = players.Keys.ToList();
			foreach (int playerId in allPlayerIds)
			{
				if (!currentPlayerIds.Contains(playerId) && players.ContainsKey(playerId))
				{
					players.Remove(playerId);
				}
			}
		}

		/// <summary>
		/// Replaces Tournament.Results. Place is the 1-based index in the sorted list.
		/// </summary>
		private void CollectGameResults(List<KeyValuePair<int, RatingRecord>> results)
		{
			Tournament.Results = new List<TournamentGameResult>();

			foreach (var item in results)
			{
				var player = item.Value;
				var place = results.IndexOf(item) + 1;

				Tournament.Results.Add(new TournamentGameResult
				{
					Frags = player.HitCount,
					GameId = Tournament.Id,
					UserId = item.Key,
					Deaths = player.DeathCount,
					TournamentId = Tournament.TournamentId,
					Place = place,
					Rating = Math.Round(player.Rating, 3),
				});
			}
		}

		private float GetHitMultiplier(Helicopter ownHelicopter, Helicopter opponentHelicopter)
		{
			// Killing a helicopter whose model has a higher multiplier pays more: an opponent at
			// 1.2 and own at 1.0 gives 2.71.
			float diff = RankHelper.GetHelicopterExperienceMultiplier(opponentHelicopter.HelicopterModelType.GetValueOrDefault()) - RankHelper.GetHelicopterExperienceMultiplier(ownHelicopter.HelicopterModelType.GetValueOrDefault());
			return 2.51f + diff;
		}

		private float GetPlayerRating(int playerId)
		{
			// Id 0 is never created, so it throws KeyNotFoundException unless a record for 0 came
			// from a parsed string.
			InitializePlayer(playerId);
			return players[playerId].Rating;
		}

		private Team GetWinTeam()
		{
			return Team.Undefined;
		}

		/// <summary>
		/// Id 0 is ignored. Outside tournaments, each newly seen player triggers SendMineOptions.
		/// </summary>
		private void InitializePlayer(int playerId)
		{
			Logger.Log("InitializePlayer=" + playerId);
			if (playerId == 0)
				return;
			if (!players.ContainsKey(playerId))
			{
				players.Add(playerId, new RatingRecord());

				if (!IsTournament)
				{
					Helicopter.SendMineOptions();
				}
			}
		}

		private void OnRoundFinished(EventArgs e)
		{
			var handler = RoundFinished;
			if (handler != null) {
				handler(this, e);
			}
		}

		private void OnUserCrashed(Helicopter helicopter)
		{
			// The sender is the crashed helicopter, as the default handler expects.
			UserCrashed(helicopter, new EventArgs());
		}

		private void OnUserHit(UserHitEventArgs e)
		{
			// The sender here is this rating object, not a helicopter.
			UserHit(this, e);
		}

		/// <summary>
		/// Always discards the current records. A missing '|' leaves the table empty and allHits
		/// unchanged. Each record needs rating, hits and deaths; availability is optional and
		/// defaults to false. The rating is read with the invariant culture, while hits, deaths and
		/// allHits use the current culture. A repeated id throws.
		/// </summary>
		private void ParseAndSetRating(string rating)
		{
			Logger.Log("ParseAndSetRating=" + rating);
			players = new Dictionary<int, RatingRecord>();
			if (!string.IsNullOrEmpty(rating))
			{
				var totalval = rating.Split(RatingDelimiter);
				if (totalval.Length >= 2)
				{
					var items = totalval[0].Split(ItemsDelimiter);

					foreach (var item in items)
					{
						var values = item.Split(ValuesDelimiter);
						if (values.Length >= 2)
						{
							int playerId;
							int.TryParse(values[0], out playerId);
							var data = values[1].Split(EnumerationDelimiter);
							players.Add(playerId, new RatingRecord
							{
								Rating = Convert.ToSingle(data[0], CultureInfo.InvariantCulture),
								HitCount = Convert.ToInt32(data[1]),
								DeathCount = Convert.ToInt32(data[2]),
								IsAvailable = data.Length >= 4 ? Parser.To<bool>(data[3]) : false
							});
						}
					}
					allHits = Convert.ToInt64(totalval[1]);
				}
			}
		}

		/// <summary>
		/// Missing players are marked unavailable and lose the penalty on every call, so penalties
		/// pile up each time UpdatePlayers sees a count change. Present players are marked
		/// available again.
		/// </summary>
		private void PenaltyForUnavalability(IEnumerable<Helicopter> helicopters)
		{
			Logger.Log("PenaltyForUnavalability " + LeftTime + " Duration=" + (Tournament.Duration * 60 - Options.TimeToReadyTournament));
			var currentPlayerIds = helicopters.Where(h => h.UserOrderNamber > 0).Select(h => h.UserOrderNamber).ToList();
			var allPlayerIds = players.Keys.ToList();
			foreach (int playerId in allPlayerIds)
			{
				if (!currentPlayerIds.Contains(playerId))
				{
					if (players.ContainsKey(playerId))
					{
						players[playerId].IsAvailable = false;
						players[playerId].Rating -= penaltyForUnavalability;
					}
				}
				else if (players.ContainsKey(playerId))
				{
					players[playerId].IsAvailable = true;
				}
			}
		}

		private void ShareRatingBetweenOpponents(int ownPlayerId, float ratingToShare)
		{
			var allPlayerIds = players.Keys.ToList();
			if (allPlayerIds.Count > 1)
			{
				var ratingShare = ratingToShare / (allPlayerIds.Count - 1);
				foreach (var playerId in allPlayerIds)
				{
					if (playerId != ownPlayerId)
					{
						AddRating(playerId, ratingShare, true);
					}
				}
			}
		}

		/// <summary>
		/// The counter goes up before each send. An error response resends the same string until
		/// the counter passes 5. On success, NextStartTime becomes the seconds from the
		/// server-corrected local time to the server's UTC start time.
		/// </summary>
		private void StoreResults(string gameResultsString)
		{
			storeTournamentGameResultsAttentions++;
			TournamentRequests.StoreGameResults(gameResultsString, Tournament.TournamentId, Tournament.RoundLevel, Profile.UserId, (wwwRequest, result) =>
				{
					Logger.Log(result);
					var response = JsonUtils.DeserializeJsonBase<NextGameTime>(result);
					if (response.HasError)
					{
						UnityBehaviour.WriteToLog(string.Format("StoreGameResults error:{0}, Attention:{1}", response.Error, storeTournamentGameResultsAttentions), result);
						if (storeTournamentGameResultsAttentions <= 5)
						{
							StoreResults(gameResultsString);
						}
					}
					else
					{
						Logger.Log(response.StartTime);
						var local = DateTime.Now - TimeSpan.FromMilliseconds(GuiTournamentUpdater.TimeOffset);
						Options.NextStartTime = ((DateTime.SpecifyKind(response.StartTime, DateTimeKind.Utc).ToLocalTime()) - local).TotalSeconds;
					}
				});
		}

		/// <summary>
		/// Returns the result's ToString text, or an empty string for null.
		/// </summary>
		public string SerializeResults(TournamentGameResult result)
		{
			var sb = new StringBuilder();
			if (result != null) sb.AppendFormat("{0}", result);
			return sb.ToString();
		}

		private int GetPlace(int i)
		{
			if (i <= 6) { return 6; }
			if (i % 6 == 0) { return 6; }
			return i % 6;
		}

		#region Сохранение результатов турнира

		/// <summary>
		/// Exceptions are logged and swallowed, so CalculateExperience goes on to rewards even if
		/// storing fails; nothing is sent when there are no results.
		/// </summary>
		private void StoreTournamentGameResults(List<KeyValuePair<int, RatingRecord>> results)
		{
			try
			{
				if (IsTournament)
				{
					CollectGameResults(results);

					if (Tournament.Results.Count > 0)
					{
						string gameResultsString = Tournament.SerializeResults();
						Logger.Log("gameResultsString=" + gameResultsString);
						StoreResults(gameResultsString);
					}
				}
			}
			catch (Exception exception)
			{
				try
				{
					UnityBehaviour.WriteToLog("StoreTournamentGameResults error:" + exception.GetBaseException().Message);
				}
				finally
				{ }
			}
		}

		#endregion Сохранение результатов турнира


		/// <summary>
		/// Возвращает сумму очков по команде
		/// </summary>
		private float Sum(Dictionary<int, Helicopter> helicopters, Team team)
		{
			return players.Where(kvp => helicopters.ContainsKey(kvp.Key) && helicopters[kvp.Key].PlayerTeam == team).Sum(k => k.Value.Rating);
		}

		/// <summary>
		/// A tournament shows the table even with no players, so registered members appear from the
		/// start.
		/// </summary>
		private void UpdateRatingTable()
		{
			if (PlayersCount > 0 || IsTournament)
			{
				Team winTeam;
				GuiManager.Instance.UpdateRatingTable(GetRatingTable(out winTeam));
			}
		}
	}
}
