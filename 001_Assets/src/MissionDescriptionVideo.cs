using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.GameVideo;
using Assets.Scripts.World.Players;
using UnityEngine;

/// <summary>
/// The replay of a recorded tournament game, played as a training on the game's map: the game's
/// id, the replay file's header (map and players) and its number of frames. Its one stage plays
/// the frames VideoFileReader reads, at the header's frame rate in game time: each recorded
/// helicopter is a model moved to its recorded place, and the recorded explosions and messages
/// are shown. The mission is won when the frames run out.
/// </summary>
public class MissionDescriptionVideo : MissionDescriptionBase
{
	/// <summary>
	/// Whether a replay is playing now (sounds of the game are then not played again).
	/// </summary>
	public static bool IsVideoPlay { get; private set; }

	public int GameId { get; set; }

	public VideoHeader VideoHeader { get; set; }

	public int CountFrames { get; set; }

	/// <summary>The downloaded replay, read again from its start each time the replay plays.</summary>
	public string FilePath { get; set; }

	public override string Key
	{
		get { return "Video" + GameId; }
	}

	public override Level Level
	{
		get { return VideoHeader.Map; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.PlayVideo); }
	}

	public override string Description
	{
		get { return string.Empty; }
	}

	protected override MissionStateBase[] CreateMissionStates()
	{
		return new MissionStateBase[] { new VideoPlayer(VideoHeader != null && VideoHeader.Framerate > 0 ? VideoHeader.Framerate : VideoHelper.VideoFps, FilePath) };
	}

	private class VideoPlayer : MissionStateBase
	{
		private readonly int framerate;
		private readonly string filePath;
		private readonly Dictionary<int, GameObject> helicopters = new Dictionary<int, GameObject>();
		private float playedSeconds;
		private int position;
		private bool isPlaying;

		public VideoPlayer(int framerate, string filePath)
		{
			this.framerate = framerate;
			this.filePath = filePath;
		}

		public override void Init(MissionManager manager)
		{
			base.Init(manager);
			IsVideoPlay = true;
			isPlaying = false;
			position = -1;
			playedSeconds = 0f;
			// The reader may stand at the end or in the middle (a replay played again): the
			// frames play once it has read the file's start again.
			VideoFileReader.StartRead(filePath, delegate { isPlaying = true; });
		}

		/// <summary>
		/// Every frame up to the time played is taken in turn, so no explosion or message is
		/// skipped; the helicopters take the places of the last one.
		/// </summary>
		public override void OnUpdate()
		{
			if (!isPlaying)
			{
				return;
			}

			playedSeconds += Time.deltaTime;
			VideoFrame frame = null;
			while (position < (int)(playedSeconds * framerate))
			{
				position++;
				frame = VideoFileReader.GetVideoFrameAtPosition(position);
				if (frame == null)
				{
					Stop();
					return;
				}
				ShowEvents(frame);
			}
			if (frame != null)
			{
				ShowHelicopters(frame);
			}
		}

		private void Stop()
		{
			isPlaying = false;
			IsVideoPlay = false;
			VideoFileReader.EndRead();
			OnMissionStateEnded(EventArgs.Empty);
		}

		private void ShowEvents(VideoFrame frame)
		{
			foreach (ExplosionFrameData explosion in frame.FrameExplosions)
			{
				switch (explosion.ExplosionType)
				{
					case ExplosionType.HelicopterExplosion:
						Instantiate(GameContent.Instance.HelicopterExplosion, explosion.Position, Quaternion.identity);
						break;
					case ExplosionType.HelicopterWaterExplosion:
						Instantiate(GameContent.Instance.HelicopterExplosionWater, explosion.Position, Quaternion.identity);
						break;
					default:
						ProjectileFactory.InstantiateRocketHitEffect(explosion.Position, false, ArmoryItem.MissileDefault);
						break;
				}
			}

			foreach (MessageFrameData message in frame.FrameMessages)
			{
				LocalizationKey text = message.MessageType == GuiMessageType.UserCrashed ? LocalizationKey.UserCrashed : LocalizationKey.UserKilled;
				GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(text), message.MessageParams));
			}
		}

		private void ShowHelicopters(VideoFrame frame)
		{
			foreach (HelicopterFrameData data in frame.HelicopterFrameDatas)
			{
				GameObject model;
				if (!helicopters.TryGetValue(data.UserId, out model))
				{
					string prefabPath = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(data.HelicopterModel).PrefabPath;
					model = InstantiateObject(prefabPath, data.Position, data.Rotation);
					model.name = "Video " + data.UserId;
					helicopters.Add(data.UserId, model);
				}
				model.transform.position = data.Position;
				model.transform.rotation = data.Rotation;
				model.SetActive(data.Visible);
			}
		}
	}
}
