/*
 * A damageable mission target with a health value that never goes below zero. Init must run first:
 * it sets the health, team and id, and the manager used on destruction. Hit applies damage from
 * any source, and HitTeam ignores damage from the object's own team. On the hit that brings health
 * to zero, either one raises MissionObjectDestroyed, removes the object from the manager's
 * registry, destroys its GameObject and plays an effect.
 */
using System;
using UnityEngine;

public class MissionObject : UnityBehaviour
{
	protected MissionManager manager;
	private float health;
	private bool isDestroyed;
	private bool isShar;

	public event EventHandler MissionObjectDestroyed;

	public float Health
	{
		get
		{
			return health;
		}
		protected set
		{
			// Clamps at zero: 30 health hit for 50 becomes 0, not -20.
			health = Mathf.Max(0, value);
		}
	}

	public virtual string IndicatorTexturePath
	{
		get { return "Textures/ggui house marker"; }
	}

	public Team PlayerTeam { get; set; }

	public int Priority { get; set; }

	public int UserId { get; set; }

	private bool needShowHealth = true;

	public bool NeedShowHealth 
	{
		get 
		{
			return this.needShowHealth;
		}
		set 
		{
			this.needShowHealth = value;
		}
	}

	public virtual void Hit(int playerId, int damage)
	{
		// isDestroyed keeps a second lethal hit from raising the event or unregistering again.
		if (!isDestroyed)
		{
			Health -= damage;
			if (Health <= 0)
			{
				isDestroyed = true;
				OnMissionObjectDestroyed(new EventArgs());
				manager.RemoveMissionObject(UserId);
				// Unity destroys the object at the end of the frame, so transform.position is
				// still readable for the effect below.
				Destroy(gameObject);
				// With isShar set, a prefab effect and a sound replace ShowExplosion.
				if (isShar)
				{
					Instantiate(Resources.Load("Prefabs/eff shar_kill"), transform.position, Quaternion.identity);
					AudioManager.Play(AudioEvent.ExplosionObject, transform.position);
				}
				else
				{
					ShowExplosion();
				}
			}
		}
	}

	public virtual void HitTeam(Team team, int damage)
	{
		if (!isDestroyed)
		{
			if (PlayerTeam == team)
				return;

			Health -= damage;
			if (Health <= 0)
			{
				isDestroyed = true;
				OnMissionObjectDestroyed(new EventArgs());
				manager.RemoveMissionObject(UserId);
				Destroy(gameObject);
				if (isShar)
				{
					Instantiate(Resources.Load("Prefabs/eff shar_kill"), transform.position, Quaternion.identity);
					AudioManager.Play(AudioEvent.ExplosionObject, transform.position);
				}
				else
				{
					ShowExplosion();
				}
			}
		}
	}

	public virtual void Init(int userId, Team playerTeam, float health, MissionManager missionManager, bool isShar)
	{
		isDestroyed = false;
		UserId = userId;
		PlayerTeam = playerTeam;
		Health = health;
		manager = missionManager;
		this.isShar = isShar;
	}

	public virtual void ShowExplosion()
	{
		ProjectileFactory.ShowExplosion(transform.position);
	}

	public void OnMissionObjectDestroyed(EventArgs e)
	{
		// Copying the delegate first keeps a subscriber who unsubscribes between the null check
		// and the call from causing a null invocation.
		var handler = MissionObjectDestroyed;
		if (handler != null)
			handler(this, e);
	}
}
