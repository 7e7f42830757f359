using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts;
using UnityEngine;
using AudioSrc = Assets.Scripts.AudioManager.AudioSrc;

/// <summary>
/// Plays the game's sounds (AudioEvent) with their clips from AudioSrc: one-shots placed in the
/// world, which fade with distance; one-shots heard everywhere, on the source of their priority;
/// and looped sounds, one per event, until stopped. The sources live on an object of the current
/// level, so a level change silences them.
/// </summary>
public static class AudioManager
{
	/// <summary>
	/// How far a sound placed in the world carries when the caller gives no distance.
	/// </summary>
	private const int DefaultMaxDistance = 500;

	private static readonly Dictionary<AudioEvent, AudioSource> Loops = new Dictionary<AudioEvent, AudioSource>();
	private static readonly Dictionary<int, AudioSource> Channels = new Dictionary<int, AudioSource>();
	private static readonly string[] BulletHitClips =
		{
			AudioSrc.HitVehicleWithBulletDamage01, AudioSrc.HitVehicleWithBulletDamage02, AudioSrc.HitVehicleWithBulletDamage03,
			AudioSrc.HitVehicleWithBulletDamage04, AudioSrc.HitVehicleWithBulletDamage05
		};

	private static GameObject audioObject;
	private static AudioSource targetingSource;

	/// <summary>
	/// Stops every sound and forgets the loaded clips (at the start and end of a level).
	/// </summary>
	public static void ResetSoundCache()
	{
		StopPlayAllLoopedSounds();
		foreach (var channel in Channels.Values)
		{
			if (channel != null)
			{
				channel.Stop();
			}
		}
		if (targetingSource != null)
		{
			targetingSource.Stop();
		}
		Loops.Clear();
		Channels.Clear();
		targetingSource = null;
		AudioSources.Instance.Sources.Clear();
	}

	public static void StopPlayAllLoopedSounds()
	{
		foreach (var loop in Loops.Values)
		{
			if (loop != null)
			{
				loop.Stop();
			}
		}
		UpdateTargetingSound(false);
	}

	/// <summary>
	/// Plays the sound once at the position; it fades out over DefaultMaxDistance.
	/// </summary>
	public static void Play(AudioEvent audioEvent, Vector3 position)
	{
		Play(audioEvent, position, DefaultMaxDistance);
	}

	/// <summary>
	/// Plays the sound once at the position; it fades out linearly over maxDistance.
	/// </summary>
	public static void Play(AudioEvent audioEvent, Vector3 position, int maxDistance)
	{
		var clip = GetClip(audioEvent);
		var soundObject = new GameObject("Sound " + audioEvent);
		soundObject.transform.position = position;
		var source = soundObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.maxDistance = maxDistance;
		source.panLevel = 1f;
		source.Play();
		Object.Destroy(soundObject, clip != null ? clip.length + 0.1f : 0f);
	}

	/// <summary>
	/// Plays the sound once, heard everywhere, on the source kept for this priority (a sound of the
	/// same priority still playing is cut).
	/// </summary>
	public static void Play(AudioEvent audioEvent, int priority, float volume = 1f)
	{
		var source = GetChannel(priority);
		source.Stop();
		source.clip = GetClip(audioEvent);
		source.volume = Mathf.Clamp01(volume);
		source.loop = false;
		source.Play();
	}

	/// <summary>
	/// Loops the sound, heard everywhere, until StopPlayLoop. If it is already looping it goes on
	/// (at the new volume), unless restart asks to start it over.
	/// </summary>
	public static void StartPlayLoop(AudioEvent audioEvent, float volume, bool restart = false, int priority = 128)
	{
		AudioSource source;
		if (!Loops.TryGetValue(audioEvent, out source) || source == null)
		{
			source = CreateSource("Loop " + audioEvent);
			source.clip = GetClip(audioEvent);
			source.loop = true;
			Loops[audioEvent] = source;
		}
		source.volume = Mathf.Clamp01(volume);
		source.priority = priority;
		if (restart)
		{
			source.Stop();
		}
		if (!source.isPlaying)
		{
			source.Play();
		}
	}

	public static void StopPlayLoop(AudioEvent audioEvent)
	{
		AudioSource source;
		if (Loops.TryGetValue(audioEvent, out source) && source != null)
		{
			source.Stop();
		}
	}

