using Assets.Resources.Objects.Helicopters.Scripts;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

namespace Assets.Scripts.Utils.Network
{
	/// <summary>
	/// The game's messages to the players of a Photon game. Each call is an RPC through one
	/// PhotonView that every player has (a hidden object kept across levels, with a fixed scene
	/// view id), and its [RPC] receiver hands the message on to the game: GameContent,
	/// PlayerFactory, ProjectileFactory, a Helicopter. Photon carries numbers, strings and vectors,
	/// so enums travel as numbers and a helicopter's options as their fields. An RPC to All runs
	/// here too, so a round started or finished in training or offline is heard by this machine.
	/// </summary>
	public static class PhotonRpcFunctions
	{
		private const int RpcViewId = 999;

		private static PhotonView rpcView;

		/// <summary>
		/// The master starts a round for everyone.
		/// </summary>
		public static void StartRound()
		{
			View.RPC("RpcStartRound", PhotonTargets.All);
		}

		public static void RoundFinished(string ratingString)
		{
			View.RPC("RpcRoundFinished", PhotonTargets.All, ratingString);
		}

		/// <summary>
		/// The master's rating and round clock for the other players.
		/// </summary>
		public static void SynkRating(string ratingString, float leftTime)
		{
			View.RPC("RpcSynkRating", PhotonTargets.Others, ratingString, leftTime);
		}

		/// <summary>
		/// A player's helicopter options, kept for players who join later, so that each player can
		/// build the others' helicopters.
		/// </summary>
		public static void StoreHelicopterOptions(HelicopterInitialParameters parameters)
		{
			View.RPC("RpcStoreHelicopterOptions", PhotonTargets.AllBuffered, parameters.UserOrderNumber, parameters.UserName, (int)parameters.ModelType, (int)parameters.ModelSkin, (int)parameters.Team, (int)parameters.Rank, parameters.ProfileUserId, parameters.FacebookUserId, parameters.HasVipStatus, parameters.StickerId);
		}

		/// <summary>
		/// The helicopter of the player targetUserId was hit by the player playerId.
		/// </summary>
		public static void HitHelicopter(int targetUserId, int playerId, int damage, int armoryItem, ProjectileType projectileType)
		{
			View.RPC("RpcHitHelicopter", PhotonTargets.All, targetUserId, playerId, damage, armoryItem, (int)projectileType);
		}

		/// <summary>
		/// A player's tick, every 10 seconds of its time, for the master's speed-hack check.
		/// </summary>
		public static void PlayerAntiHackTick(int userId)
		{
			View.RPC("RpcPlayerAntiHackTick", PhotonTargets.MasterClient, userId);
		}

		public static void AddScore(int playerId, int opponentUserId, int scoreToAdd)
		{
			View.RPC("RpcAddScore", PhotonTargets.All, playerId, opponentUserId, scoreToAdd);
		}

		/// <summary>
		/// The master tells a joining player its team, the rating, its spawn point and the game's
		/// settings.
		/// </summary>
		public static void SetGameInfo(PhotonPlayer player, int playerTeam, string startRating, Vector3 startPoint, int map, int roundStake, int gameType, int gameTime)
		{
			View.RPC("RpcSetGameInfo", player, playerTeam, startRating, startPoint, map, roundStake, gameType, gameTime);
		}

		/// <summary>
		/// The master loads the game's map for everyone, players who join later included.
		/// </summary>
		public static void LoadGameLevel(Level level)
		{
			View.RPC("RpcLoadGameLevel", PhotonTargets.AllBuffered, (int)level);
		}

		public static void AddChatMessage(int userId, string message)
		{
			View.RPC("RpcAddChatMessage", PhotonTargets.All, userId, message);
		}

		public static void SpawnProjectile(int projectileType, int armoryItem, Vector3 position, Vector3 forward, int playerId, int damage, float speed, int fireTargetUserId, int uniqueId)
		{
			View.RPC("RpcSpawnProjectile", PhotonTargets.All, projectileType, armoryItem, position, forward, playerId, damage, speed, fireTargetUserId, uniqueId);
		}

		public static void ShowAutoAimingRockerExplosion(int projectileId, Vector3 position)
		{
			View.RPC("RpcShowAutoAimingRockerExplosion", PhotonTargets.All, projectileId, position);
		}

		public static void ShowHelicopterExplosion(int helicopterId, Vector3 collisionPoint)
		{
			View.RPC("RpcShowHelicopterExplosion", PhotonTargets.All, helicopterId, collisionPoint);
		}

		public static void ShowHelicopterWaterExplosion(int helicopterId, Vector3 collisionPoint)
		{
			View.RPC("RpcShowHelicopterWaterExplosion", PhotonTargets.All, helicopterId, collisionPoint);
		}

		private static PhotonView View
		{
			get
			{
				if (rpcView == null)
				{
					GameObject rpcObject = new GameObject("PhotonRpcFunctions");
					Object.DontDestroyOnLoad(rpcObject);
					rpcView = rpcObject.AddComponent<PhotonView>();
					rpcView.viewID = RpcViewId;
					rpcObject.AddComponent<RpcReceiver>();
				}
				return rpcView;
			}
		}

