using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

/// <summary>
/// One stage of a mission. The mission's description makes its stages (GetMissionStates), the
/// MissionManager starts them one after the other with Init, and a stage says it is over with
/// OnMissionStateEnded. The description runs OnUpdate and OnGUI of every stage each frame, so a
/// stage that must act only while it is the current one keeps its own flag. Each stage adds its
/// money and bonuses to the mission's result.
/// </summary>
public abstract class MissionStateBase
{
	/// <summary>
	/// Raised when the stage is over; the MissionManager then starts the next one.
	/// </summary>
	public event EventHandler MissionStateEnded;

	/// <summary>
	/// The manager running the mission, set by Init.
	/// </summary>
	public MissionManager MissionManager { get; private set; }

	/// <summary>
	/// Starts the stage.
	/// </summary>
	public virtual void Init(MissionManager manager)
	{
		MissionManager = manager;
	}

	public virtual void OnUpdate()
	{
	}

	public virtual void OnGUI()
	{
	}

	/// <summary>
	/// The money this stage earns for the mission (none unless the stage says otherwise).
	/// </summary>
	public virtual float GetMissionEarning()
	{
		return 0f;
	}

	public virtual float GetMissionBonus1()
	{
		return 0f;
	}

	public virtual float GetMissionBonus2()
	{
		return 0f;
	}

	protected void OnMissionStateEnded(EventArgs e)
	{
		EventHandler handler = MissionStateEnded;
		if (handler != null)
		{
			handler(this, e);
		}
	}

	/// <summary>
	/// Makes an instance of the prefab at the Resources path, placed as given.
	/// </summary>
	protected GameObject InstantiateObject(string path, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)), position, rotation);
	}

	protected static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
	{
		return UnityEngine.Object.Instantiate(original, position, rotation);
	}

	/// <summary>
	/// Puts a bot of the model in the game at the position, on the team, flying at the mission's
	/// difficulty.
	/// </summary>
	protected HelicopterAI LoadBot(HelicopterModelType modelType, Vector3 position, Team team)
	{
		return GameContent.Instance.CreateBot(modelType, position, team, MissionManager.MissionDescription.ComplexityDegree);
	}
}
