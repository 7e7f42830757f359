/*
 * Drives one helicopter in a Unity scene: the player's own, another networked player's, or one
 * from an AI subclass. Each frame, Update reads input into ControlAxis and adds the transient
 * PhysicsControlAxis to it. UpdateArcadeControl turns that sum into a local translation and yaw,
 * and Update then runs the speed, energy, weapon, burn-damage and respawn countdowns. The model,
 * sounds and control axes are built lazily the first time Model is read once a model type is
 * known, either from Init or from parameters waiting in the static UsersToInitialize table. Hits
 * arrive through RpcHit, which applies damage, status effects and kill scoring; collisions and
 * ExplodeHelicopter hide the model, and a countdown then calls Respawn. Armory and VIP getters
 * read the live selection for the own helicopter and values pushed from the network for the
 * others.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;
using UnityUtils.Secure;
using Irrelevant.Assets.Resources.Objects.Helicopters.Scripts;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.World.Projectile;
using Irrelevant.Assets.Scripts.Utils.CollisionUtils;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Network = Assets.Scripts.Utils.Network;

public class Helicopter : UnityBehaviour
{
    #region Constants
    /// <summary>
    /// Target forward tilt in degrees at full forward force on mobile; desktop uses half of it, see
    /// UpdateArcadeControl.
    /// </summary>
    private const int ForwardAngle = 70;
    /// <summary>
    /// On mobile this is the camera's target pitch at full forward force; on desktop it multiplies
    /// the per-frame VerticalCamera input before the ±20 clamp.
    /// </summary>
    private const int ForwardCameraAngle = 60;
    /// <summary>
    /// Seconds from QueueRespawn to Respawn; the same value is also a divisor in UpdateAudioPitch
    /// and the vertical push in SharpMoveUpAction.
    /// </summary>
    private const float MaxRespawnInterval = 10f;
    /// <summary>
    /// Roll target in degrees per unit of horizontal input, used for both body and camera.
    /// </summary>
    private const int StrafeAngle = 30;
    #endregion Constants

    #region Fields

    public float ExtrapolationVelocity;
    /// <summary>
    /// Speed sampling period, 0.1 s from InitializeTimers; its Interval is also the time step for
    /// speed, regeneration and flight-seconds bookkeeping.
    /// </summary>
    public ActionTimer UpdateSpeedTimer;
    /// <summary>
    /// Exists only while a slow or stun missile effect runs; when it ticks, it is set to null and
    /// speedModifier returns to 1.
    /// </summary>
    public ActionTimer LimitSpeedTimer;
    protected bool IsPaused;
    private ActionTimer autoAimingRocketTimer;
    /// <summary>
    /// Seconds of death smoke left; Update counts it down and hides the effect once it drops below
    /// zero.
    /// </summary>
    private float deathSmokeCountDown;
    /// <summary>
    /// Flight time not yet added to the profile; StoreHelicopterFlightSeconds moves it over in 10 s
    /// blocks.
    /// </summary>
    private float flightSeconds;
    private bool isActivateActiveArmory;
    private bool isFireBullet;
    private bool isFireIrcm;
    private bool isFireRocket;
    private AudioSource machineGunAudioSource;
    private ActionTimer machineGunTimer;
    /// <summary>
    /// Cleared by DeactivateActiveArmory when stealth is turned off.
    /// </summary>
    public ActionTimer<Helicopter> stealthActivateTimer;
    public ActionTimer<Helicopter> repairActivateTimer;
    private Vector3 mapLimitMax;
    private Vector3 mapLimitMin;
    private HelicopterModel model;
    /// <summary>
    /// Calls ParkingManager.Update with this helicopter every 0.1 s; Update ticks it only for the
    /// own helicopter while unpaused.
    /// </summary>
    private ActionTimer<Helicopter> parkingTimer;
    /// <summary>
    /// Seconds until Respawn while IsNeedToRespawn; QueueRespawn sets 10 and ExplodeHelicopter sets
    /// 3.
    /// </summary>
    private float respawnTimer;
    private AudioSource rocketGunAudioSource;
    private ActionTimer rocketTimer;
    /// <summary>
    /// Yaw in degrees for this frame; CalculateForce recomputes it from input instead of
    /// accumulating it.
    /// </summary>
    private float rotation;
    /// <summary>
    /// Limits the time-scale report in UpdateSpeed to one per helicopter instance.
    /// </summary>
    private bool hackedTimeScaleWasLogged;
    /// <summary>
    /// These five hold values received for other players; for the own helicopter the matching
    /// properties read ArmoryManager and ignore writes.
    /// </summary>
    private ArmoryItem armoryBullet;
    private ArmoryItem armoryActive;
    private ArmoryItem armoryRocket;
    private ArmoryItem armoryAutoAimingRocket;
    private ArmoryItem armoryPassive;
    /// <summary>
    /// Burn seconds left after a lazy missile hit; Update deals fireRocketDamage each time the
    /// whole-second part of this value drops.
    /// </summary>
    private float fireRocketTime;
    private int fireRocketDamage;
    /// <summary>
    /// Shooter who gets the kill if the burn finishes the helicopter; reset to 0 when the burn
    /// ends.
    /// </summary>
    private int lazyDamagePlayerId;
    private bool hasVipStatus;
    /// <summary>
    /// 10 s period for the tick sent by UpdateCheats; created on first use.
    /// </summary>
    private ActionTimer SpeedTimer;
    public bool receivedTimestamp;
    /// <summary>
    /// Consecutive suspicious gaps seen by CheckCheats; one normal gap resets it.
    /// </summary>
    private int possibleHackerCounter;
    public bool isHacker;
    /// <summary>
    /// InitializeTimers sets this to 120 when the selected missile is the nuclear one.
    /// </summary>
    public float nucleareRocketTime;
    public float powerShieldTimer;
    /// <summary>
    /// Position at the previous UpdateOldPositonColision call; zero means unset and skips the ray
    /// test.
    /// </summary>
    public Vector3 OldPosition = Vector3.zero;
    /// <summary>
    /// Position at the last speed sample; UpdateSpeed treats zero as unset.
    /// </summary>
    public Vector3 PreviousPosition = Vector3.zero;
    /// <summary>
    /// Multiplies the movement input axes: 1 normally, a fraction under a slow missile, 0 under a
    /// stun.
    /// </summary>
    private float speedModifier = 1f;
    /// <summary>
    /// Limits OnCollisionStay processing to at most once every 0.5 s of unscaled time.
    /// </summary>
    private readonly ActionTimer collisionStayTimer = new ActionTimer(0.5f);
    private Vector3 bodyRotationCurrent = Vector3.zero;
    private Vector3 cameraRotationCurrent = Vector3.zero;
    private Vector3 cockpitRotationCurrent = Vector3.zero;
    /// <summary>
    /// Position where the last collision began while the helicopter was alive; OnCollisionStay
    /// moves the own helicopter back here. Zero means none recorded.
    /// </summary>
    private Vector3 collisionEnterPoint = Vector3.zero;
    /// <summary>
    /// CalculateForce recomputes x from input each frame, while y and z carry over between frames
    /// and decay, which gives the helicopter momentum.
    /// </summary>
    private Vector3 force = Vector3.zero;
    /// <summary>
    /// Passed by ref into the model's muzzle calculation on every bullet shot.
    /// </summary>
    private bool isLeftBullet = true;
    private bool isLeftRocket = true;
    /// <summary>
    /// Time of the previous CheckCheats call, compared with UtcNow on the next one.
    /// </summary>
    private DateTime lastTimestamp = DateTime.UtcNow;

    #endregion Fields

    #region Static Fields

    /// <summary>
    /// Parameters for helicopters whose data arrived before they could be built, keyed by
    /// UserOrderNamber; the Model getter uses an entry and then removes it.
    /// </summary>
    public static readonly Dictionary<int, HelicopterInitialParameters> UsersToInitialize = new Dictionary<int, HelicopterInitialParameters>();
    /// <summary>
    /// Snapshot of the own helicopter's ammo, health, actives and tournament id, refreshed on every
    /// unpaused frame.
    /// </summary>
    public static HelicopterGameState MineHelicopterGameState = new HelicopterGameState();
    /// <summary>
    /// Own helicopter's position, written after each arcade-control step.
    /// </summary>
    public static Vector3 MinePosition = Vector3.zero;
    
    private static bool needCheckCheats = true;

    #endregion Static Fields

    #region Events

    /// <summary>
    /// Raised by ExplodeHelicopter, which checks Model.Visible first, so a hidden helicopter does
    /// not raise it again.
    /// </summary>
    public event EventHandler HelicopterDied;

    public event EventHandler HelicopterFireIrcm;

    /// <summary>
    /// Raised for every hit this client sends through Hit.
    /// </summary>
    public event EventHandler<HitEventArgs> HelicopterHit;

    public event EventHandler HelicopterRespawn;

    #endregion Events

    #region Public Properties

    public int StickerId { get; set; }

    /// <summary>
    /// Set in Init when IsMine is true for the new instance.
    /// </summary>
    public static Helicopter MineHelicopter { get; private set; }

    /// <summary>
    /// Input for this frame; a new instance replaces it in InitHelicopter and Respawn, so it is
    /// null until the model is built.
    /// </summary>
    public HelicopterControlAxis ControlAxis { get; private set; }

    public int ProfileUserId { get; private set; }

    public string FacebookUserId { get; private set; }

    /// <summary>
    /// Current momentum: x is a per-frame sideways step, while y and z are per-second values that
    /// CalculateForce scales by frame time.
    /// </summary>
    public Vector3 Force
    {
        get
        {
            return this.force;
        }
    }

    public Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterInfo HelicopterInfo { get; private set; }

    public Skin? HelicopterModelSkin { get; private set; }

    public HelicopterModelType? HelicopterModelType { get; private set; }

    public Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterModelTypeDataBase HelicopterModelTypeData { get; private set; }

    /// <summary>
    /// A helicopter counts as alive only with a built, visible model and more than 0.1 hit points;
    /// RpcHit and the burn tick use the same 0.1 threshold to decide a kill.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return this.Model != null && this.Model.Visible && this.HelicopterInfo.HitPoints > 0.1;
        }
    }

    /// <summary>
    /// Reads false while the model is missing or hidden, so a dead helicopter reports no active
    /// armory even if the stored flag is still set.
    /// </summary>
    public bool IsActivateActiveArmory
    {
        get
        {
            return this.isActivateActiveArmory && this.Model != null && this.Model.Visible;
        }

        set
        {
            this.isActivateActiveArmory = value;
        }
    }

    public virtual bool IsAi
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// True once the body pitch has eased below -0.2 degrees, which happens while force.z is
    /// negative.
    /// </summary>
    public bool IsDrivingBack
    {
        get
        {
            return this.bodyRotationCurrent.z < -0.2;
        }
    }

    /// <summary>
    /// As with the other fire flags, the setter stores intent and the getter also requires a
    /// visible model.
    /// </summary>
    public bool IsFireBullet
    {
        get
        {
            return this.isFireBullet && this.Model != null && this.Model.Visible;
        }

        set
        {
            this.isFireBullet = value;
        }
    }

    public bool IsFireIrcm
    {
        get
        {
            return this.isFireIrcm && this.Model != null && this.Model.Visible;
        }

        set
        {
            this.isFireIrcm = value;
        }
    }

    public bool IsFireRocket
    {
        get
        {
            return this.isFireRocket && this.Model != null && this.Model.Visible;
        }

        set
        {
            this.isFireRocket = value;
        }
    }

    /// <summary>
    /// The own helicopter reads the live ArmoryManager selection and ignores writes; other
    /// helicopters keep the value set from network data.
    /// </summary>
    public ArmoryItem ArmoryBullet
    {
        get
        {
            return this.IsMine ? ArmoryManager.SelectedGun : this.armoryBullet;
        }

        set
        {
            if (!IsMine)
                this.armoryBullet = value;
        }
    }

    public ArmoryItem ArmoryActive
    {
        get
        {
            return this.IsMine ? ArmoryManager.SelectedActive : this.armoryActive;
        }

        set
        {
            if (!IsMine)
                this.armoryActive = value;
        }
    }

    public ArmoryItem ArmoryRocket
    {
        get
        {
            return this.IsMine ? ArmoryManager.SelectedRocket : this.armoryRocket;
        }

        set
        {
            if (!IsMine)
                this.armoryRocket = value;
        }
    }

    public ArmoryItem ArmoryAutoAiming
    {
        get
        {
            return this.IsMine ? ArmoryManager.SelectedMissile : this.armoryAutoAimingRocket;
        }

        set
        {
            if (!IsMine)
                this.armoryAutoAimingRocket = value;
        }
    }

    public ArmoryItem ArmoryPassive
    {
        get
        {
            return this.IsMine ? ArmoryManager.SelectedPassive : this.armoryPassive;
        }

        set
        {
            if (!IsMine)
                this.armoryPassive = value;
        }
    }

    public bool IsGod { get; set; }

    public bool IsLocal { get; private set; }

    /// <summary>
    /// PlayerFactory decides this from UserOrderNamber, so every IsMine check depends on that
    /// number being set first.
    /// </summary>
    public bool IsMine
    {
        get
        {
            return PlayerFactory.IsMineHelicopter(this.UserOrderNamber);
        }
    }

    public bool IsNeedToRespawn { get; set; }

    public bool IsShowingDeathEffect { get; private set; }

    /// <summary>
    /// The y of the map ceiling, copied from GameContent in Init.
    /// </summary>
    public float MaxHeight
    {
        get
        {
            return this.mapLimitMax.y; 
        }
    }

    public GameObject ShieldEffect { get; set; }

    public GameObject StealthShieldEffect { get; set; }

    /// <summary>
    /// Builds the model on first read. This happens when a model type is already known, or when
    /// UsersToInitialize holds parameters for this UserOrderNamber; otherwise the getter returns
    /// null. Init sets HelicopterModelType before InitShieldEffect reads Model, so the model is
    /// normally built during Init.
    /// </summary>
    public HelicopterModel Model
    {
        get
        {
            if (this.model == null && (this.HelicopterModelType.HasValue || UsersToInitialize.ContainsKey(this.UserOrderNamber)) && this.model == null)
            {
                // The waiting parameters are used only when no direct Init call has set a type;
                // the private Init removes the table entry.
                if (!this.HelicopterModelType.HasValue)
                {
                    this.Init(UsersToInitialize[this.UserOrderNamber]);
                }

                // Does nothing if Init already built the model through its shield-effect calls.
                this.InitHelicopter();
            }

            return this.model;
        }
    }

    /// <summary>
    /// Transient axes from the death fall and the sharp moves; they are added to ControlAxis and
    /// calmed each frame.
    /// </summary>
    public HelicopterControlAxis PhysicsControlAxis { get; private set; }

    public Team PlayerTeam { get; private set; }

    public Rank Rank { get; private set; }

    public float Speed { get; private set; }

    /// <summary>
    /// Network slot of this helicopter, used as the player id for hits, scores, projectile
    /// ownership and respawn points.
    /// </summary>
    public int UserOrderNamber { get; set; }

    public string UserName { get; private set; }

    /// <summary>
    /// Same pattern as the armory properties: the own helicopter reads the profile and ignores
    /// writes.
    /// </summary>
    public bool HasVipStatus
    {
        get
        {
            return this.IsMine ? Profile.Pilot.HasVipStatus : this.hasVipStatus;
        }
        set
        {
            if (!IsMine)
                this.hasVipStatus = value;
        }
    }

    #endregion Public Properties

    #region Public Methods and Operators

    /// <summary>
    /// Sends the own helicopter's build and profile data through a Photon RPC; does nothing when
    /// PlayerFactory returns no own helicopter. Reading Model here can build the model.
    /// </summary>
    public static void SendMineOptions()
    {
        Helicopter helicopter = PlayerFactory.GetMineHelicopter();
        if (helicopter != null)
        {
            Network.PhotonRpcFunctions.StoreHelicopterOptions(new HelicopterInitialParameters
            {
                UserOrderNumber = helicopter.UserOrderNamber,
                UserName = helicopter.UserName,
                ModelType = helicopter.Model.Type,
                ModelSkin = helicopter.Model.Skin,
                Team = helicopter.PlayerTeam,
                Rank = helicopter.Rank,
                ProfileUserId = Profile.UserId,
                FacebookUserId = Profile.FBUserId,
                HasVipStatus = helicopter.HasVipStatus,
                StickerId = Profile.Pilot.Helicopter.StickerId
            });
        }
    }

    /// <summary>
    /// Fires only on the owning client and only with auto-aiming rockets left; a null target sends
    /// target id 0.
    /// </summary>
    public void FireAutoAimingRocket(Helicopter target)
    {

        if (this.IsLocal && this.HelicopterInfo.AutoAimingRockets > 0)
        {
            Vector3 start;
            Vector3 forward;
            this.Model.CalculateStartAndForwardForRocket(ref this.isLeftRocket, out start, out forward);
            ProjectileFactory.FireRocketWithAutoAiming(ProjectileType.RocketWithAutoAiming, start, forward, this.UserOrderNamber, this.HelicopterInfo.AutoAimingRocketDamage, 300f, target != null ? target.UserOrderNamber : 0);
            this.HelicopterInfo.AutoAimingRockets--;
        }
    }

    

    /// <summary>
    /// Same as the helicopter overload but aims at a mission object by its UserId; here the count
    /// is decreased before firing.
    /// </summary>
    public void FireAutoAimingRocket(MissionObject target)
    {

        if (this.IsLocal && this.HelicopterInfo.AutoAimingRockets > 0)
        {
            this.HelicopterInfo.AutoAimingRockets--;
            Vector3 start;
            Vector3 forward;
            this.Model.CalculateStartAndForwardForRocket(ref this.isLeftRocket, out start, out forward);
            ProjectileFactory.FireRocketWithAutoAiming(ProjectileType.RocketWithAutoAiming, start, forward, this.UserOrderNamber, this.HelicopterInfo.AutoAimingRocketDamage, 300f, target != null ? target.UserId : 0);
        }
    }

    /// <summary>
    /// A local helicopter fires only while ArmoryManager.CountGun is above zero; a remote one fires
    /// regardless of that count. The selected gun is passed to the projectile as an int.
    /// </summary>
    public void FireBullet()
    {
        if (ArmoryManager.CountGun > 0 || !IsLocal)
        {
            this.HelicopterInfo.Bullets--;
            Vector3 start;
            Vector3 forward;
            this.Model.CalculateStartAndForwardForBullet(ref this.isLeftBullet, out start, out forward, this.ArmoryBullet);
            ProjectileFactory.FireBullet(start, forward, this.UserOrderNamber, this.HelicopterInfo.BulletDamage, 2000f, (int)this.ArmoryBullet);
        }
    }

    /// <summary>
    /// Spends one active charge according to ArmoryActive. Shield refills shield points to the
    /// maximum and sets the active flag; stealth only sets the flag; IRCM fires countermeasures;
    /// repair only spends the charge here. A local helicopter needs ArmoryManager.CountActive above
    /// zero.
    /// </summary>
    public void ActivateActiveArmory()
    {
        if (ArmoryManager.CountActive > 0 || !IsLocal)
        {
            switch (this.ArmoryActive)
            {
                case ArmoryItem.ActiveShield:
                    this.HelicopterInfo.ShieldHitPoints = this.HelicopterInfo.PowerShieldMaxCount.Value;
                    this.HelicopterInfo.Actives -= 1;
                    this.IsActivateActiveArmory = true;
                    break;
                case ArmoryItem.ActiveStealth:
                    this.HelicopterInfo.Actives -= 1;
                    this.IsActivateActiveArmory = true;
                    break;
                case ArmoryItem.ActiveIRCM:
                    this.FireIrcm();
                    this.HelicopterInfo.Actives -= 1;
                    break;
                case ArmoryItem.ActiveRepair:
                    this.HelicopterInfo.Actives -= 1;
                    break;
                // Refills only default weapons that are below their maximum, and spends the charge
                // only if at least one was refilled. Example: a default gun at 40 of 100 and a
                // non-default rocket gives 100 bullets and spends one charge; if every default
                // weapon is already full, nothing is spent.
                case ArmoryItem.ActiveAmmo:
                    bool isAmmoUsed = false;
                    if (this.ArmoryBullet == ArmoryItem.GunDefault && this.HelicopterInfo.Bullets < this.HelicopterInfo.MaxBulletsCount.Value)
                    {
                        this.HelicopterInfo.Bullets = this.HelicopterInfo.MaxBulletsCount.Value;
                        isAmmoUsed = true;
                    }
                    if (this.ArmoryRocket == ArmoryItem.RocketDefault && this.HelicopterInfo.Rockets < this.HelicopterInfo.MaxRocketsCount.Value)
                    {
                        this.HelicopterInfo.Rockets = this.HelicopterInfo.MaxRocketsCount.Value;
                        isAmmoUsed = true;
                    }
                    if (this.ArmoryAutoAiming == ArmoryItem.MissileDefault && this.HelicopterInfo.AutoAimingRockets < this.HelicopterInfo.MaxAutoAimingRocketsCount.Value)
                    {
                        this.HelicopterInfo.AutoAimingRockets = this.HelicopterInfo.MaxAutoAimingRocketsCount.Value;
                        isAmmoUsed = true;
                    }
                    if (isAmmoUsed)
                    {
                        this.HelicopterInfo.Actives -= 1;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Works on the helicopter passed in as h, which need not be this one. Clears its active flag,
    /// hides a visible shield or stealth effect, and sets the stealth or repair timer to null.
    /// </summary>
    public void DeactivateActiveArmory(Helicopter h)
    {
        h.IsActivateActiveArmory = false;

        switch (h.ArmoryActive)
        {
            case ArmoryItem.ActiveShield:
                if (h.ShieldEffect != null && h.ShieldEffect.activeInHierarchy)
                    h.InitShieldEffect(false);
                break;
            case ArmoryItem.ActiveStealth:
                h.stealthActivateTimer = null;
                if (h.StealthShieldEffect != null && h.StealthShieldEffect.activeInHierarchy)
                    h.InitStealthShieldEffect(false);
                break;
            case ArmoryItem.ActiveRepair:
                h.repairActivateTimer = null;
                break;
        }
    }

    /// <summary>
    /// Raises HelicopterFireIrcm first, then calls IRCMManager.LaunchIRCM.
    /// </summary>
    public void FireIrcm()
    {
        if (this.HelicopterFireIrcm != null)
        {
            this.HelicopterFireIrcm(this, new EventArgs());
        }

        IRCMManager.LaunchIRCM(this);
    }

    /// <summary>
    /// Same gate as FireBullet, but checked against ArmoryManager.CountRocket.
    /// </summary>
    public void FireRocket()
    {
        if (ArmoryManager.CountRocket > 0 || !IsLocal)
        {
            this.HelicopterInfo.Rockets--;
            Vector3 start;
            Vector3 forward;
            this.Model.CalculateStartAndForwardForRocket(ref this.isLeftRocket, out start, out forward);
            ProjectileFactory.FireRocket(start, forward, this.UserOrderNamber, this.HelicopterInfo.RocketDamage, 800f, (int)this.ArmoryRocket);
        }
    }

    /// <summary>
    /// Clears the flag at once and, by default, stops new particles. The effect object is
    /// deactivated only when deathSmokeCountDown is already below zero, so an early call lets the
    /// existing smoke fade.
    /// </summary>
    public void HideDeathEffect(bool stopEmmit = true)
    {
        this.IsShowingDeathEffect = false;
        if (stopEmmit)
        {
            this.Model.EffectDeathSmoke.enableEmission = false;
        }
        if (this.deathSmokeCountDown < 0)
        {
            this.Model.EffectDeathSmoke.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends a hit report through a Photon RPC and raises HelicopterHit locally; this method
    /// applies no damage itself, RpcHit does.
    /// </summary>
    public virtual void Hit(int playerId, int damage, int armoryItem, ProjectileType projectileType)
    {
        Network.PhotonRpcFunctions.HitHelicopter(this.UserOrderNamber, playerId, damage, armoryItem, projectileType);
        this.InvokeHelicopterHit(new HitEventArgs(projectileType));
    }

    /// <summary>
    /// Order matters here. UserOrderNamber must be set before HasVipStatus and the IsMine check,
    /// because both read it. HelicopterModelType must be set before InitShieldEffect, which reads
    /// Model and so builds the model. In a tournament test drive the stats data comes from the
    /// tournament's required model, while the visible model stays helicopterModelType.
    /// </summary>
    public void Init(HelicopterModelType helicopterModelType, Skin skin, int userId, string userName, Team team, Rank rank, int profileUserId, string facebookUserId, bool hasVipStatus, bool isLocal, int stickerId)
    {
        this.IsLocal = isLocal;
        this.UserOrderNamber = userId;
        this.ProfileUserId = profileUserId;
        this.FacebookUserId = facebookUserId;
        // Ignored for the own helicopter, which reads the profile instead.
        this.HasVipStatus = hasVipStatus;
        this.StickerId = stickerId;

        if (this.IsMine)
        {
            MineHelicopter = this;
        }

        this.UserName = userName;
        this.Rank = rank;
        this.PlayerTeam = team;
        this.HelicopterModelType = helicopterModelType;
        this.HelicopterModelSkin = skin;
        this.HelicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);

        if (HelicopterInfoHelper.IsHelicopterTestDrive(NetworkManager.CurrentTournamentGame))
        {
            if (GuiTournamentUpdater.CurrentTournament.Requirements.HelicopterModelType.HasValue)
            {
                HelicopterModelType testModelType = (HelicopterModelType)GuiTournamentUpdater.CurrentTournament.Requirements.HelicopterModelType.Value;
                this.HelicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(testModelType);
            }
        }

        // Health and ammo come from GetHelicopterInfo, which subclasses can override.
        this.HelicopterInfo = GetHelicopterInfo();
        this.mapLimitMin = GameContent.Instance.MapLimitMin;
        this.mapLimitMax = GameContent.Instance.MapLimitMax;
        // Creates both effect objects hidden now, so later activation only switches them on.
        this.InitShieldEffect(false);
        this.InitStealthShieldEffect(false);

        this.InitializeTimers();
    }

    public void InvokeHelicopterHit(HitEventArgs e)
    {
        if (this.HelicopterHit != null)
        {
            this.HelicopterHit(this, e);
        }
    }

    /// <summary>
    /// Stops firing and all sounds, and hides the model only when hide is true. While paused,
    /// Update still reads axes and counts down respawn, but skips speed, energy and the
    /// own-helicopter tasks.
    /// </summary>
    public void Pause(bool hide = false)
    {
        this.IsPaused = true;
        this.IsFireBullet = this.IsFireRocket = false;
        if (hide && this.Model != null)
        {
            this.Model.Pause();
        }

        this.StopAllSounds();
    }

    /// <summary>
    /// Starts the 10 s countdown that ProcessRespawn turns into a Respawn call.
    /// </summary>
    public void QueueRespawn()
    {
        this.IsNeedToRespawn = true;
        this.respawnTimer = MaxRespawnInterval;
    }

    /// <summary>
    /// Resets health, position, momentum, tilt and both control axes, then respawns the model and
    /// raises HelicopterRespawn. PreviousPosition and OldPosition are set to the new point so the
    /// jump is neither read as speed nor ray-tested as a move.
    /// </summary>
    public virtual void Respawn()
    {
        this.IsNeedToRespawn = false;

        if (this.HelicopterInfo == null)
        {
            this.HelicopterInfo = GetHelicopterInfo();
        }

        this.HelicopterInfo.ResetHelicopterInfo();

        this.Transform.position = RespawnManager.Instance.GetRespawnPoint(this.UserOrderNamber);
        this.Transform.rotation = GameContent.GetRandomRotation();
        this.Speed = 0f;
        this.PreviousPosition = this.Transform.position;
        this.OldPosition = this.Transform.position;

        // Camera angles, bullet holes and freed memory concern only the own player's view.
        if (this.IsMine)
        {
            this.cameraRotationCurrent = Vector3.zero;
            this.cockpitRotationCurrent = Vector3.zero;
            GuiManager.Instance.ClearAllHoles();
            CommonGameObject.Instance.FreeMemory();
        }

        this.force = Vector3.zero;
        this.rotation = 0f;
        this.bodyRotationCurrent = Vector3.zero;

        this.ControlAxis = new HelicopterControlAxis();
        this.PhysicsControlAxis = new HelicopterControlAxis();

        this.Model.Respawn();

        this.OnHelicopterRespawn(new EventArgs());
    }

    /// <summary>
    /// Re-enables the component and restarts the engine loop; UpdateGunAudioSources restarts the
    /// gun loops when firing resumes.
    /// </summary>
    public void Resume()
    {
        this.IsPaused = false;
        this.Enabled = true;
        this.Audio.Play();
    }

    /// <summary>
    /// Turns off any active armory first. A duration of 0, the default, uses the particle system's
    /// own duration; lazy missile hits pass 5 s.
    /// </summary>
    public void ShowDeathEffect(float duration = 0)
    {
        DeactivateActiveArmory(this);
        this.IsShowingDeathEffect = true;
        this.deathSmokeCountDown = duration > 0 ? duration : this.Model.EffectDeathSmoke.duration;
        this.Model.EffectDeathSmoke.gameObject.SetActive(true);
        this.Model.EffectDeathSmoke.enableEmission = true;
        this.Model.EffectDeathSmoke.Play(true);
    }

    /// <summary>
    /// Instance form of SendMineOptions; it sends only from the owning client and takes the VIP
    /// status from the profile.
    /// </summary>
    public void StoreHelicopterOptions()
    {
        if (this.IsLocal)
        {
            Network.PhotonRpcFunctions.StoreHelicopterOptions(new HelicopterInitialParameters
            {
                UserOrderNumber = this.UserOrderNamber,
                UserName = this.UserName,
                ModelType = this.Model.Type,
                ModelSkin = this.Model.Skin,
                Team = this.PlayerTeam,
                Rank = this.Rank,
                ProfileUserId = Profile.UserId,
                FacebookUserId = Profile.FBUserId,
                HasVipStatus = Profile.Pilot.HasVipStatus,
                StickerId = Profile.Pilot.Helicopter.StickerId
            });
        }
    }

    #endregion Methods

    #region Methods

    /// <summary>
    /// Handles one hit report. Rating credit comes first, for any shooter other than this
    /// helicopter. Player damage applies only in Deathmatch or when the shooter is a known
    /// helicopter on another team. Negative ids are mission objects and are checked against their
    /// own team further down. Damage this helicopter deals to itself counts only for a stealth
    /// missile.
    /// </summary>
    public void RpcHit(int playerId, int damage, int projectileType, int armoryItem)
    {
        // The rating is updated even when this helicopter is already dead.
        if (Network.PhotonNetworkManager.IsJoinedGame || PlayerFactory.IsTrainingFreeFlyMission)
        {
            if (GameContent.Instance != null && GameContent.Instance.PlayersRating != null)
            {
                if (playerId != this.UserOrderNamber)
                {
                    GameContent.Instance.PlayersRating.Hit(playerId, damage);
                }
            }
        }

        if (this.IsActive && playerId != this.UserOrderNamber)
        {
            Helicopter hitByPlayer = PlayerFactory.GetHelicopter(playerId);

            // In team modes, a shooter id with no helicopter skips this block.
            if (Options.GameType == GameType.Deathmatch || (hitByPlayer != null && hitByPlayer.PlayerTeam != this.PlayerTeam))
            {
                // Hit statistics go to the profile only when the local player fired the shot.
                if (PlayerFactory.IsMineHelicopter(playerId))
                {
                    switch ((ProjectileType)projectileType)
                    {
                        case ProjectileType.Bullet:
                            {
                                Profile.Pilot.BulletHitCount++;
                                break;
                            }
                        case ProjectileType.Rocket:
                            {
                                Profile.Pilot.RocketHitCount++;
                                break;
                            }
                        case ProjectileType.RocketWithAutoAiming:
                            {
                                Profile.Pilot.AutoRocketHitCount++;
                                break;
                            }
                    }
                }

                // Stealth missile hits play no sound.
                if (armoryItem != (int)ArmoryItem.MissileStealth)
                {
                    AudioManager.Play((ProjectileType)projectileType == ProjectileType.Bullet ? AudioEvent.GunHit : AudioEvent.RocketHit, this.Transform.position);
                }

                // Only non-bullet projectiles shake the camera and trigger the missile-specific
                // effects below.
                if ((ProjectileType)projectileType != ProjectileType.Bullet)
                {
                    this.Model.ShakeCamera();

                    if ((ArmoryItem)armoryItem == ArmoryItem.MissileFrost && this.IsMine)
                    {
                        this.Model.FrostEffectComponent.StartEfect(1f);
                    }

                    if ((ArmoryItem)armoryItem == ArmoryItem.MissileNuclear)
                    {
                        // Runs before SetDamage, so the shield is already empty when the nuclear
                        // damage is applied.
                        this.HelicopterInfo.ShieldHitPoints = 0;
                    }

                    if ((ArmoryItem)armoryItem == ArmoryItem.MissileSlow)
                    {
                        if (this.IsMine)
                        {
                            // The value modifier is a percentage: 40 gives speedModifier 0.4 until
                            // LimitSpeedTimer ticks after the time modifier's seconds. Only the
                            // owning client sets this, and only it reads input in UpdateAxises.
                            int speed = ArmoryManager.GetValueModifier(ArmoryItem.MissileSlow);
                            int time = ArmoryManager.GetTimeModifier(ArmoryItem.MissileSlow);
                            this.LimitSpeedTimer = new ActionTimer(time);
                            this.speedModifier = speed / 100f;
                            this.LimitSpeedTimer.ResetTimer();
                        }
                    }

                    if ((ArmoryItem)armoryItem == ArmoryItem.MissileStun)
                    {
                        if (this.IsMine)
                        {
                            int time = ArmoryManager.GetTimeModifier(ArmoryItem.MissileStun);
                            this.LimitSpeedTimer = new ActionTimer(time);
                            // A zero modifier also makes UpdateAxises force the helicopter down
                            // and block all firing.
                            this.speedModifier = 0;
                            this.LimitSpeedTimer.ResetTimer();
                        }
                    }
                }

                // Bullet holes and damage rewards apply only to the own screen and round; IRCM
                // hits give no reward.
                if (this.IsMine)
                {
                    GuiManager.Instance.AddBulletHole((ProjectileType)projectileType);

                    if ((ProjectileType)projectileType != ProjectileType.Ircm)
                    {
                        RoundRewards.AddDamage(damage);
                    }
                }

                this.HelicopterInfo.SetDamage(damage);

                // Only the owning client scores the kill, once this hit leaves 0.1 hit points or
                // less; Enabled is also forced on.
                if (this.HelicopterInfo.HitPoints <= 0.1 && this.IsLocal)
                {
                    this.Enabled = true;
                    PlayerFactory.AddScore(playerId, this.UserOrderNamber, 1);
                }
                else if ((ArmoryItem)armoryItem == ArmoryItem.MissileLazy)
                {                    
                    // A lazy missile hit that does not kill starts a burn: 5 s of smoke, then
                    // fireRocketDamage per whole second for fireRocketTime seconds, credited to
                    // the shooter.
                    this.ShowDeathEffect(5f);
                    this.fireRocketTime = ArmoryManager.GetTimeModifier((ArmoryItem)armoryItem);
                    this.fireRocketDamage = ArmoryManager.GetValueModifier((ArmoryItem)armoryItem);
                    this.lazyDamagePlayerId = playerId;
                }
            }

            // Negative shooter ids are mission objects; a hit from an enemy one gets the usual
            // sound, shake, bullet hole and damage, but scores no kill here.
            if (playerId < 0 && MissionManager.Instance != null)
            {
                MissionObject missionObject = MissionManager.Instance.GetMissionObjectById(playerId);

                if (missionObject != null && missionObject.PlayerTeam != this.PlayerTeam)
                {
                    AudioManager.Play((ProjectileType)projectileType == ProjectileType.Bullet ? AudioEvent.GunHit : AudioEvent.RocketHit, this.Transform.position);

                    if ((ProjectileType)projectileType != ProjectileType.Bullet)
                    {
                        this.Model.ShakeCamera();
                    }
                    if (this.IsMine)
                    {
                        GuiManager.Instance.AddBulletHole((ProjectileType)projectileType);
                    }

                    this.HelicopterInfo.SetDamage(damage);
                }
            }
        }

        // A stealth missile that hits its own shooter still deals its damage.
        if (this.IsActive && playerId == this.UserOrderNamber && (ArmoryItem)armoryItem == ArmoryItem.MissileStealth)
        {
            this.HelicopterInfo.SetDamage(damage);
        }
    }

    public void InitShieldEffect(bool isActive = true)
    {
        string shieldPath = "Fenlezo.Effects/EnergyShield";
        if (this.ShieldEffect == null)
        {
            UnityEngine.Object shield = Resources.Load(shieldPath);
            RotateToFaceCamera rotateToFaceCamera = ((GameObject)UnityEngine.Object.Instantiate(shield, this.Transform.position, this.Transform.rotation)).GetComponent<RotateToFaceCamera>();
            rotateToFaceCamera.SetRadius(this.Transform, this.Model.Body, this.Model.Body.GetComponent<MeshFilter>());
            this.ShieldEffect = rotateToFaceCamera.gameObject;
            this.ShieldEffect.SetActive(isActive);
        }
        else
        {
            this.ShieldEffect.SetActive(isActive);
        }
    }

    public void InitStealthShieldEffect(bool isActive = true)
    {
        string shieldPath = "Fenlezo.Effects/StealthShield";
        if (this.StealthShieldEffect == null)
        {
            UnityEngine.Object shield = Resources.Load(shieldPath);
            RotateToFaceCamera rotateToFaceCamera = ((GameObject)UnityEngine.Object.Instantiate(shield, this.Transform.position, this.Transform.rotation)).GetComponent<RotateToFaceCamera>();
            rotateToFaceCamera.SetRadius(this.Transform, this.Model.Body, this.Model.Body.GetComponent<MeshFilter>());
            this.StealthShieldEffect = rotateToFaceCamera.gameObject;
            this.StealthShieldEffect.SetActive(isActive);
        }
        else
        {
            this.StealthShieldEffect.SetActive(isActive);
        }
    }

    /// <summary>
    /// Default source of health and ammo for the current pilot.
    /// </summary>
    protected virtual Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterInfo GetHelicopterInfo()
    {
        return HelicopterInfoHelper.GetHelicopterInfoForCurrentPilot(this);
    }

    /// <summary>
    /// Only the owning client resolves collisions. A live helicopter takes collision damage, shakes
    /// and records where contact began; a dead helicopter that is still visible while falling
    /// explodes on contact.
    /// </summary>
    protected override void OnCollisionEnter(Collision collision)
    {
        if (this.IsLocal)
        {
            if (this.IsActive)
            {
                CollisionManager.CheckCollisions(this, collision);
                this.Model.ShakeCamera();
                this.CheckHitPointsLevelToDestroy(collision);
                this.collisionEnterPoint = this.Transform.position;
            }
            else
            {
                if (this.IsNeedToRespawn && this.Model.Visible)
                {
                    this.ExplodeHelicopter(collision);
                }
            }
        }
    }

    protected override void OnCollisionStay(Collision collision)
    {
        if (this.IsLocal)
        {
            // A helicopter at 0.5 hit points or less that is already queued to respawn explodes
            // while contact lasts; a live one is checked at most every 0.5 s.
            if (this.HelicopterInfo.HitPoints <= 0.5 && this.IsNeedToRespawn)
            {
                this.ExplodeHelicopter(collision);
            }
            else if (this.HelicopterInfo.HitPoints > 0f)
            {
                if (this.collisionStayTimer.Tick(Time.unscaledDeltaTime))
                {
                    CollisionManager.CheckCollisions(this, collision);
                    this.CheckHitPointsLevelToDestroy(collision);

                    // The sum equals collisionEnterPoint, so this puts the own helicopter back at
                    // the point where contact began.
                    if (this.IsMine && this.collisionEnterPoint != Vector3.zero)
                    {
                        this.Transform.position = this.Transform.position + this.collisionEnterPoint - this.Transform.position;
                    }

                    this.collisionStayTimer.ResetTimer();
                }
            }
        }
    }

    /// <summary>
    /// Unregisters from PlayerFactory, then detaches any playing death smoke or water dust and
    /// destroys it after its duration, so the effect finishes instead of disappearing with the
    /// helicopter.
    /// </summary>
    protected void OnDestroy()
    {
        PlayerFactory.HelicopterDestroyed(this);

        if (this.Model != null && this.Model.EffectDeathSmoke != null && this.Model.EffectDeathSmoke.isPlaying)
        {
            this.Model.EffectDeathSmoke.transform.parent = null;
            Destroy(this.Model.EffectDeathSmoke.gameObject, this.Model.EffectDeathSmoke.duration);
        }
        if (this.Model != null && this.Model.WaterDust != null && this.Model.WaterDust.isPlaying)
        {
            this.Model.WaterDust.transform.parent = null;
            Destroy(this.Model.WaterDust.gameObject, this.Model.WaterDust.duration);
        }
    }

    /// <summary>
    /// Registers this helicopter with PlayerFactory on Unity's Start.
    /// </summary>
    protected override void Start()
    {
        PlayerFactory.HelicopterCreated(this);
    }

    /// <summary>
    /// Runs only with a built model, and only when a rating exists, training is loaded or the round
    /// is being waited for. Axes are read before UpdateArcadeControl uses them, and ProcessRespawn
    /// runs after, so a respawn's fresh axes take effect next frame.
    /// </summary>
    protected override void Update()
    {
        if (this.Model != null && GameContent.Instance != null)
        {
            if (GameContent.Instance.PlayersRating != null ||
                PlayerFactory.IsTrainingLoaded || GameContent.Instance.IsWaitingForRound)
            {
                this.UpdateAxises();
                this.UpdateArcadeControl();
                this.ProcessRespawn();

                if (!this.IsPaused)
                {
                    this.UpdateSpeed();
                    this.UpdateEnergy();
                }

                this.UpdateGunAudioSources();
                this.Model.Update();

                // Weapons fire here from the fire flags and the three timers created in
                // InitializeTimers.
                GunUtils.UpdateGuns(this, this.machineGunTimer, this.rocketTimer, this.autoAimingRocketTimer);
                GunUtils.UpdateActivites(this);

                if (this.IsMine && !this.IsPaused)
                {
                    AutoAimingManager.Update(this, Time.unscaledDeltaTime);
                    this.parkingTimer.Tick(this, Time.unscaledDeltaTime);
                    this.StoreMineHelicopterGameState();
                }

                this.StoreLastPosition();

                // When the countdown crosses zero, HideDeathEffect deactivates the smoke object
                // without first stopping emission.
                if (this.deathSmokeCountDown > 0)
                {
                    this.deathSmokeCountDown -= Time.unscaledDeltaTime;

                    if (this.deathSmokeCountDown < 0)
                    {
                        this.HideDeathEffect(false);
                    }
                }

                // Damage lands each time the whole-second part drops. Example with fireRocketTime
                // 3: the first frame takes it to about 2.98, which is a hit, and crossing 2 and 1
                // gives two more. Crossing 0 gives none, because (int) truncates -0.01 to 0, so
                // the burn deals 3 hits in total.
                if (this.fireRocketTime > 0)
                {
                    float prevTime = this.fireRocketTime;
                    this.fireRocketTime -= Time.unscaledDeltaTime;
                    if ((int)this.fireRocketTime < (int)prevTime)
                    {
                        // Captured before the damage so that only the tick which ends a live
                        // helicopter scores.
                        bool wasActive = this.IsActive;
                        this.HelicopterInfo.SetDamage(this.fireRocketDamage);
                        this.Model.ShakeCamera();

                        if (this.HelicopterInfo.HitPoints <= 0.1)
                        {
                            // The tick that takes the last hit points is a kill for the player whose
                            // missile set the fire, as a hit's is.
                            if (wasActive && this.IsLocal)
                            {
                                PlayerFactory.AddScore(this.lazyDamagePlayerId, this.UserOrderNamber, 1);
                            }
                            this.fireRocketTime = 0;
                            this.lazyDamagePlayerId = 0;
                        }
                    }
                    // Ends the burn and clears the shooter once the time runs out normally.
                    if (this.fireRocketTime < 0)
                    {
                        this.fireRocketTime = 0;
                        this.lazyDamagePlayerId = 0;
                    }
                }

                if (this.IsMine)
                {
                    UpdateCheats();
                }
            }
        }
    }

    /// <summary>
    /// Every 10 s of unscaled time, the own helicopter sends a tick with its UserOrderNamber
    /// through a Photon RPC.
    /// </summary>
    void UpdateCheats()
    {
        if (this.SpeedTimer == null)
        {
            this.SpeedTimer = new ActionTimer(10f);
            this.SpeedTimer.ResetTimer();
        }

        if (this.SpeedTimer.Tick(Time.unscaledDeltaTime))
        {
            Network.PhotonRpcFunctions.PlayerAntiHackTick(this.UserOrderNamber);
            this.SpeedTimer.ResetTimer();
        }
    }

    /// <summary>
    /// Classifies the gap since the previous call. A gap between 1 and 8 s, or over 15 s, is
    /// suspicious; under 1 s or 8 to 15 s resets the counter, and the exact bounds count as normal.
    /// The fourth suspicious gap in a row sets isHacker, which then stays set because later calls
    /// return at once. Example: gaps of 10, 5, 20, 3 and 4 s give a counter of 0, 1, 2, 3 and then
    /// isHacker true.
    /// </summary>
    public bool CheckCheats()
    {
        if(this.isHacker)
        {
            Logger.Log("HACKER DETECTED!!!!!!!!");
            return this.isHacker;
        }

        if((DateTime.UtcNow - this.lastTimestamp).TotalSeconds < 8 && (DateTime.UtcNow - this.lastTimestamp).TotalSeconds > 1 ||
            (DateTime.UtcNow - this.lastTimestamp).TotalSeconds > 15)
        {
            if (this.possibleHackerCounter >= 3)
                this.isHacker = true;
            else
            {
                this.possibleHackerCounter++;
                this.isHacker = false;
            }
        }
        else 
        {
            this.possibleHackerCounter = 0;
            this.isHacker = false;
        }

        // Updated on every call until the flag is set.
        this.lastTimestamp = DateTime.UtcNow;
        return this.isHacker;
    }

    /// <summary>
    /// Adds two extra looping sources to the same GameObject. The machine-gun clip is always the
    /// default gun's, while the rocket clip follows ArmoryRocket at the time of creation.
    /// </summary>
    private void AddGunAudioSources()
    {
        this.machineGunAudioSource = base.gameObject.AddComponent<AudioSource>();
        this.machineGunAudioSource.playOnAwake = false;
        this.machineGunAudioSource.clip = AudioManager.GetAudioClipForFireMachineGun(ArmoryItem.GunDefault);
        this.machineGunAudioSource.volume = 1f;
        this.machineGunAudioSource.loop = true;

        this.rocketGunAudioSource = base.gameObject.AddComponent<AudioSource>();
        this.rocketGunAudioSource.playOnAwake = false;
        this.rocketGunAudioSource.clip = AudioManager.GetAudioClipForFireRocketGun(this.ArmoryRocket);
        this.rocketGunAudioSource.volume = 1f;
        this.rocketGunAudioSource.loop = true;
    }

    /// <summary>
    /// Turns the four axis values into this frame's local step. x and yaw are recomputed from input
    /// scaled by (MaxSpeed + 100) / 400, so MaxSpeed 300 gives a factor of 1, and dx 1 in a 0.02 s
    /// frame moves 1.2 units sideways. y and z accumulate, decay, are clamped to MaxVerticalSpeed
    /// and half of MaxSpeed, and are then scaled by frame time again for the returned step.
    /// </summary>
    private Vector3 CalculateForce(float dx, float dy, float dz, float ry)
    {
        // Updates the HUD ceiling warning for the own helicopter.
        if (IsMine)
        {
            this.LimitMaxHeight();
        }

        this.force.x = 60 * dx * Time.unscaledDeltaTime * (this.HelicopterInfo.MaxSpeed + 400 - 300) / 400;

        this.force.y += 50 * dy * Time.unscaledDeltaTime;
        this.force.z += 75 * dz * Time.unscaledDeltaTime;
        this.rotation = 50 * ry * Time.unscaledDeltaTime * (this.HelicopterInfo.MaxSpeed + 400 - 300) / 400;

        // Decay of about 2% per 0.02 s frame for y and 1% for z, so momentum fades when input
        // stops.
        this.force.y = this.force.y * (1 - 1 * Time.unscaledDeltaTime);
        this.force.z = this.force.z * (1 - 0.5f * Time.unscaledDeltaTime);

        // Vertical speed is not clamped during the death fall.
        if (Mathf.Abs(this.force.y) > this.HelicopterInfo.MaxVerticalSpeed && !IsNeedToRespawn)
        {
            this.force.y = Mathf.Sign(this.force.y) * this.HelicopterInfo.MaxVerticalSpeed;
        }

        // Example: MaxSpeed 300 caps force.z at ±150.
        if (Mathf.Abs(this.force.z) > 0.5 * this.HelicopterInfo.MaxSpeed)
        {
            this.force.z = Mathf.Sign(this.force.z) * this.HelicopterInfo.MaxSpeed * 0.5f;
        }

        return new Vector3(this.force.x,
                           this.force.y * Time.unscaledDeltaTime,
                           this.force.z * Time.unscaledDeltaTime);
    }

    /// <summary>
    /// At zero hit points or below, the owning client explodes the helicopter and takes one point
    /// from its own score. The point is kept only if the contact carries an ExplosionNew owned by
    /// another player; a crash into terrain or into the player's own explosion costs it.
    /// </summary>
    private void CheckHitPointsLevelToDestroy(Collision collision)
    {
        Collider collider = collision.collider;
        if (this.IsLocal && this.HelicopterInfo.HitPoints <= 0)
        {
            this.ExplodeHelicopter(collision);
            ExplosionNew explosion = collider.gameObject.GetComponent<ExplosionNew>();

            if (explosion != null)
            {
                if (this.UserOrderNamber == explosion.PlayerId)
                {
                    PlayerFactory.AddScore(this.UserOrderNamber, 0, -1);
                }
            }
            else
            {
                PlayerFactory.AddScore(this.UserOrderNamber, 0, -1);
            }
        }
    }

    /// <summary>
    /// Model.Visible prevents a second explosion; the respawn countdown is set to 3 s.
    /// </summary>
    private void ExplodeHelicopter(Collision collision)
    {
        if (this.Model.Visible)
        {
            this.Model.Visible = false;
            this.respawnTimer = 3;
            ProjectileFactory.Instance.ShowHelicopterExplosion(collision, this.UserOrderNamber);
            this.OnHelicopterDied(new EventArgs());
        }
    }

    /// <summary>
    /// Builds a remote helicopter (IsLocal false) from parameters buffered from the network, then
    /// removes the table entry so the Model getter does not use it again.
    /// </summary>
    private void Init(HelicopterInitialParameters parameters)
    {
        this.Init(parameters.ModelType, parameters.ModelSkin, parameters.UserOrderNumber, parameters.UserName, parameters.Team, parameters.Rank, parameters.ProfileUserId, parameters.FacebookUserId, parameters.HasVipStatus, false, parameters.StickerId);
        UsersToInitialize.Remove(this.UserOrderNamber);
    }

    /// <summary>
    /// Creates the model, using the default skin when none is set, then the engine sound, gun
    /// sources and fresh control axes, and passes the name to PlayerFactory. The control axes exist
    /// only from this point, so code that reads ControlAxis must read Model first.
    /// </summary>
    private void InitHelicopter()
    {
        if (this.model == null)
        {
            if (this.HelicopterModelType.HasValue)
            {
                this.model = new HelicopterModel(this, this.HelicopterModelType.Value, this.HelicopterModelSkin.HasValue ? this.HelicopterModelSkin.Value : Skin.Default);
                this.InitializeSound();
                this.ControlAxis = new HelicopterControlAxis();
                this.PhysicsControlAxis = new HelicopterControlAxis();

                PlayerFactory.UpdateUserName(this.UserOrderNamber, this.UserName);
            }
        }
    }

    /// <summary>
    /// Starts the engine loop at volume and pitch 0.4 with linear rolloff; UpdateAudioPitch later
    /// drives the pitch for the own helicopter.
    /// </summary>
    private void InitializeSound()
    {
        this.Audio.clip = AudioManager.GetHelicopterEngineSound(this.Model.Type);
        this.Audio.volume = Convert.ToSingle(0.4);
        this.Audio.pitch = Convert.ToSingle(0.4);
        this.Audio.rolloffMode = AudioRolloffMode.Linear;
        this.Audio.Play();
        this.AddGunAudioSources();
    }

    /// <summary>
    /// Fire-rate timers: 0.05 s for the machine gun, 0.25 s for rockets, 2 s for auto-aiming
    /// rockets.
    /// </summary>
    private void InitializeTimers()
    {
        this.machineGunTimer = new ActionTimer(0.05f);
        this.rocketTimer = new ActionTimer(0.25f);
        this.autoAimingRocketTimer = new ActionTimer(2.0f);
        this.parkingTimer = new ActionTimer<Helicopter>(ParkingManager.Update, 0.1f);
        this.UpdateSpeedTimer = new ActionTimer(0.1f);

        // Reads the local ArmoryManager selection, whichever helicopter this is.
        if (ArmoryManager.SelectedMissile == ArmoryItem.MissileNuclear)
            nucleareRocketTime = 120;
    }

    /// <summary>
    /// Looks 200 units ahead along the heading and spawns an edge-wall effect for each horizontal
    /// limit that point passes; the look-ahead point is used only to place walls. The current
    /// position is then clamped into the map box on all three axes.
    /// </summary>
    private void LimitMapBounds()
    {
        Vector3 oldPosition = this.Transform.position;
        Vector3 newPosition = this.Transform.position + this.Transform.forward.normalized * 200.0f;

        if (newPosition.x < this.mapLimitMin.x)
        {
            newPosition.x = this.mapLimitMin.x;
            EffEndMap.CreateWall(Vector3.left, newPosition);
        }

        if (newPosition.x > this.mapLimitMax.x)
        {
            newPosition.x = this.mapLimitMax.x;
            EffEndMap.CreateWall(Vector3.right, newPosition);
        }

        if (newPosition.z < this.mapLimitMin.z)
        {
            newPosition.z = this.mapLimitMin.z;
            EffEndMap.CreateWall(Vector3.back, newPosition);
        }

        if (newPosition.z > this.mapLimitMax.z)
        {
            newPosition.z = this.mapLimitMax.z;
            EffEndMap.CreateWall(Vector3.forward, newPosition);
        }

        oldPosition.x = Mathf.Min(Mathf.Max(oldPosition.x, this.mapLimitMin.x), this.mapLimitMax.x);
        oldPosition.y = Mathf.Min(Mathf.Max(oldPosition.y, this.mapLimitMin.y), this.mapLimitMax.y);
        oldPosition.z = Mathf.Min(Mathf.Max(oldPosition.z, this.mapLimitMin.z), this.mapLimitMax.z);

        this.Transform.position = oldPosition;
    }

    /// <summary>
    /// Drives the HUD ceiling warning: within 30% of MaxHeight below the ceiling it shows closeness
    /// from 0 to 1. Example: MaxHeight 500 at y 400 gives a gap of 100, under 150, so the value is
    /// 1 - 100/150, about 0.33.
    /// </summary>
    private void LimitMaxHeight()
    {
        float height = this.MaxHeight - this.Transform.position.y;

        if (height < this.MaxHeight * 0.3)
        {
            GuiManager.Instance.SetMaxHeightDistance(1f - (height / (this.MaxHeight * 0.3f)));
        }
        else
        {
            GuiManager.Instance.ShowMaxHeight(false);
        }
    }

    private void OnHelicopterDied(EventArgs e)
    {
        if (this.HelicopterDied != null)
        {
            this.HelicopterDied(this, e);
        }
    }

    private void OnHelicopterRespawn(EventArgs e)
    {
        if (this.HelicopterRespawn != null)
        {
            this.HelicopterRespawn(this, e);
        }
    }

    /// <summary>
    /// Respawn runs on the first frame the countdown drops below zero.
    /// </summary>
    private void ProcessRespawn()
    {
        if (this.IsNeedToRespawn)
        {
            this.respawnTimer -= Time.unscaledDeltaTime;

            if (this.respawnTimer < 0)
            {
                this.Respawn();
            }
        }
    }

    /// <summary>
    /// Also stops the shared low-health loop in AudioManager.
    /// </summary>
    private void StopAllSounds()
    {
        if (this.machineGunAudioSource != null)
        {
            this.machineGunAudioSource.Stop();
        }

        if (this.rocketGunAudioSource != null)
        {
            this.rocketGunAudioSource.Stop();
        }

        this.Audio.Stop();
        AudioManager.StopPlayLoop(AudioEvent.LowHealth);
    }

    /// <summary>
    /// Adds flight time to the profile in whole 10 s blocks; any overshoot past 10 is lost when the
    /// counter resets to 0.
    /// </summary>
    private void StoreHelicopterFlightSeconds(float interval)
    {
        this.flightSeconds += interval;

        if (this.flightSeconds >= 10)
        {
            Profile.Pilot.Helicopter.FlightSeconds += 10;
            this.flightSeconds = 0;
        }
    }

    /// <summary>
    /// The rating keeps the last position of every helicopter by UserOrderNamber.
    /// </summary>
    private void StoreLastPosition()
    {
        if (GameContent.Instance.PlayersRating != null)
        {
            GameContent.Instance.PlayersRating.SetLastPosition(this.UserOrderNamber, this.Transform.position);
        }
    }

    /// <summary>
    /// The tournament id is copied only when the rating has a tournament; otherwise the previous id
    /// stays.
    /// </summary>
    private void StoreMineHelicopterGameState()
    {
        if (HelicopterInfo != null)
        {
            if (GameContent.Instance != null && GameContent.Instance.PlayersRating != null)
            {
                TournamentUtils.Models.TournamentGame currentTournamentGame = GameContent.Instance.PlayersRating.Tournament;
                if (currentTournamentGame != null)
                {
                    MineHelicopterGameState.TournamentGameId = currentTournamentGame.Id;
                }
            }

            MineHelicopterGameState.AutoAimingRockets = this.HelicopterInfo.AutoAimingRockets;
            MineHelicopterGameState.Rockets = this.HelicopterInfo.Rockets;
            MineHelicopterGameState.Bullets = this.HelicopterInfo.Bullets;
            MineHelicopterGameState.HitPoints = this.HelicopterInfo.HitPoints;
            MineHelicopterGameState.ShieldHitPoints = this.HelicopterInfo.ShieldHitPoints;
            MineHelicopterGameState.Actives = this.HelicopterInfo.Actives;
        }
    }

    /// <summary>
    /// Runs only on the owning client with a visible model. Player and physics axes are summed,
    /// moved in local space and yawed. Body, camera and cockpit angles then ease toward their
    /// targets, the position is clamped and wall-checked, and the physics axes decay.
    /// </summary>
    private void UpdateArcadeControl()
    {
        if (this.IsLocal && this.Model.Visible && this.HelicopterInfo != null)
        {
            float horizontal = this.ControlAxis.Horizontal + this.PhysicsControlAxis.Horizontal;
            float vertical = this.ControlAxis.Vertical + this.PhysicsControlAxis.Vertical;
            float forward = this.ControlAxis.Forward + this.PhysicsControlAxis.Forward;
            float rots = this.ControlAxis.Rotation + this.PhysicsControlAxis.Rotation;
            Vector3 forceLocal = this.CalculateForce(horizontal, vertical, forward, rots);
            this.Transform.Translate(forceLocal);
            this.Transform.Rotate(Vector3.up, this.rotation);

            #region Body rotations

            // Pitch eases toward its target at rate 2 per second. With force.z at 150 and MaxSpeed
            // 300, the target is 35 degrees on mobile and 17.5 on desktop, where ForwardAngle / 2
            // is integer 35.
            if (Version.IsMobileOs)
            {
                this.bodyRotationCurrent.z += (ForwardAngle * (this.force.z / this.HelicopterInfo.MaxSpeed) - this.bodyRotationCurrent.z) * 2f * Time.unscaledDeltaTime;
            }
            else
            {
                this.bodyRotationCurrent.z += (ForwardAngle / 2 * (this.force.z / this.HelicopterInfo.MaxSpeed) - this.bodyRotationCurrent.z) * 2f * Time.unscaledDeltaTime;
            }
            
            // Roll targets 30 degrees per unit of horizontal input; yaw eases at rate 4.
            this.bodyRotationCurrent.x += (StrafeAngle * horizontal - this.bodyRotationCurrent.x) * 2f * Time.unscaledDeltaTime;

            this.bodyRotationCurrent.y += (rots - this.bodyRotationCurrent.y) * 4f * Time.unscaledDeltaTime;

            this.Model.RotateBody(this.bodyRotationCurrent, this.IsNeedToRespawn);

            #endregion Body rotations

            #region Camera and cockpit rotations

            // Camera work happens only for the own view. On mobile, camera pitch eases toward a
            // target set by speed. On desktop, VerticalCamera input accumulates, is clamped to
            // ±20, and shifts the camera up with forward tilt and down with pitch.
            if (this.IsMine)
            {
                if (Version.IsMobileOs)
                {
                    this.cameraRotationCurrent.z += (ForwardCameraAngle * (this.force.z / this.HelicopterInfo.MaxSpeed) - this.cameraRotationCurrent.z) * 0.75f * Time.unscaledDeltaTime;
                }
                else
                {
                    this.cameraRotationCurrent.z += ForwardCameraAngle * this.ControlAxis.VerticalCamera;
                    this.cameraRotationCurrent.z = Mathf.Clamp(this.cameraRotationCurrent.z, -20, 20f);

                    if (this.bodyRotationCurrent.z > 0)
                    {
                        // Example: a body pitch of 17.5 raises the camera by 0.875 units.
                        this.Model.CameraTransformOffset = Vector3.up * this.bodyRotationCurrent.z * 0.05f;
                    }
                    else
                    {
                        this.Model.CameraTransformOffset = Vector3.zero;
                    }

                    this.Model.CameraTransformOffset += Vector3.down * this.cameraRotationCurrent.z * 0.15f;
                }
                
                this.cameraRotationCurrent.x += (StrafeAngle * horizontal - this.cameraRotationCurrent.x) * 0.75f * Time.unscaledDeltaTime;
                this.cameraRotationCurrent.y += (rots - this.cameraRotationCurrent.y) * 1.5f * Time.unscaledDeltaTime;

                // Cockpit angles trail the camera angles by lerp; on mobile the yaw factor grows
                // with the gap between them.
                if (Version.IsMobileOs)
                {
                    this.cockpitRotationCurrent.x = Mathf.Lerp(this.cockpitRotationCurrent.x, this.cameraRotationCurrent.x, 5f * Time.unscaledDeltaTime);
                    this.cockpitRotationCurrent.y = Mathf.Lerp(this.cockpitRotationCurrent.y, this.cameraRotationCurrent.y, 0.2f + Mathf.Abs(this.cameraRotationCurrent.y - this.cockpitRotationCurrent.y) * 1.5f * Time.unscaledDeltaTime);
                    this.cockpitRotationCurrent.z = Mathf.Lerp(this.cockpitRotationCurrent.z, this.cameraRotationCurrent.z, 3f * Time.unscaledDeltaTime);

                    this.Model.RotateCamera(this.cameraRotationCurrent, this.cockpitRotationCurrent);
                }
                else
                {
                    this.cockpitRotationCurrent.x = Mathf.Lerp(this.cockpitRotationCurrent.x, this.cameraRotationCurrent.x, 3f * Time.unscaledDeltaTime);
                    this.cockpitRotationCurrent.y = Mathf.Lerp(this.cockpitRotationCurrent.y, this.cameraRotationCurrent.y, 3f * Time.unscaledDeltaTime);
                    this.cockpitRotationCurrent.z = Mathf.Lerp(this.cockpitRotationCurrent.z, this.cameraRotationCurrent.z, 20f * Time.unscaledDeltaTime);

                    this.Model.RotateCamera(this.cameraRotationCurrent, this.cockpitRotationCurrent);
                }
            }

            #endregion Camera and cockpit rotations

            #region Keep helicopter in preset position and bounds

            this.LimitMapBounds();

            #endregion Keep helicopter in preset position and bounds

            #region Crush detection

            // Ray-checks the move since the last frame, then publishes MinePosition.
            if (this.IsMine)
            {
                this.UpdateOldPositonColision();
                MinePosition = this.Transform.position;
            }

            #endregion Crush detection

            // Calm receives this frame's unscaled time to decay the transient axes.
            this.PhysicsControlAxis.Calm(Time.unscaledDeltaTime);
        }
    }

    /// <summary>
    /// Engine pitch depends on speed and nearness to the ceiling. base_speed reaches 1 at a third
    /// of MaxSpeed, beyond which Lerp clamps it. The height gap is floored at MaxHeight / 10, so
    /// base_height is at most 0.3. Example: MaxHeight 500 at ground level gives 0.03 and a pitch
    /// from 0.97 to 1.18; at the ceiling 0.3 gives 0.7 down to 0.1.
    /// </summary>
    private void UpdateAudioPitch()
    {
        if (this.IsMine && this.Audio != null)
        {
            float base_speed = 3 * this.Speed / this.HelicopterInfo.MaxSpeed;
            float height = this.MaxHeight - this.Transform.position.y;
            if (MaxRespawnInterval * height < this.MaxHeight)
            {
                height = this.MaxHeight / MaxRespawnInterval;
            }
            float base_height = 0.03f * this.MaxHeight / height;
            this.Audio.pitch = Mathf.Lerp(1 - base_height, 1.3f - 4f * base_height, base_speed);
            this.Audio.panLevel = 1;
            this.Audio.spread = 0;
            // Outside the cockpit view the engine plays as 2D sound with full spread.
            if (GuiManager.Instance != null && GuiManager.Instance.CameraView != CameraState.InCockpit)
            {
                this.Audio.panLevel = 0;
                this.Audio.spread = 360;
            }
        }
    }

    /// <summary>
    /// Runs only on the owning client, for a non-AI helicopter, or for an AI helicopter in its
    /// visible death fall.
    /// </summary>
    private void UpdateAxises()
    {
        if (this.IsLocal && ((this.IsNeedToRespawn && this.Model.Visible) || !this.IsAi))
        {
            if (!this.IsPaused)
            {
                // Movement axes are scaled by speedModifier; camera and yaw input are not.
                this.ControlAxis.Forward = GuiManager.Instance.GetAxisZ(true) * this.speedModifier;
                this.ControlAxis.Horizontal = GuiManager.Instance.GetAxisX() * this.speedModifier;
                this.ControlAxis.Vertical = GuiManager.Instance.GetAxisY(true) * this.speedModifier;
                this.ControlAxis.VerticalCamera = GuiManager.Instance.GetAxisVerticalCamera();
                this.ControlAxis.Rotation = GuiManager.Instance.GetAxisRotation();
                this.ControlAxis.IsFireBullet = GuiManager.Instance.IsFireBulletPressed;
                this.ControlAxis.IsFireRocket = GuiManager.Instance.IsFireRocketPressed;
                this.ControlAxis.IsActivateActives = GuiManager.Instance.IsActivesPressed;
                this.ControlAxis.IsFireAutoAimingRocket = GuiManager.Instance.IsFireAutoAimingRocketPressed;
                this.ControlAxis.IsFireIRCM = GuiManager.Instance.IsFireIRCMPressed;

                // Under a stun the helicopter is forced down and cannot fire.
                if (this.speedModifier == 0)
                {
                    this.ControlAxis.Vertical = -1;
                    this.ControlAxis.IsFireBullet = this.ControlAxis.IsFireRocket = this.ControlAxis.IsFireAutoAimingRocket = this.ControlAxis.IsFireIRCM = false;
                }
            }
            else
            {
                this.ControlAxis.Rotation = this.ControlAxis.Vertical = this.ControlAxis.Horizontal = this.ControlAxis.Forward = 0;
                this.ControlAxis.IsFireBullet = this.ControlAxis.IsFireRocket = this.ControlAxis.IsFireAutoAimingRocket = this.ControlAxis.IsFireIRCM = false;
            }

            // Death fall: a fixed descent of -8, spin of 4 and drift of -2 with slow calming, set
            // again every frame until Respawn.
            if (this.IsNeedToRespawn)
            {
                this.PhysicsControlAxis.CalmSpeed = 1f;
                this.PhysicsControlAxis.Vertical = -(4f + 2f + 2f);
                this.PhysicsControlAxis.Rotation = 2f + 2f;
                this.PhysicsControlAxis.Horizontal = -(1f + 1f);
            }
        }
    }

    /// <summary>
    /// Energy grows by frame time times the boost multiplier, with no cap here; the HUD receives
    /// the fraction of MaxEnergy.
    /// </summary>
    private void UpdateEnergy()
    {
        if (this.IsMine)
        {
            this.HelicopterInfo.Energy += Time.unscaledDeltaTime * 1f * HelicopterBoosts.GetEnergyMultiplier();
            float energy = this.HelicopterInfo.Energy / this.HelicopterInfo.MaxEnergy;
            GuiManager.Instance.UpdateEnergyIndicator(energy);
        }
    }

    private void UpdateNucleareTimer()
    {
        if (this.IsMine)
        {
            this.HelicopterInfo.Energy += Time.unscaledDeltaTime * 1f * HelicopterBoosts.GetEnergyMultiplier();
            float energy = this.HelicopterInfo.Energy / this.HelicopterInfo.MaxEnergy;
            GuiManager.Instance.UpdateEnergyIndicator(energy);
        }
        
    }

    /// <summary>
    /// Starts each looping gun sound while firing with ammo left and stops it otherwise, without
    /// restarting a loop that is already playing.
    /// </summary>
    private void UpdateGunAudioSources()
    {
        if (this.IsFireBullet && this.HelicopterInfo.Bullets > 0)
        {
            if (!this.machineGunAudioSource.isPlaying)
            {
                this.machineGunAudioSource.Play();
            }
        }
        else if (this.machineGunAudioSource.isPlaying)
        {
            this.machineGunAudioSource.Stop();
        }

        if (this.IsFireRocket && this.HelicopterInfo.Rockets > 0)
        {
            if (!this.rocketGunAudioSource.isPlaying)
            {
                this.rocketGunAudioSource.Play();
            }
        }
        else if (this.rocketGunAudioSource.isPlaying)
        {
            this.rocketGunAudioSource.Stop();
        }
    }

    /// <summary>
    /// If the own helicopter moved under 50 units since the last call and a ray along that move
    /// hits layer 4, it is placed 15 units from OldPosition, opposite the move, and its control
    /// axes are zeroed. OldPosition is updated on every call.
    /// </summary>
    private void UpdateOldPositonColision()
    {
        if (this.OldPosition != Vector3.zero)
        {
            float distance = Vector3.Distance(this.Transform.position, this.OldPosition);

            RaycastHit hit;
            if (distance < 50 && Physics.Raycast(this.OldPosition, this.Transform.position - this.OldPosition, out hit, distance, 1 << 4))
            {
                this.Transform.position = this.OldPosition + (this.OldPosition - this.Transform.position).normalized * 15;
                this.ControlAxis.Rotation = this.ControlAxis.Forward = this.ControlAxis.Vertical = this.ControlAxis.Horizontal = 0;
            }
        }

        this.OldPosition = this.Transform.position;
    }

    /// <summary>
    /// Every 0.1 s, speed is the distance since PreviousPosition divided by the interval, so 5
    /// units gives 50. A reading within 75 of the old value is blended 80/20 (40 then 50 gives 42);
    /// a bigger jump is taken as is. The own helicopter also updates the crosshair gauges,
    /// regenerates hit points while alive and banks flight time.
    /// </summary>
    private void UpdateSpeed()
    {
        if (this.UpdateSpeedTimer.Tick(Time.unscaledDeltaTime))
        {
            if (this.PreviousPosition == Vector3.zero)
            {
                this.PreviousPosition = this.Transform.position;
            }

            float speed = Vector3.Distance(this.PreviousPosition, this.Transform.position) / this.UpdateSpeedTimer.Interval;

            if (Mathf.Abs(this.Speed - speed) < 75)
            {
                this.Speed = this.Speed * 0.8f + 0.2f * speed;
            }
            else
            {
                this.Speed = speed;
            }

            this.Speed = SpeedHelper.GetFullSpeed(this.Speed, this.speedModifier);

            // A time scale above 1 is reported once and reset to 1.
            if (this.IsMine && Time.timeScale > 1 && !this.hackedTimeScaleWasLogged)
            {
                NetworkManager.LogHackedParameter(this.ProfileUserId, this.UserName, Enums.HackedParameterType.TimeScale, (int)Time.timeScale, 1);
                Time.timeScale = 1;
                this.hackedTimeScaleWasLogged = true;
            }

            if (IsMine)
            {
                // The speed gauge is full at MaxSpeed / 1.85; the height gauge divides body height
                // by the ceiling.
                GuiManager.Instance.UpdateCrossHairIndicators(Mathf.Clamp01(this.Speed * 1.85f / this.HelicopterInfo.MaxSpeed),
                                                            Mathf.Clamp01(Model.Body.position.y / Mathf.Min(GameContent.Instance.MapLimitMax.y, MaxHeight)),
                                                            Model.Body.position.y,
                                                            Speed);
                if (this.HelicopterInfo.HitPoints > 0)
                {
                    this.HelicopterInfo.HitPoints += HelicopterBoosts.GetRegenarationSpeed() * this.UpdateSpeedTimer.Interval;
                }

                this.StoreHelicopterFlightSeconds(this.UpdateSpeedTimer.Interval);
            }

            this.UpdateAudioPitch();

            this.PreviousPosition = this.Transform.position;
            this.UpdateSpeedTimer.ResetTimer();
        }

        // Slow and stun do not count down while paused, because Update skips UpdateSpeed then.
        if (LimitSpeedTimer != null)
        {
            if (LimitSpeedTimer.Tick(Time.unscaledDeltaTime))
            {
                LimitSpeedTimer = null;
                speedModifier = 1;
            }
        }
    }
    #endregion Methods

   
    /// <summary>
    /// Every sharp move spends all energy and sets a physics axis that calms at rate 3; this one
    /// pushes up by MaxRespawnInterval's value, 10.
    /// </summary>
    public void SharpMoveUpAction()
    {
        this.PhysicsControlAxis.CalmSpeed = 3f;
        this.PhysicsControlAxis.Vertical = MaxRespawnInterval;
        this.HelicopterInfo.Energy = 0;
    }

    /// <summary>
    /// Scales the push by the distance to ground within 75 units on layer 4: 75 gives -7 and 30
    /// gives -2.8. With no ground in range it uses -10.
    /// </summary>
    public void SharpMoveDownAction()
    {
        RaycastHit hit;
        bool noHit = true;
        if (Physics.Raycast(this.Model.Body.position, Vector3.down, out hit, 75f, 1 << 4))
        {
            this.PhysicsControlAxis.CalmSpeed = 3f;
            this.PhysicsControlAxis.Vertical = (-hit.distance * 7 / 75);
            this.HelicopterInfo.Energy = 0;
            noHit = false;
        }
        
        if(noHit)
        {
            this.PhysicsControlAxis.CalmSpeed = 3f;
            this.PhysicsControlAxis.Vertical = -10;
            this.HelicopterInfo.Energy = 0;
        }
    }

    /// <summary>
    /// The yaw push is inversely proportional to MaxSpeed: MaxSpeed 320 gives 10.
    /// </summary>
    public void SharpMoveRightAction()
    {
        this.PhysicsControlAxis.CalmSpeed = 3f;
        this.PhysicsControlAxis.Rotation = 3200f / this.HelicopterInfo.MaxSpeed;
        this.HelicopterInfo.Energy = 0;
    }

    /// <summary>
    /// Mirror of SharpMoveRightAction with the sign flipped.
    /// </summary>
    public void SharpMoveLeftAction()
    {
        this.PhysicsControlAxis.CalmSpeed = 3f;
        this.PhysicsControlAxis.Rotation = -(3200f / this.HelicopterInfo.MaxSpeed);
        this.HelicopterInfo.Energy = 0;
    }
}
