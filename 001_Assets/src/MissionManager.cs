/*
 * Drives a single-player mission from start to result screen. InitMission takes the chosen
 * description from PlayerFactory, asks it for an ordered array of stage objects, and starts the
 * first through ChangeState. Each stage's MissionStateEnded advances to the next. The
 * description's win and lose events only set a flag and a one-second timer, and Update later shows
 * the completion menu and freezes the scene. Mission objects register here by id so stages and
 * objects can find or remove one another, and analytics events are logged at start, at end, and
 * per tutorial stage.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.Analytics;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Irrelevant.Assets.Scripts.Helpers;
using UnityEngine;
using Analytics = Assets.Plugins.Analytics.Analytics;

public class MissionManager : UnityBehaviour
{
    /// <summary>
    /// Registry of live mission objects keyed by UserId; MissionObject removes itself on
    /// destruction.
    /// </summary>
    private readonly Dictionary<int, MissionObject> missionObjects = new Dictionary<int, MissionObject>();
	private DateTime startMissionStageDateTime = DateTime.MinValue;

	/// <summary>
	/// Corners of the box in which stages spawn bots and which bots are limited to.
	/// </summary>
	public Vector3 MaxBotArea;
	public Vector3 MinBotArea;

	private bool isMissionLose;
	private bool isMissionWin;
	/// <summary>
	/// Shared countdown for both win and lose; each handler resets it to 1 second.
	/// </summary>
	private float missionEndTimer;
	private int missionStateIndex;
	private MissionStateBase[] missionStates;
	private int nextMissionObjectIndex;
	private int missionNumber;
	/// <summary>
	/// Wear when the mission started, compared with the current wear when the mission ends.
	/// </summary>
	private float helicopterWear;

	public static MissionManager Instance { get; private set; }

	public MissionDescriptionBase MissionDescription { get; private set; }

	/// <summary>
	/// Reading this consumes an id: starting from 0, successive reads return -1, -2, -3, so every
	/// caller gets a distinct negative value.
	/// </summary>
	public int NextMissionObjectIndex { get {
		nextMissionObjectIndex--;
		return nextMissionObjectIndex;
	} }

	public bool UseCastomRespawnPoint
	{
		get { return MissionDescription != null && MissionDescription.UseCastomRespawnPoint; }
	}

	public void AddMissionObject(int userId, MissionObject missionObject)
	{
		// Dictionary.Add throws if the id is already registered.
		missionObjects.Add(userId, missionObject);
	}

	public MissionObject GetMissionObjectById(int userId)
	{
		return missionObjects.ContainsKey(userId) ? missionObjects[userId] : null;
	}

	/// <summary>
	/// Returns the registry itself, so callers see later additions and removals.
	/// </summary>
	public Dictionary<int, MissionObject> GetMissionObjects()
	{
		return missionObjects;
	}

	public MissionDescriptionBase GetNextMission(MissionDescriptionBase missionDescriptionBase)
	{
        MissionDescriptionBase ret = missionDescriptionBase;
        // After the tutorial, the first listed mission follows at Easy regardless of the
        // tutorial's degree.
        if (missionDescriptionBase.Key == (new MissionDescriptionTutorial()).Key)
        {
            ret = GuiMenuChooseMission.AllMissions[0];
            ret.ComplexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy;
            return ret;
        }
		// The last mission wraps to the first; otherwise the entry after the match is taken. With
		// three missions, index 1 leads to index 2. Matching uses == against list entries.
		if (missionDescriptionBase == GuiMenuChooseMission.AllMissions[GuiMenuChooseMission.AllMissions.Count - 1])
		{
			ret = GuiMenuChooseMission.AllMissions[0];
		}
		else
		{
			for (var i = 0; i < GuiMenuChooseMission.AllMissions.Count; i++)
			{
				if (missionDescriptionBase == GuiMenuChooseMission.AllMissions[i])
				{
					ret = GuiMenuChooseMission.AllMissions[i + 1];
					break;
				}
			}
		}

		// The difficulty carries over by setting it on the shared description object from the
		// list.
		ret.ComplexityDegree = missionDescriptionBase.ComplexityDegree;
		return ret;
	}

	public Vector3 GetRespawnPoint()
	{
		if (MissionDescription != null)
		{
			return MissionDescription.GetRespawnPoint();
		}
		return Vector3.zero;
	}

	public void InitMission()
	{
		Options.GameType = GameType.Mission;
		Enabled = true;

		GuiManager.Instance.SetShowTeamColors(true);

		MissionDescription = PlayerFactory.MissionDescription;
				
		// The states must exist before ChangeState, which indexes into them.
		missionStates = MissionDescription.GetMissionStates(this);
		missionNumber = MissionHelper.GetMissionNumber(MissionDescription);

		helicopterWear = Profile.Pilot.Helicopter.Wear;

		MissionDescription.MissionLose += OnMissionLose;
		MissionDescription.MissionWin += OnMissionWin;
		// ChangeState increments first, so -1 makes the first stage index 0.
		missionStateIndex = -1;
		LogEventMissionStart();
		ChangeState();
	}

	public void RemoveMissionObject(int userId)
	{
		missionObjects.Remove(userId);
	}


	protected override void Awake()
	{
		Instance = this;
		// Stays disabled until InitMission turns it on.
		Enabled = false;
	}

	// timers are used instead of FSM because stopwatch in FSM state can not be stopped by game pause (multiple FSM states have to be used instead). 
	protected override void Update()
	{
		// The description stops getting updates once a win or loss is pending.
		if (!isMissionWin && !isMissionLose && MissionDescription != null)
		{
			MissionDescription.OnUpdate();
		}

		if (isMissionLose)
		{
			// Unscaled time keeps the countdown running even when Time.timeScale is 0.
			missionEndTimer -= Time.unscaledDeltaTime;
			if (missionEndTimer <= 0)
			{
				DelayedMissionLose();
				// Clearing the flag makes the delayed handler run once.
				isMissionLose = false;
			}
		}

		if (isMissionWin)
		{
			missionEndTimer -= Time.unscaledDeltaTime;
			if (missionEndTimer <= 0)
			{
				DelayedMissionWin();
				isMissionWin = false;
			}
		}
	}

	private void ChangeState()
	{
		missionStateIndex++;

		// Logged before initialising the next stage, so index - 1 still names the stage that just
		// finished.
		LogEventTutorialStageEnded();
		// Past the last stage nothing more is started.
		if (missionStateIndex < missionStates.Length)
		{
			missionStates[missionStateIndex].Init(this);
			missionStates[missionStateIndex].MissionStateEnded += OnMissionStateEnded;
		}
	}

	private void DelayedMissionLose()
	{
		LogEventMissionEnded();
		// A loss pays 10% of the earnings and no experience: 14500 becomes 1450.
		var missionEarning = Mathf.RoundToInt(MissionDescription.GetMissionEarning() * 0.1f);

		GuiMenuInGameSingleplayerComplete.Initialize(0, missionEarning);
		StopAllObjects();
	}

	private void DelayedMissionWin()
	{
		LogEventMissionEnded();

		var missionExperience = (int)MissionDescription.GetMissionExperience();
		var mod = 1f;
		// Replaying a completed one-time-experience mission gives a tenth of the experience by
		// integer division and halves the money and both bonuses: 14500 earnings become 7250.
		if (MissionHelper.IsMissionCompleted(MissionDescription.Key, MissionDescription.ComplexityDegree) && MissionDescription.OneTimeExperience) {
			missionExperience /= 10;
			mod = 0.5f;
		}

		GuiMenuInGameSingleplayerComplete.Initialize(
			missionExperience,
			(int)(MissionDescription.GetMissionEarning() * mod),
			true,
			MissionDescription.Bonus1Label, (int)(MissionDescription.Bonus1Value * mod),
			MissionDescription.Bonus2Label, (int)(MissionDescription.Bonus2Value * mod));
		
		StopAllObjects();
	}

	private void OnMissionLose(object sender, EventArgs e)
	{
		LogEventMissionLose();
		isMissionLose = true;
		missionEndTimer = 1;
		AudioManager.StartPlayLoop(AudioEvent.MissionFailed, 1);
	}

	private void OnMissionStateEnded(object sender, EventArgs e)
	{
		ChangeState();
	}

	private void OnMissionWin(object sender, EventArgs e)
	{
		LogEventMissionWin();
		isMissionWin = true;
		missionEndTimer = 1;
		AudioManager.StartPlayLoop(AudioEvent.MissionComplete, 1);
	}

	private void StartAllObjects()
	{
		// Re-enables every rocket, resumes local helicopters and shows the GUI, undoing
		// StopAllObjects.
		var missiles = FindObjectsOfType(typeof(PvoRocketObject));
		foreach (PvoRocketObject missile in missiles)
		{
			missile.Enabled = true;
		}

		var helicopters = PlayerFactory.HelicoptersInScene;
		foreach (var item in helicopters)
		{
			if (item.IsLocal) {
				item.Resume();
			}
		}
		GuiManager.Instance.ShowGuiElements();
	}

	private void StopAllObjects()
	{
		var missiles = FindObjectsOfType(typeof(PvoRocketObject));
		foreach (PvoRocketObject missile in missiles)
		{
			missile.Enabled = false;
		}

		var helicopters = PlayerFactory.HelicoptersInScene;
		foreach (var item in helicopters)
		{
			// Only local helicopters are paused.
			if (item.IsLocal) {
				item.Pause(false);
			}
		}
		GuiManager.Instance.HideGuiElements();
	}

	private void LogEventMissionStart()
	{
		// Free-fly training logs no start event.
		if (MissionDescription is MissionDescriptionTrainingFreeFly) return;

		var startEvent = "m_start_" + missionNumber + MissionDescription.Key + "_" + MissionDescription.ComplexityDegree;
		var level = "lvl" + ((int)Profile.Pilot.Rank);
		// Money and gold are logged as two separate events under the same start name.
		Assets.Plugins.Analytics.Analytics.LogEvent("Mission", startEvent, level + "_silver", Profile.Pilot.Money);
		Assets.Plugins.Analytics.Analytics.LogEvent("Mission", startEvent, level + "_gold", Profile.Pilot.Gold);
	}

	private void LogEventMissionEnded()
	{
		var endEvent = "m_end_" + missionNumber + MissionDescription.Key + "_" + MissionDescription.ComplexityDegree;
		var level = "lvl" + ((int)Profile.Pilot.Rank);
		// Wear lost as a percentage: a drop from 0.80 to 0.75 logs 5.
		int wearLost = Mathf.RoundToInt((helicopterWear - Profile.Pilot.Helicopter.Wear) * 100.0f);
		Assets.Plugins.Analytics.Analytics.LogEvent("Mission", endEvent, level, wearLost);
	}

	private void LogEventMissionWin()
	{
		var missionKey = missionNumber + MissionDescription.Key + "_" + MissionDescription.ComplexityDegree;
		Assets.Plugins.Analytics.Analytics.LogEvent("Mission", "mstart_" + missionKey, "completed", 1);
	}

	private void LogEventMissionLose()
	{
		var missionKey = missionNumber + MissionDescription.Key + "_" + MissionDescription.ComplexityDegree;
		Assets.Plugins.Analytics.Analytics.LogEvent("Mission", "mstart_" + missionKey, "failed", 1);
	}

	private void LogEventTutorialStageEnded()
	{
		if (MissionDescription is MissionDescriptionTutorial)
		{
			// The first call, at index 0, only records the start time; each later call logs the
			// previous stage's duration in whole seconds.
			if (missionStateIndex != 0)
			{
				TimeSpan duration = DateTime.Now - startMissionStageDateTime;
				// The stage name is the type name with "MissionTutorial" removed.
				var stageName = missionStates[missionStateIndex - 1].GetType().Name.Replace("MissionTutorial", string.Empty);
				Assets.Plugins.Analytics.Analytics.LogEvent("Tutorial", "tutorial_yes", "stage_" + stageName, (long)duration.TotalSeconds);
			}
			startMissionStageDateTime = DateTime.Now;
		}
	}
    
    public void DrawGUI()
    {
        if (MissionDescription != null)
            MissionDescription.OnGUI();
    }
}