	/// <summary>
	/// The beeping while a homing missile is taking aim: started when aiming, stopped when not.
	/// </summary>
	public static void UpdateTargetingSound(bool isTargeting)
	{
		if (isTargeting)
		{
			if (targetingSource == null)
			{
				targetingSource = CreateSource("Targeting");
				targetingSource.clip = AudioSources.Instance.GetClip(AudioSrc.AimIsBeenTargeting);
				targetingSource.loop = true;
			}
			if (!targetingSource.isPlaying)
			{
				targetingSource.Play();
			}
		}
		else if (targetingSource != null)
		{
			targetingSource.Stop();
		}
	}

	/// <summary>
	/// The machine gun's firing loop; every gun fires with the same sound.
	/// </summary>
	public static AudioClip GetAudioClipForFireMachineGun(ArmoryItem gun)
	{
		return AudioSources.Instance.GetClip(AudioSrc.FireMachineGun);
	}

	/// <summary>
	/// The rocket launcher's firing loop for the rocket type.
	/// </summary>
	public static AudioClip GetAudioClipForFireRocketGun(ArmoryItem rocket)
	{
		string path;
		switch (rocket)
		{
			case ArmoryItem.RocketFire:
				path = AudioSrc.FireRocket;
				break;
			case ArmoryItem.RocketExplosive:
				path = AudioSrc.FireRDRocket;
				break;
			case ArmoryItem.RocketBlind:
				path = AudioSrc.FireEMIRocket;
				break;
			default:
				path = AudioSrc.FireRocketWithoutTargeting;
				break;
		}
		return AudioSources.Instance.GetClip(path);
	}

	/// <summary>
	/// The engine sound of the model: AudioSources/Engines/&lt;model name&gt;.
	/// </summary>
	public static AudioClip GetHelicopterEngineSound(HelicopterModelType modelType)
	{
		var data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(modelType);
		return AudioSources.Instance.GetClip("AudioSources/Engines/" + data.ModelName);
	}

	private static AudioClip GetClip(AudioEvent audioEvent)
	{
		return AudioSources.Instance.GetClip(GetPath(audioEvent));
	}

	private static string GetPath(AudioEvent audioEvent)
	{
		switch (audioEvent)
		{
			case AudioEvent.GunHit:
				return BulletHitClips[Random.Range(0, BulletHitClips.Length)];
			case AudioEvent.RocketHit:
				return AudioSrc.HitVehicleWithRocket1;
			case AudioEvent.LowHealth:
				return AudioSrc.LowHealth;
			case AudioEvent.UnderAttack:
				return AudioSrc.UnderAttack;
			case AudioEvent.AimIsTargeted:
				return AudioSrc.AimIsTargeted;
			case AudioEvent.ExplosionHelicopter:
				return AudioSrc.ExplosionHelicopter;
			case AudioEvent.ExplosionHelicopterWater:
				return AudioSrc.ExplosionHelicopterWater;
			case AudioEvent.ExplosionObject:
				return AudioSrc.ExplosionObject;
			case AudioEvent.NucleareMissile:
				return AudioSrc.NucleareMissile;
			case AudioEvent.MissionComplete:
				return AudioSrc.MissionComplete;
			case AudioEvent.MissionFailed:
				return AudioSrc.MissionFailed;
			case AudioEvent.ShuttleLaunch:
				return AudioSrc.ShuttleLaunch;
			case AudioEvent.ShuttleFly:
				return AudioSrc.ShuttleFly;
			case AudioEvent.YouWin:
				return AudioSrc.YouWin;
			default:
				return AudioSrc.YouLoose;
		}
	}

	private static AudioSource GetChannel(int priority)
	{
		AudioSource source;
		if (!Channels.TryGetValue(priority, out source) || source == null)
		{
			source = CreateSource("Channel " + priority);
			source.priority = priority;
			Channels[priority] = source;
		}
		return source;
	}

	/// <summary>
	/// A source heard everywhere (no distance fading), on the sound object of the current level.
	/// </summary>
	private static AudioSource CreateSource(string name)
	{
		if (audioObject == null)
		{
			audioObject = new GameObject("AudioManager");
		}
		var sourceObject = new GameObject(name);
		sourceObject.transform.parent = audioObject.transform;
		var source = sourceObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.panLevel = 0f;
		return source;
	}
}
