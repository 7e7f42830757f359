using System;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Resources.Objects.Missions.Scripts.MissionDescriptions
{
	/// <summary>
	/// Describes one mission, training or replay: its key (kept in the profile's list of completed
	/// missions), map, names and difficulty, and its stages. The MissionManager asks it for the
	/// stages once the level has loaded, then runs it every frame; the description forwards update
	/// and GUI to the stages, adds up their money and bonuses, and says when the mission is won or
	/// lost. By default the mission is won when its last stage ends.
	/// </summary>
	public abstract class MissionDescriptionBase
	{
		private MissionStateBase[] missionStates = new MissionStateBase[0];

		protected MissionDescriptionBase()
		{
			// The difficulty divides a target's hit points, so it starts at a defined value.
			ComplexityDegree = ComplexityDegree.Easy;
		}

		public event EventHandler MissionLose;

		public event EventHandler MissionWin;

		/// <summary>
		/// The mission's fixed name in the profile and the analytics.
		/// </summary>
		public abstract string Key { get; }

		/// <summary>
		/// The map the mission is flown on.
		/// </summary>
		public abstract Level Level { get; }

		/// <summary>
		/// The mission's title.
		/// </summary>
		public abstract string ShortName { get; }

		/// <summary>
		/// The text shown on the loading screen.
		/// </summary>
		public abstract string Description { get; }

		public ComplexityDegree ComplexityDegree { get; set; }

		/// <summary>
		/// Whether the player starts at the mission's own point (GetRespawnPoint) instead of the
		/// map's respawn points.
		/// </summary>
		public virtual bool UseCastomRespawnPoint
		{
			get { return false; }
		}

		/// <summary>
		/// Whether the full experience is paid only for the first win at a difficulty.
		/// </summary>
		public virtual bool OneTimeExperience
		{
			get { return false; }
		}

		public virtual string Bonus1Label
		{
			get { return string.Empty; }
		}

		public virtual string Bonus2Label
		{
			get { return string.Empty; }
		}

		public float Bonus1Value
		{
			get
			{
				float value = 0f;
				foreach (MissionStateBase state in missionStates)
				{
					value += state.GetMissionBonus1();
				}
				return value;
			}
		}

		public float Bonus2Value
		{
			get
			{
				float value = 0f;
				foreach (MissionStateBase state in missionStates)
				{
					value += state.GetMissionBonus2();
				}
				return value;
			}
		}

		/// <summary>
		/// Makes the mission's stages afresh for a run; the description follows their ends. The
		/// description is kept between runs (RESTART), so the last run's manager stops hearing its
		/// result.
		/// </summary>
		public MissionStateBase[] GetMissionStates(MissionManager manager)
		{
			MissionLose = null;
			MissionWin = null;
			missionStates = CreateMissionStates();
			foreach (MissionStateBase state in missionStates)
			{
				state.MissionStateEnded += OnStateEnded;
			}
			return missionStates;
		}

		public virtual Vector3 GetRespawnPoint()
		{
			return Vector3.zero;
		}

		public float GetMissionEarning()
		{
			float earning = 0f;
			foreach (MissionStateBase state in missionStates)
			{
				earning += state.GetMissionEarning();
			}
			return earning;
		}

		/// <summary>
		/// The experience a win gives (none unless the mission says otherwise).
		/// </summary>
		public virtual float GetMissionExperience()
		{
			return 0f;
		}

		/// <summary>
		/// Every stage gets the frame; a stage acts only while it is the current one.
		/// </summary>
		public void OnUpdate()
		{
			foreach (MissionStateBase state in missionStates)
			{
				state.OnUpdate();
			}
		}

		public void OnGUI()
		{
			foreach (MissionStateBase state in missionStates)
			{
				state.OnGUI();
			}
		}

		protected abstract MissionStateBase[] CreateMissionStates();

		/// <summary>
		/// Runs when the last stage has ended: the mission is won.
		/// </summary>
		protected virtual void OnLastStateEnded()
		{
			OnMissionWin();
		}

		protected void OnMissionWin()
		{
			EventHandler handler = MissionWin;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected void OnMissionLose()
		{
			EventHandler handler = MissionLose;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void OnStateEnded(object sender, EventArgs e)
		{
			if (missionStates.Length > 0 && sender == missionStates[missionStates.Length - 1])
			{
				OnLastStateEnded();
			}
		}
	}
}