		/// <summary>
		/// The receiving side: each [RPC] hands its message on to the game, in the order of the
		/// game's own method.
		/// </summary>
		private class RpcReceiver : MonoBehaviour
		{
			/// <summary>
			/// The round's start ends the wait for it: the wait-for-round screen closes.
			/// </summary>
			[RPC]
			private void RpcStartRound()
			{
				if (GameContent.Instance != null)
				{
					if (GameContent.Instance.IsWaitingForRound)
					{
						GameContent.Instance.DeactivateGui();
					}
					GameContent.Instance.RpcStartRound();
				}
			}

			[RPC]
			private void RpcRoundFinished(string ratingString)
			{
				if (GameContent.Instance != null)
				{
					GameContent.Instance.RpcRoundFinished(ratingString);
				}
			}

			[RPC]
			private void RpcSynkRating(string ratingString, float leftTime)
			{
				if (GameContent.Instance != null)
				{
					GameContent.Instance.RpcSynkRating(ratingString, leftTime);
				}
			}

			/// <summary>
			/// Kept until that player's helicopter is built; this player builds its own.
			/// </summary>
			[RPC]
			private void RpcStoreHelicopterOptions(int userOrderNumber, string userName, int modelType, int modelSkin, int team, int rank, int profileUserId, string facebookUserId, bool hasVipStatus, int stickerId)
			{
				if (PlayerFactory.IsMineHelicopter(userOrderNumber))
				{
					return;
				}

				Helicopter.UsersToInitialize[userOrderNumber] = new HelicopterInitialParameters
				{
					UserOrderNumber = userOrderNumber,
					UserName = userName,
					ModelType = (HelicopterModelType)modelType,
					ModelSkin = (Skin)modelSkin,
					Team = (Team)team,
					Rank = (Rank)rank,
					ProfileUserId = profileUserId,
					FacebookUserId = facebookUserId,
					HasVipStatus = hasVipStatus,
					StickerId = stickerId
				};
			}

			[RPC]
			private void RpcHitHelicopter(int targetUserId, int playerId, int damage, int armoryItem, int projectileType)
			{
				Helicopter target = PlayerFactory.GetHelicopter(targetUserId);
				if (target != null)
				{
					target.RpcHit(playerId, damage, projectileType, armoryItem);
				}
			}

			/// <summary>
			/// The helicopter keeps the verdict (isHacker).
			/// </summary>
			[RPC]
			private void RpcPlayerAntiHackTick(int userId)
			{
				Helicopter helicopter = PlayerFactory.GetHelicopter(userId);
				if (helicopter != null)
				{
					helicopter.CheckCheats();
				}
			}

			[RPC]
			private void RpcAddScore(int playerId, int opponentUserId, int scoreToAdd)
			{
				PlayerFactory.RpcAddScore(playerId, opponentUserId, scoreToAdd);
			}

			[RPC]
			private void RpcSetGameInfo(int playerTeam, string startRating, Vector3 startPoint, int map, int roundStake, int gameType, int gameTime)
			{
				PlayerFactory.RpcSetGameInfo(playerTeam, startRating, startPoint, map, roundStake, gameType, gameTime);
			}

			/// <summary>
			/// Loads the map through the loading screen, as a training is loaded, and starts the
			/// game once it has loaded.
			/// </summary>
			[RPC]
			private void RpcLoadGameLevel(int level)
			{
				Options.SelectedLevel = (Level)level;
				GuiMenuLoadingLevel.Description = PlayerFactory.GetHint();
				PlayerFactory.LoadLevel(Options.SelectedLevel.ToString());
				DialogsHelper.CurrentDialog = GameDialog.Game;
				GuiMenuLoadingLevel.ClickEnabled = false;
				GuiMenuLoadingLevel.IsOnline = true;
				StartCoroutine(PlayerFactory.NeedToStartGame(0, true));
			}

			[RPC]
			private void RpcAddChatMessage(int userId, string message)
			{
				if (GameContent.Instance != null)
				{
					GameContent.Instance.AddChatMessage(userId, message);
				}
			}

			[RPC]
			private void RpcSpawnProjectile(int projectileType, int armoryItem, Vector3 position, Vector3 forward, int playerId, int damage, float speed, int fireTargetUserId, int uniqueId)
			{
				if (ProjectileFactory.Instance != null)
				{
					ProjectileFactory.Instance.RpcSpawn(projectileType, position, forward, playerId, damage, speed, fireTargetUserId, uniqueId, armoryItem);
				}
			}

			[RPC]
			private void RpcShowAutoAimingRockerExplosion(int projectileId, Vector3 position)
			{
				if (ProjectileFactory.Instance != null)
				{
					ProjectileFactory.Instance.RpcShowAutoAimingRockerExplosion(projectileId, position);
				}
			}

			[RPC]
			private void RpcShowHelicopterExplosion(int helicopterId, Vector3 collisionPoint)
			{
				if (ProjectileFactory.Instance != null)
				{
					ProjectileFactory.Instance.RpcShowHelicopterExplosion(helicopterId, collisionPoint);
				}
			}

			[RPC]
			private void RpcShowHelicopterWaterExplosion(int helicopterId, Vector3 collisionPoint)
			{
				if (ProjectileFactory.Instance != null)
				{
					ProjectileFactory.Instance.RpcShowHelicopterWaterExplosion(helicopterId, collisionPoint);
				}
			}
		}
	}
}
