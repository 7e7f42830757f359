using System;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Utils.GameVideo;

/// <summary>
/// The replay of a recorded tournament game, played as a training on the game's map: the game's
/// id, the replay file's header (map and players) and its number of frames.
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
		get { return Localize("PlayVideo"); }
	}

	public override string Description
	{
		get { return string.Empty; }
	}

	protected override MissionStateBase[] CreateMissionStates()
	{
		throw new NotImplementedException("issue 9: the replay player (the frames of VideoFileReader driving the helicopters)");
	}
}
