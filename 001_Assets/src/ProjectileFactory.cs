/*
 * Spawns, recycles and removes bullets, rockets and auto-aiming rockets, and plays pooled hit
 * effects where they strike. Fire calls make a random id and go to RpcSpawn on the singleton
 * Instance, or to PhotonRpcFunctions for auto-aiming rockets. RpcSpawn takes an idle projectile
 * from a queue chosen by armory item, or instantiates a prefab, then registers it in the static
 * Projectiles dictionary under that id. The explosion methods place an effect and then call
 * RemoveProjectile, which puts bullets and rockets back in their queue and destroys anything else.
 * Hit effects sit in lists with parallel timeout lists that Update counts down. Awake must run
 * first, since it sets Instance and empties the effect lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.ExitGames.Client.Photon.LoadBalancing;
using Assets.Scripts.Utils.GameVideo;
using Assets.Scripts.Utils.Network;
using Irrelevant.Assets.Scripts.World.Projectile;
using Scripts.Utils;

using UnityEngine;

/// <summary>
/// Script that represents factory to spawn local/remote
/// projectiles in the game and control their behaviour.
/// </summary>
public class ProjectileFactory : UnityBehaviour
{
    #region Constants

    /// <summary>
    /// Maximum objects that should be allocated for bullet hit effect
    /// </summary>
    private const int MaxBulletHitEffectsObjects = 15;

    /// <summary>
    /// Cap on pooled rocket hit effects, applied to the land list and the water list separately in
    /// InstantiateRocketHitEffect.
    /// </summary>
    private const int MaxRocketHitEffectsObjects = 10;

    /// <summary>
    /// Cap on pooled nuclear explosions in RpcShowAutoAimingRockerExplosion; it is also the
    /// starting capacity of the stealth and shield effect lists.
    /// </summary>
    private const int MaxNucleareHitEffectsObjects = 8;

    #endregion

    #region Public static fields

    /// <summary>
    /// Filled only while AutoLoadedServer.TournamentGame is not null, and always under a lock on
    /// this list; nothing in this class reads it back.
    /// </summary>
    public static List<ExplosionFrameData> FrameExplosions = new List<ExplosionFrameData>();
    /// <summary>
    /// Records each auto-aiming rocket that RpcSpawn starts with a target, under the same
    /// tournament condition and a lock on this list.
    /// </summary>
    public static List<AutoAimingRocketFrameData> StartedAutoAimingRockets = new List<AutoAimingRocketFrameData>();

    #endregion


    #region Private static fields
    /// <summary>
    /// Pooled bullet hit effects; index i here matches index i in BulletHitEffectsCacheTimeouts, so
    /// both lists must grow together.
    /// </summary>
    private static readonly List<GameObject> BulletHitEffectsCache = new List<GameObject>(MaxBulletHitEffectsObjects);
    /// <summary>
    /// Seconds left before Update deactivates the matching effect; -1 is a placeholder until the
    /// effect is played and the value is set to the particle duration.
    /// </summary>
    private static readonly List<float> BulletHitEffectsCacheTimeouts = new List<float>(MaxBulletHitEffectsObjects);

    /// <summary>
    /// Idle projectiles waiting for reuse, one queue per armory item: RemoveProjectile enqueues a
    /// disabled projectile and RpcSpawn dequeues and re-enables it.
    /// </summary>
    private static readonly Queue<ClientProjectileBase> BulletsCache = new Queue<ClientProjectileBase>();
    private static readonly Queue<ClientProjectileBase> BulletsTrailCache = new Queue<ClientProjectileBase>();
    private static readonly Queue<ClientProjectileBase> BulletsRedTrailCache = new Queue<ClientProjectileBase>();
    private static readonly Queue<ClientProjectileBase> BulletsUranCache = new Queue<ClientProjectileBase>();

    /// <summary>
    /// Projectile store.
    /// </summary>
    private static readonly Dictionary<int, ProjectileBase> Projectiles = new Dictionary<int, ProjectileBase>();

    /// <summary>
    /// Rocket pools, filled and drained in the same way as the bullet queues above.
    /// </summary>
    private static readonly Queue<ClientProjectileBase> RocketCache = new Queue<ClientProjectileBase>();
    private static readonly Queue<ClientProjectileBase> RocketFireCache = new Queue<ClientProjectileBase>();
    private static readonly Queue<ClientProjectileBase> RocketExplosiveCache = new Queue<ClientProjectileBase>();
    private static readonly Queue<ClientProjectileBase> RocketBlindCache = new Queue<ClientProjectileBase>();

    /// <summary>
    /// Land rocket effects are kept with their armory item because each item uses its own explosion
    /// prefab, so one is reused only for a hit of the same item.
    /// </summary>
    private static readonly List<KeyValuePair<ArmoryItem, GameObject>> RocketHitEffectsCache = new List<KeyValuePair<ArmoryItem, GameObject>>(MaxRocketHitEffectsObjects);
    /// <summary>
    /// Water rocket effects share one prefab, so they need no armory key.
    /// </summary>
    private static readonly List<GameObject> RocketHitEffectsWaterCache = new List<GameObject>(MaxRocketHitEffectsObjects);

    /// <summary>
    /// Within this class these two lists are only cleared in Awake.
    /// </summary>
    private static readonly List<GameObject> StealthEffectCache = new List<GameObject>(MaxNucleareHitEffectsObjects);
    private static readonly List<GameObject> ShieldEffectCache = new List<GameObject>(MaxNucleareHitEffectsObjects);

    /// <summary>
    /// The land timeouts are parallel to RocketHitEffectsCache, the water timeouts to
    /// RocketHitEffectsWaterCache, and the nuclear timeouts to RocketNuclearHitCache.
    /// </summary>
    private static readonly List<float> RocketHitEffectsCacheTimeouts = new List<float>(MaxRocketHitEffectsObjects);
    private static readonly List<float> RocketHitEffectsCacheWaterTimeouts = new List<float>(MaxRocketHitEffectsObjects);
    private static readonly List<float> RocketNuclearHitEffectsCacheTimeouts = new List<float>(MaxNucleareHitEffectsObjects);

    /// <summary>
    /// Pooled nuclear explosions; RocketNuclearHitEffectsCacheTimeouts is appended at the same
    /// moment, so both lists keep the same length.
    /// </summary>
    private static readonly List<GameObject> RocketNuclearHitCache = new List<GameObject>(MaxNucleareHitEffectsObjects);

    /// <summary>
    /// Ids of auto-aiming rockets whose target is the local user. The under-attack sound loop and
    /// the rocket alarm stay on until this list empties.
    /// </summary>
    private static readonly List<int> SentToMeProjectiles = new List<int>();
    #endregion


    #region Public static properties

    /// <summary>
    /// Instance of factory
    /// </summary>
    public static ProjectileFactory Instance { get; private set; }

    #endregion

    #region Public static methods

    /// <summary>
    /// Fire bullet.
    /// </summary>
    /// <param name="position">Projectile position.</param>
    /// <param name="forward">Projectile forward direction.</param>
    /// <param name="playerId">Owner identifier.</param>
    /// <param name="damage">Projectile damage.</param>
    /// <param name="speed">Projectile speed.</param>
    public static void FireBullet(Vector3 position, Vector3 forward, int playerId, int damage, float speed, int selectedGun)
    {
        // Only shots from the local player's helicopter count toward its shot statistics.
        if (PlayerFactory.IsMineHelicopter(playerId))
        {
            Profile.Pilot.BulletShotCount++;
        }
        
        // A fire target of 0 means no target, so RpcSpawn skips the alarm and tournament tracking;
        // selectedGun becomes the armory item that picks the pool and the prefab.
        Instance.RpcSpawn((int)ProjectileType.Bullet, position, forward, playerId, damage, speed, 0,GenerateUniqueId(), selectedGun);
    }

    /// <summary>
    /// Fire rocket.
    /// </summary>
    /// <param name="position">Projectile position.</param>
    /// <param name="forward">Projectile forward direction.</param>
    /// <param name="playerId">Owner identifier.</param>
    /// <param name="damage">Projectile damage.</param>
    /// <param name="speed">Projectile speed.</param>
    public static void FireRocket(Vector3 position, Vector3 forward, int playerId, int damage, float speed, int selectedRocket)
    {
        if (PlayerFactory.IsMineHelicopter(playerId))
        {
            Profile.Pilot.RocketShotCount++;
        }

        // Same as FireBullet, with selectedRocket as the armory item; this throws if Awake has not
        // yet set Instance.
        Instance.RpcSpawn((int)ProjectileType.Rocket, position, forward, playerId, damage, speed, 0, GenerateUniqueId(), selectedRocket);
    }

    public static void FireRocketWithAutoAiming(ProjectileType projectileType, Vector3 position, Vector3 forward, int playerId, int damage, float speed, int fireTargetUserId)
    {
        // -1 is the marker RpcSpawn also treats as no armory item given; it is replaced only when
        // the shooter is the local helicopter.
        var armoryItemType = -1;

        if (PlayerFactory.IsMineHelicopter(playerId))
        {
            Profile.Pilot.AutoRocketShotCount++;
            armoryItemType = (int)ArmoryManager.SelectedMissile;
        }

        var uniqueId = GenerateUniqueId();
        // Unlike FireBullet and FireRocket, this does not call RpcSpawn directly; it passes the
        // target user and the new id to PhotonRpcFunctions.SpawnProjectile.
        PhotonRpcFunctions.SpawnProjectile((int)projectileType, armoryItemType, position, forward, playerId, damage, speed, fireTargetUserId, uniqueId);
    }

    public static void InstantiateBulletHitEffect(Vector3 point)
    {
        // Below the cap, an idle effect is reused and a new one is added only if every pooled
        // effect is active.
        if (BulletHitEffectsCache.Count < MaxBulletHitEffectsObjects)
        {
            GameObject hitEffectObj = null;

            foreach (GameObject effObj in BulletHitEffectsCache)
            {
                if (!effObj.activeInHierarchy)
                {
                    hitEffectObj = effObj;
                    break;
                }
            }

            // The new effect gets a -1 timeout straight away so the timeout list stays the same
            // length before IndexOf is used on it.
            if (hitEffectObj == null)
            {
                hitEffectObj = (GameObject)Instantiate(GameContent.Instance.BulletExplosion);
                BulletHitEffectsCache.Add(hitEffectObj);
                BulletHitEffectsCacheTimeouts.Add(-1);
            }

            hitEffectObj.transform.position = point;
            var ps = hitEffectObj.GetComponent<ParticleSystem>();
            // The timeout is the particle system's duration; Update deactivates the effect once
            // that much unscaled time has passed.
            BulletHitEffectsCacheTimeouts[BulletHitEffectsCache.IndexOf(hitEffectObj)] = ps.duration;
            SetActiveWithAllChild(hitEffectObj, true);
            ps.Play();
        }
        else
        {
            // At the cap the pool no longer grows: an idle effect is reused if one exists.
            GameObject hitEffectObj = null;

            foreach (GameObject effObj in BulletHitEffectsCache)
            {
                if (!effObj.activeInHierarchy)
                {
                    hitEffectObj = effObj;
                    break;
                }
            }

            if (hitEffectObj == null)
            {
                // With all 15 effects still playing, the first one is moved to the new point and
                // restarted, so a busy scene never holds more than 15 bullet hit effects.
                hitEffectObj = BulletHitEffectsCache[0];
            }

            hitEffectObj.transform.position = point;
            var ps = hitEffectObj.GetComponent<ParticleSystem>();
            BulletHitEffectsCacheTimeouts[BulletHitEffectsCache.IndexOf(hitEffectObj)] = ps.duration;
            SetActiveWithAllChild(hitEffectObj, true);
            ps.Play();
        }
    }

    public static void InstantiateRocketHitEffect(Vector3 point, bool isWater, ArmoryItem armoryItem)
    {
        // Land and water effects are capped separately, so ten land effects do not stop a new
        // water effect from being created.
        var enoughObjects = isWater
            ? RocketHitEffectsWaterCache.Count < MaxRocketHitEffectsObjects
            : RocketHitEffectsCache.Count < MaxRocketHitEffectsObjects;

        if (enoughObjects)
        {
            int indexOfPair;
            // An idle effect of this kind is reused first, and a new one is made only if none is
            // idle. Either way indexOfPair indexes the matching timeout list.
            var hitEffectObject = GetRocketEffect(isWater, armoryItem, out indexOfPair)
                ?? CreateNewRocketEffect(isWater, armoryItem, out indexOfPair);
            // GetRocketEffect or CreateNewRocketEffect has already set indexOfPair to this
            // object's slot in the matching timeout list.
            if (hitEffectObject != null)
            {
                hitEffectObject.transform.position = point;
                var ps = hitEffectObject.GetComponent<ParticleSystem>();

                // The index refers to the water timeout list for water hits and to the land
                // timeout list for other hits, matching the list the effect came from.
                var cacheToUse = isWater
                    ? RocketHitEffectsCacheWaterTimeouts
                    : RocketHitEffectsCacheTimeouts;
                cacheToUse[indexOfPair] = ps.duration;
                SetActiveWithAllChild(hitEffectObject, true);
                // Play(true) also starts child particle systems, which the multi-part explosion
                // prefabs may contain.
                ps.Play(true);
            }
        }
        else
        {
            // At the cap, an idle effect of the right kind is still preferred.
            int indexOfPair;
            var hitEffectObject = GetRocketEffect(isWater, armoryItem, out indexOfPair);

            if (hitEffectObject == null)
            {
                if (isWater)
                {
                    // All water effects are busy, so the first one is restarted at the new point.
                    hitEffectObject = RocketHitEffectsWaterCache[0];
                    indexOfPair = 0;
                }
                else
                {
                    // Land effects are only interchangeable within one armory item, so the search
                    // is narrowed to this item's effects.
                    var effectsListByArmory =
                        RocketHitEffectsCache.Where(eff => eff.Key == armoryItem).ToList();

                    // No effect of this item exists yet, so one slot is freed for it: the first
                    // idle effect of any item, or the first entry if all are busy. It is destroyed
                    // and its timeout removed at the same index to keep both lists aligned.
                    // Example: ten default rocket effects and a fire rocket hit gives nine default
                    // effects plus a new fire effect, still ten in total.
                    if (effectsListByArmory.Count == 0)
                    {
                        var pairToRemove = RocketHitEffectsCache[0];
                        foreach (var pair in RocketHitEffectsCache)
                        {
                            if (!pair.Value.activeInHierarchy)
                            {
                                pairToRemove = pair;
                                break;
                            }
                        }
                        var removeIndex = RocketHitEffectsCache.IndexOf(pairToRemove);
                        RocketHitEffectsCache.RemoveAt(removeIndex);
                        Destroy(pairToRemove.Value);
                        RocketHitEffectsCacheTimeouts.RemoveAt(removeIndex);

                        hitEffectObject = CreateNewRocketEffect(false, armoryItem, out indexOfPair);
                    }
                    else
                    {
                        // Effects of this item exist but all are playing, so the first one is
                        // restarted.
                        hitEffectObject = effectsListByArmory[0].Value;
                    }

                    // The filtered list has its own indices, so the slot is looked up again in the
                    // full list by item and object.
                    indexOfPair = RocketHitEffectsCache.FindIndex(eff => eff.Key == armoryItem
                        && eff.Value == hitEffectObject);
                }
            }

            if (hitEffectObject != null)
            {
                hitEffectObject.transform.position = point;
                var ps = hitEffectObject.GetComponent<ParticleSystem>();
                if (isWater)
                {
                    RocketHitEffectsCacheWaterTimeouts[indexOfPair] = ps.duration;
                }
                else
                {
                    RocketHitEffectsCacheTimeouts[indexOfPair] = ps.duration;
                }
                SetActiveWithAllChild(hitEffectObject, true);
                ps.Play(true);
            }
        }
    }

    /// <summary>
    /// Returns the first inactive effect of the requested kind and its index in the full list, or
    /// null and -1 when every matching effect is active or none exists.
    /// </summary>
    private static GameObject GetRocketEffect(bool isWater, ArmoryItem armoryItem, out int indexOfPair)
    {
        GameObject hitEffectObjectToReturn = null;
        indexOfPair = -1;
        if (isWater)
        {
            for (int i = 0; i < RocketHitEffectsWaterCache.Count; i++)
            {
                var effectObj = RocketHitEffectsWaterCache[i];
                if (!effectObj.activeInHierarchy)
                {
                    hitEffectObjectToReturn = effectObj;
                    indexOfPair = i;
                    break;
                }
            }
        }
        else
        {

            // For land hits only this item's effects are searched; the match is then found in the
            // full list by key and value, because index i of this filtered copy is not an index
            // into RocketHitEffectsCache.
            var rocketHitEffectsCacheByArmory = RocketHitEffectsCache.Where(eff => eff.Key == armoryItem).ToList();
            for (int i = 0; i < rocketHitEffectsCacheByArmory.Count; i++)
            {
                if (!rocketHitEffectsCacheByArmory[i].Value.activeInHierarchy)
                {
                    hitEffectObjectToReturn = rocketHitEffectsCacheByArmory[i].Value;
                    indexOfPair = RocketHitEffectsCache.FindIndex(eff => eff.Key == rocketHitEffectsCacheByArmory[i].Key
                        && eff.Value == rocketHitEffectsCacheByArmory[i].Value);
                    break;
                }
            }
        }

        return hitEffectObjectToReturn;
    }

    /// <summary>
    /// Instantiates a new effect, appends it, and returns its index as the last slot; the matching
    /// timeout gets -1 until the caller sets the particle duration.
    /// </summary>
    private static GameObject CreateNewRocketEffect(bool isWater, ArmoryItem armoryItem, out int indexOfPair)
    {
        GameObject hitEffectObject;
        if (isWater)
        {
            hitEffectObject = (GameObject)Instantiate(GameContent.Instance.ExplosionWater);
            RocketHitEffectsWaterCache.Add(hitEffectObject);
            indexOfPair = RocketHitEffectsWaterCache.Count - 1;
            RocketHitEffectsCacheWaterTimeouts.Add(-1);
        }
        else
        {
            hitEffectObject = (GameObject)Instantiate(GetExplosionByArmoryItem(armoryItem));
            RocketHitEffectsCache.Add(new KeyValuePair<ArmoryItem, GameObject>(armoryItem, hitEffectObject));
            indexOfPair = RocketHitEffectsCache.Count - 1;
            RocketHitEffectsCacheTimeouts.Add(-1);
        }

        return hitEffectObject;
    }

    /// <summary>
    /// RocketExplosive, RocketFire and MissileNuclear have their own prefabs; every other item,
    /// such as RocketDefault or RocketBlind, falls back to the plain Explosion prefab.
    /// </summary>
    private static GameObject GetExplosionByArmoryItem(ArmoryItem armoryItem)
    {
        var result = GameContent.Instance.Explosion;
        switch (armoryItem)
        {
            case ArmoryItem.RocketExplosive:
                result = GameContent.Instance.ExplosiveExplosion;
                break;
            case ArmoryItem.RocketFire:
                result = GameContent.Instance.FireExplosion;
                break;
            case ArmoryItem.MissileNuclear:
                result = GameContent.Instance.MissileNuclearExplosion;
                break;
        }

        return result;
    }

    /// <summary>
    /// True while at least one auto-aiming rocket aimed at the local user is still registered.
    /// </summary>
    public static bool IsExistProjectilesSentToMe()
    {
        return SentToMeProjectiles.Count != 0;
    }

    /// <summary>
    /// Deactivates projectiles but keeps them registered, so ResumeAllProjectiles can reactivate
    /// the same objects.
    /// </summary>
    public static void PauseAllProjectiles()
    {
        foreach (var projectile in Projectiles)
        {
            projectile.Value.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Remove all projectiles.
    /// </summary>
    public static void RemoveProjectiles()
    {
        // Registered projectiles and queued projectiles are separate sets, because
        // RemoveProjectile takes a projectile out of the dictionary before queueing it; both sets
        // are destroyed here.
        foreach (var projectile in Projectiles)
        {
            var pb = projectile.Value;
            if (pb != null && pb.gameObject)
                Destroy(pb.gameObject);
        }
        Projectiles.Clear();
        SentToMeProjectiles.Clear();
        // SentToMeProjectiles was just emptied, so the under-attack loop and the alarm are turned
        // off to match; GuiManager.Instance is checked for null here.
        AudioManager.StopPlayLoop(AudioEvent.UnderAttack);
        if (GuiManager.Instance != null)
        {
            GuiManager.Instance.ShowRocketAlarm(false);
        }


        // Each pool is destroyed and emptied under a lock on its own queue, the same object
        // RpcSpawn locks when it dequeues.
        lock(BulletsCache)
        {
            foreach (var b in BulletsCache)
            {
                if(b != null)
                    Destroy(b.gameObject);
            }
            BulletsCache.Clear();
        }

        lock (BulletsRedTrailCache)
        {
            foreach (var b in BulletsRedTrailCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            BulletsRedTrailCache.Clear();
        }

        lock (BulletsTrailCache)
        {
            foreach (var b in BulletsTrailCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            BulletsTrailCache.Clear();
        }

        lock (BulletsUranCache)
        {
            foreach (var b in BulletsUranCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            BulletsUranCache.Clear();
        }

        lock (RocketCache)
        {
            foreach (var b in RocketCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            RocketCache.Clear();
        }
        lock (RocketBlindCache)
        {
            foreach (var b in RocketBlindCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            RocketBlindCache.Clear();
        }
        lock (RocketExplosiveCache)
        {
            foreach (var b in RocketExplosiveCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            RocketExplosiveCache.Clear();
        }
        lock (RocketFireCache)
        {
            foreach (var b in RocketFireCache)
            {
                if (b != null)
                    Destroy(b.gameObject);
            }
            RocketFireCache.Clear();
        }
    }

    public static void ResumeAllProjectiles()
    {
        foreach (var projectile in Projectiles)
        {
            projectile.Value.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Not pooled: a new explosion is instantiated on every call, and nothing happens while
    /// GameContent.Instance is null.
    /// </summary>
    public static void ShowExplosion(Vector3 position)
    {
        if (GameContent.Instance != null)
        {
            Instantiate(GameContent.Instance.Explosion, position, Quaternion.identity);
            AudioManager.Play(AudioEvent.ExplosionObject, position);
        }
    }

    #endregion


    #region Public methods

    /// <summary>
    /// Only removes the id from the alarm tracking, leaving the projectile itself registered; the
    /// alarm goes off when no tracked rocket remains.
    /// </summary>
    public void RemoveFromMeProjectile(int id)
    {
        SentToMeProjectiles.Remove(id);
        if (SentToMeProjectiles.Count == 0)
        {
            AudioManager.StopPlayLoop(AudioEvent.UnderAttack);
            GuiManager.Instance.ShowRocketAlarm(false);
        }
    }

     /// <summary>
    /// Remove the projectile.
    /// </summary>
    /// <param name="id">Projectile identifier.</param>
    public void RemoveProjectile(int id)
    {
        ProjectileBase projectile;
        // An unknown id skips the removal but still reaches the alarm check below.
        if(Projectiles.TryGetValue(id, out projectile))
        {
            // Only bullets and rockets go back to a pool; auto-aiming rockets and other types are
            // destroyed.
            if (projectile.Type == ProjectileType.Bullet || projectile.Type == ProjectileType.Rocket)
            {
                var clientProjectile = (ClientProjectileBase)projectile;

                // The projectile is disabled before it is queued, and RpcSpawn enables it again
                // with a new position and direction when it is reused.
                clientProjectile.Disable();
                // The queue chosen here mirrors RpcSpawn's choice for the same armory item, so a
                // reused projectile keeps its model. An item with no case here is neither queued
                // nor destroyed; it only leaves the dictionary.
                switch (projectile.ArmoryItemType)
                {
                    case ArmoryItem.GunDefault:
                        BulletsCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.GunFire:
                        BulletsRedTrailCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.GunPiercing:
                        BulletsUranCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.GunTracer:
                        BulletsTrailCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.RocketDefault:
                        RocketCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.RocketExplosive:
                        RocketExplosiveCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.RocketBlind:
                        RocketBlindCache.Enqueue(clientProjectile);
                        break;
                    case ArmoryItem.RocketFire:
                        RocketFireCache.Enqueue(clientProjectile);
                        break;
                        
                }
            }
            else
            {
                Destroy(projectile.gameObject);
            }
            Projectiles.Remove(id);
        }

        // This runs for every id, so removing the last rocket aimed at the local user also stops
        // the under-attack loop and hides the alarm.
        SentToMeProjectiles.Remove(id);
        if (SentToMeProjectiles.Count == 0)
        {
            AudioManager.StopPlayLoop(AudioEvent.UnderAttack);
            GuiManager.Instance.ShowRocketAlarm(false);
        }
    }

    /// <summary>
    /// Show rocket explosion.
    /// </summary>
    /// <param name="position">Explosion position.</param>
    public void ShowAutoAimingRockerExplosion(Collider colisionCollider, int projectileId, Vector3 position)
    {
        // Only forwards the projectile id and position to PhotonRpcFunctions; the local effect and
        // the removal come later in RpcShowAutoAimingRockerExplosion.
        PhotonRpcFunctions.ShowAutoAimingRockerExplosion(projectileId, position);

    }

    public void ShowBulletExplosion(Collider colisionCollider, int projectileId, Vector3 position)
    {
        // The effect is skipped while Helicopter.MinePosition equals Vector3.zero and for hits
        // 1000 units or more from it; the projectile is removed in every case.
        if (Helicopter.MinePosition != Vector3.zero && GameContent.Instance != null)
        {
            var distance = Vector3.Distance(Helicopter.MinePosition, position);
            if (distance < 1000)
            {
                InstantiateBulletHitEffect(position);
            }
        }

        RemoveProjectile(projectileId);
    }

    /// <summary>
    /// Show helicopter explosion.
    /// </summary>
    /// <param name="collision">Collision that destroyed the helicopter.</param>
    /// <param name="userId">Helicopter owner identifier.</param>
    public void ShowHelicopterExplosion(Collision collision, int userId)
    {
        // A collision with no contacts falls back to Vector3.zero, which the RPC handlers below
        // replace with the helicopter's own position.
        var collisionPoint = collision.contacts.Length > 0
                                 ? collision.contacts[0].point
                                 : Vector3.zero;

        // Raises the point to at least 0.5 on y, so a hit at y = 0.2 explodes at y = 0.5.
        if (collisionPoint.y < 0.5f)
        {
            collisionPoint.y = 0.5f;
        }
        // A collider named water, matched without regard to case, chooses the water explosion.
        if (IsWater(collision.collider))
        {
            PhotonRpcFunctions.ShowHelicopterWaterExplosion(userId, collisionPoint);
        }
        else
        {
            PhotonRpcFunctions.ShowHelicopterExplosion(userId, collisionPoint);
        }

    }

    /// <summary>
    /// Show rocket explosion.
    /// </summary>
    /// <param name="position">Explosion position.</param>
    public void ShowRocketExplosion(Collider colisionCollider, int projectileId, Vector3 position)
    {
        // Rocket effects reach twice as far as bullet effects, up to 2000 units.
        if (Helicopter.MinePosition != Vector3.zero && GameContent.Instance != null)
        {
            var distance = Vector3.Distance(Helicopter.MinePosition, position);
            ProjectileBase projectile;
            // The projectile must still be registered to know its armory item, which is why the
            // effect comes before RemoveProjectile.
            if (distance < 2000 && Projectiles.TryGetValue(projectileId, out projectile))
            {
                InstantiateRocketHitEffect(position, IsWater(colisionCollider), projectile.ArmoryItemType);
            }
        }

        RemoveProjectile(projectileId);
    }

    #endregion

    #region Unity behaviour
    /// <summary>
    /// Unity behaviour 'Awake' event.
    /// </summary>
    protected override void Awake()
    {
        // The Fire methods and the RPC handlers go through this instance, so nothing may fire
        // before Awake.
        Instance = this;

        // The static effect lists outlive any single instance, so a new factory starts with them
        // empty; the projectile queues and Projectiles are not cleared here but in
        // RemoveProjectiles.
        BulletHitEffectsCache.Clear();
        BulletHitEffectsCacheTimeouts.Clear();
        RocketHitEffectsCache.Clear();
        RocketHitEffectsCacheTimeouts.Clear();
        RocketHitEffectsWaterCache.Clear();
        RocketHitEffectsCacheWaterTimeouts.Clear();
        RocketNuclearHitCache.Clear();
        RocketNuclearHitEffectsCacheTimeouts.Clear();
        StealthEffectCache.Clear();
        ShieldEffectCache.Clear();
    }

    /// <summary>
    /// Show the explosion of an auto aiming rocket and remove it.
    /// </summary>
    public void RpcShowAutoAimingRockerExplosion(int projectileId, Vector3 position)
    {
        if (GameContent.Instance != null)
        {
            // Snaps the explosion onto the target helicopter when it is within 50 units of it; a
            // rocket exploding 30 units from its target blows up at the target's position.
            CorrectExplosionPosition(projectileId, ref position);

            ProjectileBase projectile;
            GameObject nuclearExplosion = null;
            // Nuclear missiles use their own pool; every other registered projectile uses the land
            // rocket effects below.
            if (Projectiles.TryGetValue(projectileId, out projectile)
                && projectile.ArmoryItemType == ArmoryItem.MissileNuclear)
            {
                // Reuses the first idle nuclear explosion; its timeout is updated only when the
                // object has an AtomicBombEffect, otherwise the old value stays.
                foreach (var effObj in RocketNuclearHitCache)
                {
                    if (!effObj.activeInHierarchy)
                    {
                        nuclearExplosion = effObj;
                        nuclearExplosion.transform.position = position;
                        var effect = effObj.GetComponent<AtomicBombEffect>();
                        nuclearExplosion.SetActive(true);

                        AudioManager.Play(AudioEvent.NucleareMissile, 1, 1.5f);

                        if (effect != null)
                        {
                            effect.OwnerId = projectile.PlayerId;
                            // The explosion is credited to the projectile's owner, and the
                            // effect's Max becomes the lifetime that Update counts down.
                            RocketNuclearHitEffectsCacheTimeouts[RocketNuclearHitCache.IndexOf(effObj)]
                                = effect.Max;
                        }
                        break;
                    }
                }

                // A new explosion is made only below the cap of 8; with 8 still active no nuclear
                // effect is shown, but the projectile is removed all the same.
                if (nuclearExplosion == null
                    && RocketNuclearHitCache.Count < MaxNucleareHitEffectsObjects)
                {
                    nuclearExplosion = (GameObject)Instantiate(
                            GetExplosionByArmoryItem(projectile.ArmoryItemType),
                            position,
                            Quaternion.identity);

                    AudioManager.Play(AudioEvent.NucleareMissile, 1, 1.5f);
                    RocketNuclearHitCache.Add(nuclearExplosion);

                    // Eight seconds is the lifetime when the prefab has no AtomicBombEffect.
                    var timeout = 8f;
                    var effect = nuclearExplosion.GetComponent<AtomicBombEffect>();
                    if (effect != null)
                    {
                        effect.OwnerId = projectile.PlayerId;
                        timeout = effect.Max;
                    }

                    // The timeout is added right after the object, keeping index i in both nuclear
                    // lists on the same explosion.
                    RocketNuclearHitEffectsCacheTimeouts.Add(timeout);
                }
            }

            else if (projectile != null)
            {
                // An id that is no longer registered gives null here, so no effect is shown for
                // it.
                InstantiateRocketHitEffect(position, false, projectile.ArmoryItemType);
            }

            // In a tournament game the explosion is also recorded with the projectile id as a
            // parameter.
            if (AutoLoadedServer.TournamentGame != null)
            {
                lock (FrameExplosions)
                {
                    FrameExplosions.Add(new ExplosionFrameData
                                            {
                                                ExplosionType = ExplosionType.AutoAimingRocketExplosion,
                                                Position = position,
                                                Params = new[] { Parser.To(projectileId, string.Empty) }
                                            });
                }
            }
        }

        // Runs even when GameContent.Instance is null, so the projectile and any alarm for it are
        // always cleared.
        RemoveProjectile(projectileId);
    }

    public void RpcShowHelicopterExplosion(int helicopterId, Vector3 collisionPoint)
    {
        if (GameContent.Instance != null)
        {
            // An unknown helicopter id shows nothing and records nothing.
            var helicopter = PlayerFactory.GetHelicopter(helicopterId);
            if (helicopter != null)
            {
                helicopter.HideDeathEffect(true);
                // Vector3.zero stands for no collision point, so the helicopter's current position
                // is used instead; the helicopter's order number is passed on as the explosion's
                // player id.
                ShowHelicopterExplosion(
                    GameContent.Instance.HelicopterExplosion,
                    collisionPoint != Vector3.zero ? collisionPoint : helicopter.Transform.position,
                    helicopter.UserOrderNamber);

                // The recorded position uses the same zero fallback as the visual explosion.
                if (AutoLoadedServer.TournamentGame != null)
                {
                    lock (FrameExplosions)
                    {
                        FrameExplosions.Add(new ExplosionFrameData
                                                {
                                                    ExplosionType = ExplosionType.HelicopterExplosion,
                                                    Position =
                                                        collisionPoint != Vector3.zero
                                                            ? collisionPoint
                                                            : helicopter.Transform.position
                                                });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same flow as RpcShowHelicopterExplosion, but with the water explosion prefab and the water
    /// explosion frame type.
    /// </summary>
    public void RpcShowHelicopterWaterExplosion(int helicopterId, Vector3 collisionPoint)
    {
        if (GameContent.Instance != null)
        {
            var helicopter = PlayerFactory.GetHelicopter(helicopterId);
            if (helicopter != null)
            {
                helicopter.HideDeathEffect(true);
                ShowHelicopterExplosion(
                    GameContent.Instance.HelicopterExplosionWater,
                    collisionPoint != Vector3.zero ? collisionPoint : helicopter.Transform.position,
                    helicopter.UserOrderNamber);

                if (AutoLoadedServer.TournamentGame != null)
                {
                    lock (FrameExplosions)
                    {
                        FrameExplosions.Add(new ExplosionFrameData
                                                {
                                                    ExplosionType = ExplosionType.HelicopterWaterExplosion,
                                                    Position =
                                                        collisionPoint != Vector3.zero
                                                            ? collisionPoint
                                                            : helicopter.Transform.position
                                                });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawn projectile (Bullet or Rocket).
    /// </summary>
    /// <param name="projectileType">Projectile type.</param>
    /// <param name="position">Projectile position.</param>
    /// <param name="forward">Projectile forward.</param>
    /// <param name="playerId">Owner.</param>
    /// <param name="damage">Projectile damage.</param>
    /// <param name="speed">Projectile speed.</param>
    public void RpcSpawn(int projectileType, Vector3 position, Vector3 forward, int playerId, int damage, float speed, int fireTargetUserId, int uniqueId, int armoryType = -1)
    {
        // -1 means no armory item was given: bullets fall back to GunDefault and every other type
        // to RocketDefault.
        if (armoryType == -1)
        {
            armoryType = projectileType == (int) ProjectileType.Bullet
                             ? (int) ArmoryItem.GunDefault
                             : (int) ArmoryItem.RocketDefault;
        }

        if (GameContent.Instance != null)
        {

            ProjectileBase projectile = null;
            bool needNew = true;
            // Only bullets and rockets come from pools; auto-aiming rockets are always
            // instantiated fresh.
            if (projectileType == (int)ProjectileType.Bullet
                || projectileType == (int)ProjectileType.Rocket)
            {
                Queue<ClientProjectileBase> queue;
                switch((ArmoryItem)armoryType)
                {
                    case ArmoryItem.GunFire : queue = BulletsRedTrailCache; break;
                    case ArmoryItem.GunPiercing: queue = BulletsUranCache; break;
                    case ArmoryItem.GunTracer: queue = BulletsTrailCache; break;
                    case ArmoryItem.RocketExplosive: queue = RocketExplosiveCache; break;
                    case ArmoryItem.RocketBlind: queue = RocketBlindCache; break;
                    case ArmoryItem.RocketFire: queue = RocketFireCache; break;
                    // The default branch covers GunDefault, RocketDefault and any item without its
                    // own queue, choosing by projectile type.
                    default: queue = (projectileType == (int)ProjectileType.Rocket) ? RocketCache : BulletsCache; break;
                }


                ClientProjectileBase clientProjectile = null;


                // The count is checked again inside the lock, because another caller could empty
                // the queue between the first check and taking the lock.
                if (queue.Count > 0)
                {
                    lock (queue)
                    {
                        if(queue.Count > 0)
                        {
                            clientProjectile = queue.Dequeue();
                        }
                    }
                }
                if(clientProjectile != null)
                {
                    clientProjectile.Enable(position, forward);
                    projectile = clientProjectile;
                    needNew = false;
                }
            }
            // With no pooled projectile, a prefab is chosen by type and armory item; every rocket
            // armory item shares the one Rocket prefab, and the item reaches it only through Init.
            if(needNew)
            {
                var original = GetOriginal((ProjectileType) projectileType, (ArmoryItem)armoryType);
                var newInstance = Instantiate(original, position, Quaternion.identity) as GameObject;
                newInstance.transform.forward = forward;
                projectile = newInstance.GetComponent<ProjectileBase>();
            }
            
            // Init runs for reused and new projectiles alike, so a pooled projectile takes on the
            // new id, owner, damage, speed and target.
            projectile.Init((ProjectileType)projectileType, uniqueId, playerId, damage, speed, fireTargetUserId, armoryType);
            // Dictionary.Add throws if the id is already registered; ids come from
            // GenerateUniqueId at random.
            Projectiles.Add(uniqueId, projectile);

            // A positive target user id marks an auto-aiming rocket; the alarm starts only if that
            // target is the local user.
            if (fireTargetUserId > 0)
            {
                AutoTargetRocketSendToUser(fireTargetUserId, uniqueId);

                if (AutoLoadedServer.TournamentGame != null)
                {
                    lock (StartedAutoAimingRockets)
                    {
                        StartedAutoAimingRockets.Add(new AutoAimingRocketFrameData
                                                         {
                                                             Id = uniqueId,
                                                             SentUserId = playerId,
                                                             TargetUserId = fireTargetUserId
                                                         });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unity behaviour 'Update' event.
    /// </summary>
    protected override void Update()
    {
        // Timeouts use unscaled time, so effects still expire while Time.timeScale is 0. Each
        // timeout falls only while its effect is active, and the effect is hidden once the timeout
        // drops below zero.
        for (int i = 0; i < BulletHitEffectsCache.Count; i++)
        {
            if (BulletHitEffectsCache[i].activeInHierarchy)
            {
                BulletHitEffectsCacheTimeouts[i] -= Time.unscaledDeltaTime;
                if (BulletHitEffectsCacheTimeouts[i] < 0)
                {
                    SetActiveWithAllChild(BulletHitEffectsCache[i], false);
                }
            }
        }

        // Runs in step with the land timeouts, which InstantiateRocketHitEffect keeps the same
        // length, including when it evicts an entry.
        for (int i = 0; i < RocketHitEffectsCache.Count; i++)
        {
            var pair = RocketHitEffectsCache[i];
            if (pair.Value.activeInHierarchy)
            {
                RocketHitEffectsCacheTimeouts[i] -= Time.unscaledDeltaTime;
                if (RocketHitEffectsCacheTimeouts[i] < 0)
                {
                    SetActiveWithAllChild(pair.Value, false);
                }
            }
        }

        for (int i = 0; i < RocketHitEffectsWaterCache.Count; i++)
        {
            if (RocketHitEffectsWaterCache[i].activeInHierarchy)
            {
                RocketHitEffectsCacheWaterTimeouts[i] -= Time.unscaledDeltaTime;
                if (RocketHitEffectsCacheWaterTimeouts[i] < 0)
                {
                    SetActiveWithAllChild(RocketHitEffectsWaterCache[i], false);
                }
            }
        }

        // Nuclear explosions are deactivated with SetActive on the root only, not with
        // SetActiveWithAllChild as the other effects are.
        for (int i = 0; i < RocketNuclearHitEffectsCacheTimeouts.Count; i++)
        {
            if (RocketNuclearHitCache[i].activeInHierarchy)
            {
                RocketNuclearHitEffectsCacheTimeouts[i] -= Time.unscaledDeltaTime;
                if (RocketNuclearHitEffectsCacheTimeouts[i] < 0)
                {
                    RocketNuclearHitCache[i].SetActive(false);
                }
            }
        }
    }
    #endregion

    #region Private static methods

    /// <summary>
    /// Rockets aimed at other users are not tracked; for the local user the id is stored and the
    /// under-attack loop and alarm start until RemoveProjectile or RemoveFromMeProjectile empties
    /// the list.
    /// </summary>
    private static void AutoTargetRocketSendToUser(int userId, int projectileId)
    {
        if (PlayerFactory.UserId == userId)
        {
            SentToMeProjectiles.Add(projectileId);

            AudioManager.StartPlayLoop(AudioEvent.UnderAttack, 1f, false, 1);
            GuiManager.Instance.ShowRocketAlarm(true);
        }
    }

    /// <summary>
    /// Leaves the position unchanged when the projectile is not registered, the target helicopter
    /// cannot be found, or the target is more than 50 units away.
    /// </summary>
    private static void CorrectExplosionPosition(int projectileId, ref Vector3 position)
    {
        ProjectileBase projectile;
        if (Projectiles.TryGetValue(projectileId, out projectile))
        {
            var targetHeli = PlayerFactory.GetHelicopter(projectile.TargetUserId);
            if (targetHeli != null && (Vector3.Distance(position, targetHeli.Transform.position) <= 50))
            {
                position = targetHeli.Transform.position;
            }
        }
    }

    /// <summary>
    /// Generate the projectile unique identifier.
    /// </summary>
    /// <returns>Unique identifier.</returns>
    private static int GenerateUniqueId()
    {
        // Range with int arguments excludes the upper bound, so ids run from 1 to int.MaxValue - 1
        // and are never 0.
        return UnityEngine.Random.Range(1, int.MaxValue);
    }

    /// <summary>
    /// Get original object.
    /// </summary>
    /// <param name="type">Projectile type.</param>
    /// <returns>
    /// The projectiles original object.
    /// </returns>
    private static UnityEngine.Object GetOriginal(
        ProjectileType type, ArmoryItem armoryItem)
    {
        // Bullet prefabs depend on the armory item, rocket prefabs do not, and the auto-aiming
        // prefab depends on Options.IsHdCapable; any other type throws NotSupportedException.
        UnityEngine.Object result;
        switch (type)
        {
            case ProjectileType.Rocket:
                result = GameContent.Instance.Rocket;
                break;
            case ProjectileType.Bullet:
                switch (armoryItem)
                {
                    case ArmoryItem.GunFire: result = GameContent.Instance.BulletRed; break;
                    case ArmoryItem.GunPiercing: result = GameContent.Instance.BulletUran; break;
                    case ArmoryItem.GunTracer: result = GameContent.Instance.BulletTrail; break;
                    default: result = GameContent.Instance.Bullet; break; 
                }
                break;
            case ProjectileType.RocketWithAutoAiming:
                result = Options.IsHdCapable ? GameContent.Instance.AutoAimingRocket : GameContent.Instance.AutoAimingRocketSimple;
                break;

            default:
                throw new NotSupportedException(
                    string.Format("Projectile type '{0}' not supported.", type));
        }
        return result;
    }
    #endregion



    #region Private methods
    private bool IsWater(Collider collisionCollider)
    {
        // A null collider counts as not water.
        return collisionCollider != null && collisionCollider.name.Equals("water", StringComparison.OrdinalIgnoreCase);
    }

    private void ShowHelicopterExplosion(GameObject explosion, Vector3 position, int userId = -1)
    {
        // The explosion's wave credits what it sets off to the exploded helicopter's player.
        var explosionNew = ((GameObject)Instantiate(explosion, position, Quaternion.identity)).GetComponent<ExplosionNew>();
        // When the prefab has no ExplosionNew component, the explosion is still shown but no
        // player id is set.
        if (explosionNew != null)
        {
            explosionNew.PlayerId = userId;
        }
        AudioManager.Play(AudioEvent.ExplosionHelicopter, position);
    }
    #endregion
}
