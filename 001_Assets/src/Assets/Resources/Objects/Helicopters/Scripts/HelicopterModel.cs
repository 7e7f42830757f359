/*
 * Builds and drives the visible model of one helicopter. The constructor settles the model type
 * and skin, with a tournament requirement able to override both, and then LoadHelicopterModel
 * reuses or instantiates the prefab. It then finds the body, cockpit, rotors, muzzles, effects,
 * wheels, skin and glass and seat parts in a fixed order, because later loaders read transforms
 * found by earlier ones. After loading, the owner calls Update each frame to refresh the crosshair
 * target, spin rotors, place the camera, switch detail level for remote helicopters and move the
 * water foam. Weapon code asks the CalculateStartAndForward methods for a spawn point and
 * direction aimed at CrossHairPoint, and the Visible property decides which renderers show.
 */
using System;
using System.Collections.Generic;

using Assets.Scripts.MManager;
using Assets.Scripts.Utils;

using Irrelevant.Assets.Scripts.Utils;

using UnityEngine;

using Random = UnityEngine.Random;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    /// <summary>
    /// Has no base class, so nothing runs by itself; every per-frame step happens only when the
    /// owner calls Update.
    /// </summary>
    public class HelicopterModel
    {
        #region Constants and Fields
        /// <summary>
        /// Seconds between crosshair scans over targets. The opponent lists those scans read are
        /// refreshed by separate 1-second timers, so the scan runs often while the candidate lists
        /// change rarely.
        /// </summary>
        private const float UpdateCrossHairInterval = 0.03f;

        /// <summary>
        /// Shared by every instance. It maps a Resources path to the loaded asset, so
        /// InstantiateEffect loads each prefab path once and instantiates copies from the cached
        /// object afterwards.
        /// </summary>
        private static readonly Dictionary<string, UnityEngine.Object> LoadedResources =
    new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// Added to the third-person camera position in UpdateCameraView; the front, cockpit and
        /// back views ignore it.
        /// </summary>
        public Vector3 CameraTransformOffset;
        /// <summary>
        /// World-space point that bullets and rockets are aimed at. UpdageCrossHair writes it
        /// through SetCrossHairPoint, and code outside can also write it because the field is
        /// public.
        /// </summary>
        public Vector3 CrossHairPoint;
        /// <summary>
        /// Foam particle system. It stays null on maps where LoadDustEffect creates none, and
        /// UpdateDustEffect then does nothing.
        /// </summary>
        public ParticleSystem WaterDust;
        private readonly Helicopter helicopter;
        /// <summary>
        /// Paces refreshing of the mission actor list, once per second.
        /// </summary>
        private readonly ActionTimer updateCrossHairActorTimer = new ActionTimer(1f);
        /// <summary>
        /// Paces the crosshair scan over mission actors.
        /// </summary>
        private readonly ActionTimer updateCrossHairForActorsTimer = new ActionTimer(UpdateCrossHairInterval);
        /// <summary>
        /// Paces refreshing of the opponent helicopter list, once per second.
        /// </summary>
        private readonly ActionTimer updateCrossHairHeliTimer = new ActionTimer(1.0f);
        /// <summary>
        /// Paces the crosshair scan over opponent helicopters.
        /// </summary>
        private readonly ActionTimer updateCrossHairTimer = new ActionTimer(UpdateCrossHairInterval);
        /// <summary>
        /// Rest rotation of bodyObject captured at load. RotateBody starts from it on every call,
        /// so tilts never pile up from frame to frame.
        /// </summary>
        private Quaternion bodyLocalRotation;
        /// <summary>
        /// Distance along the fire direction from a muzzle to where a bullet is spawned. LoadGuns
        /// sets it.
        /// </summary>
        private float bulletDistanceToStart;
        private Transform bulletStartLeft;
        private Transform bulletStartRight;
        private Transform cameraObjectTransform;

        /// <summary>
        /// Rest local position of the camera object, recorded when CameraObjectTransform is
        /// assigned. Shake offsets are added to it, and Respawn restores it.
        /// </summary>
        private Vector3 cameraPositionDefault = Vector3.zero;
        /// <summary>
        /// Current shake amplitude in local units. ShakeCamera sets it to 0.5, and
        /// CameraShakePosition shrinks it each frame until it is 0.001 or less.
        /// </summary>
        private float cameraShakeAmp;
        /// <summary>
        /// Phase of the shake sine waves, started at a random value between 0 and π so successive
        /// shakes differ.
        /// </summary>
        private float cameraShakeTimer;
        /// <summary>
        /// Camera placed by UpdateCameraView and used as the aim origin. While it is null,
        /// crosshair scanning and camera placement are skipped.
        /// </summary>
        private Transform cameraTransform;
        /// <summary>
        /// Cached mission actor list. It is refreshed once a second and scanned on every crosshair
        /// tick in between, so it can be up to a second old.
        /// </summary>
        private IEnumerable<MActor> crossHairActors;
        /// <summary>
        /// Cached opponent helicopter list, refreshed and scanned the same way as the actor list.
        /// </summary>
        private IEnumerable<Helicopter> crossHairHelicopters;
        /// <summary>
        /// Lazily found by DirectionalCockpitLight.
        /// </summary>
        private Light directionalCockpitLight;
        private Transform directionalCockpitLightTransform;
        private EffFire effectBulletStartLeft;
        private EffFire effectBulletStartRight;
        private EffRocketStart effectRocketStartLeft;
        private EffRocketStart effectRocketStartRight;
        private Transform frontCamera;

        private Transform helicopterModelTransform;

        /// <summary>
        /// Result of the last helicopter scan. It is kept between frames and read by the mission
        /// actor pass, which runs only while no helicopter target was found.
        /// </summary>
        private Boolean isHeliFound;

        private Transform machineGun;
        private Transform mainRotor;
        private Transform mainRotor2;
        private Transform glasses;
        private Transform sits;

        private Transform rocket;
        /// <summary>
        /// Rocket counterpart of bulletDistanceToStart, also set in LoadGuns.
        /// </summary>
        private float rocketDistanceToStart;
        private Transform rocketStartLeft;
        private Transform rocketStartRight;

        /// <summary>
        /// Accumulated rotor angle in degrees. It grows by 1550 per unscaled second while rotors
        /// spin and is never wrapped.
        /// </summary>
        private float rotorRotation;
        private Transform tailRotor;
        private Transform wheels;
        /// <summary>
        /// Renderer for the retracted wheels. It is toggled opposite to the deployed wheels and
        /// also follows Visible.
        /// </summary>
        private Transform wheel_closed;
        /// <summary>
        /// Starts true, so a freshly loaded model counts as shown.
        /// </summary>
        private Boolean visible = true;
        #endregion

        /// <summary>
        /// Takes the type and skin from the arguments unless a tournament game runs whose
        /// requirements fix a different helicopter type. In that case the required type is used
        /// together with the entry at index 1 of its possible skin list. The model is loaded at the
        /// end, so helicopter must already expose its Transform and ownership flags.
        /// </summary>
        public HelicopterModel(Helicopter helicopter, HelicopterModelType modelType, Skin modelSkin)
        {
            Type = modelType;
            Skin = modelSkin;

            // Each link of the chain is checked for null because any of the tournament objects may
            // be absent; a missing one keeps the requested type and skin.
            if (NetworkManager.CurrentTournamentGame != null)
            {
                if (GuiTournamentUpdater.CurrentTournament != null)
                {
                    if (GuiTournamentUpdater.CurrentTournament.Requirements != null)
                    {
                        if (GuiTournamentUpdater.CurrentTournament.Requirements.HelicopterModelType.HasValue)
                        {
                            var modelTypeTournament = GuiTournamentUpdater.CurrentTournament.Requirements.HelicopterModelType.Value;

                            if (modelTypeTournament != (int)modelType)
                            {
                                Type = (HelicopterModelType)modelTypeTournament;
                                // Takes index 1, so the skin list for the required type must hold
                                // at least two entries.
                                Skin = Assets.Scripts.World.Players.PilotData.Skins.SkinHelper.GetPossibleSkinList(Type, false)[1];
                            }
                        }
                    }
                }
            }
            // Assigned before loading because every loader reads helicopter's Transform and
            // IsMine.
            this.helicopter = helicopter;
            LoadHelicopterModel();
        }

        public Transform Body { get; private set; }

        public Transform BodyFarest { get; private set; }

        public Transform BodyObject { get; private set; }

        public Renderer BodyRenderer { get; private set; }

        /// <summary>
        /// Setting this also records the object's current local position as the rest position for
        /// shake and respawn. It is therefore set once at load, before anything moves the camera.
        /// The prefab must contain a child named cameraObject, since the setter reads localPosition
        /// from the value.
        /// </summary>
        public Transform CameraObjectTransform
        {
            get
            {
                return cameraObjectTransform;
            }

            private set
            {
                cameraObjectTransform = value;
                cameraPositionDefault = cameraObjectTransform.localPosition;
            }
        }

        public FrostEffect FrostEffectComponent { get; set; }

        public Transform Cockpit { get; private set; }

        public Collider CockpitCollider { get; private set; }

        public Renderer CockpitRenderer { get; private set; }

        /// <summary>
        /// Picks the first directional light that Light.GetLights returns for layer 13 and caches
        /// it. When none exists, it returns null and searches again on the next read.
        /// </summary>
        public Light DirectionalCockpitLight
        {
            get
            {
                if (directionalCockpitLight == null)
                {
                    var lights = Light.GetLights(LightType.Directional, 13);

                    foreach (var light in lights)
                    {
                        directionalCockpitLight = light;
                        break;
                    }
                }

                return directionalCockpitLight;
            }
        }

        /// <summary>
        /// Caches the transform of the light above and returns null while no light has been found.
        /// </summary>
        public Transform DirectionalCockpitLightTransform
        {
            get
            {
                if (directionalCockpitLightTransform == null)
                {
                    if (DirectionalCockpitLight != null)
                    {
                        directionalCockpitLightTransform = DirectionalCockpitLight.transform;
                    }
                }

                return directionalCockpitLightTransform;
            }
        }

        /// <summary>
        /// Smoke effect created inactive by LoadShootingEffects.
        /// </summary>
        public ParticleSystem EffectDeathSmoke { get; private set; }

        public Transform HelicopterModelTransform
        {
            get
            {
                return helicopterModelTransform;
            }
        }

        /// <summary>
        /// Detail level of a remote helicopter, switched by UpdateQualityLevel. Rotors spin only
        /// while it is Nearest.
        /// </summary>
        public ModelQualityLevel QualityLevel { get; private set; }

        public List<Renderer> RotorRendererList { get; private set; }

        public Skin Skin { get; private set; }

        public HelicopterModelType Type { get; private set; }

        /// <summary>
        /// Acts only when the value changes. Hiding first deactivates the active armory. A remote
        /// helicopter toggles its body. The local helicopter makes the crosshair follow the value
        /// and toggles the cockpit in cockpit view or the body in any other view. The retracted
        /// wheel renderer follows the value in every case.
        /// </summary>
        public Boolean Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (visible != value)
                {
                    if (!value)
                    {
                        helicopter.DeactivateActiveArmory(helicopter);
                    }

                    // Stored before the Show calls below, because they ignore a show request while
                    // Visible is false; storing first lets a change to true actually show the
                    // parts.
                    visible = value;
                    if (helicopter.IsMine)
                    {
                        GuiManager.Instance.CrossHairVisibility = value;
                    }

                    if (!helicopter.IsMine)
                    {
                        ShowHelicopterBody(value);
                    }

                    // When GuiManager.Instance is null, neither the cockpit nor the body of the
                    // local helicopter is toggled here.
                    if (helicopter.IsMine && GuiManager.Instance != null && GuiManager.Instance.CameraView == CameraState.InCockpit)
                    {
                        ShowHelicopterCockpit(value);
                    }

                    if (helicopter.IsMine && GuiManager.Instance != null && GuiManager.Instance.CameraView != CameraState.InCockpit)
                    {
                        ShowHelicopterBody(value);
                    }

                    if (wheel_closed != null)
                    {
                        wheel_closed.GetComponent<Renderer>().enabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the rotor's local rotation with rotation degrees on each axis component. For
        /// example, axis (0,1,0) with rotation 400 gives Euler (0,400,0). Null rotors are skipped,
        /// so models missing a rotor part still update.
        /// </summary>
        public static void RotateHorizontal(Transform rotor, float rotation, Vector3 axis)
        {
            if (rotor != null)
            {
                rotor.localRotation = Quaternion.Euler(axis.x * rotation, axis.y * rotation, axis.z * rotation);
            }
        }

        /// <summary>
        /// Same computation as RotateHorizontal; UpdateRotors uses it for the tail rotor with the
        /// tail rotor axis.
        /// </summary>
        public static void RotateVertical(Transform rotor, float rotation, Vector3 axis)
        {
            if (rotor != null)
            {
                rotor.localRotation = Quaternion.Euler(axis.x * rotation, axis.y * rotation, axis.z * rotation);
            }
        }

        /// <summary>
        /// Sets the spread scale for the selected gun and then delegates with the bullet muzzles
        /// and spawn distance. The tracer uses its armory value modifier divided by 100, so a
        /// modifier of 50 gives 0.5. The default gun uses 1.5 and any other gun uses 1. The call
        /// flips isLeft, so successive shots alternate barrels.
        /// </summary>
        public void CalculateStartAndForwardForBullet(ref Boolean isLeft, out Vector3 startPos, out Vector3 forward, ArmoryItem selectedGun)
        {
            float indexOfAccuracy = 1;
            if (selectedGun == ArmoryItem.GunTracer)
            {
                indexOfAccuracy = ArmoryManager.GetValueModifier(ArmoryItem.GunTracer) / 100f;
            }

            if (selectedGun == ArmoryItem.GunDefault)
            {
                indexOfAccuracy = 1.5f;
            }

            CalculateStartAndForward(
                this.bulletStartLeft, this.bulletStartRight,
                effectBulletStartLeft, effectBulletStartRight,
                CrossHairPoint, bulletDistanceToStart, ref isLeft, out startPos, out forward, indexOfAccuracy);
        }

        /// <summary>
        /// Same as the bullet version with the rocket muzzles and effects, and a fixed spread scale
        /// of 1.
        /// </summary>
        public void CalculateStartAndForwardForRocket(ref Boolean isLeft, out Vector3 startPos, out Vector3 forward)
        {
            CalculateStartAndForward(
                rocketStartLeft, rocketStartRight,
                effectRocketStartLeft, effectRocketStartRight,
                CrossHairPoint, rocketDistanceToStart, ref isLeft, out startPos, out forward);
        }

        /// <summary>
        /// Hides the model through Visible, which also deactivates the armory and, for the local
        /// player, hides the crosshair.
        /// </summary>
        public void Pause()
        {
            Visible = false;
        }

        /// <summary>
        /// Clears the camera shake and the body tilt. The camera object goes back to its rest pose
        /// only for a local helicopter that is not AI-controlled. The death effect is hidden before
        /// Visible becomes true again.
        /// </summary>
        public void Respawn()
        {
            cameraShakeAmp = 0;
            BodyObject.localRotation = Quaternion.identity;
            if (helicopter.IsLocal && !helicopter.IsAi)
            {
                CameraObjectTransform.localPosition = cameraPositionDefault;
                CameraObjectTransform.localRotation = Quaternion.identity;
            }

            helicopter.HideDeathEffect(true);
            Visible = true;
        }

        /// <summary>
        /// Rebuilds the tilt from the rest rotation on each call. It pitches about right by z,
        /// rolls about forward by -x and yaws by 10 times y. Unless the helicopter is waiting to
        /// respawn, it adds an extra roll of -20 times y. For example, y = 0.5 gives 5 degrees of
        /// yaw and a -10 degree bank. Each Rotate works in local space, so the order of the steps
        /// changes the result.
        /// </summary>
        public void RotateBody(Vector3 bodyRotationCurrent, Boolean isNeedToRespawn)
        {
            BodyObject.localRotation = bodyLocalRotation;
            BodyObject.Rotate(Vector3.right, bodyRotationCurrent.z);
            BodyObject.Rotate(Vector3.forward, -bodyRotationCurrent.x);
            BodyObject.Rotate(Vector3.up, 10f * bodyRotationCurrent.y);

            if (!isNeedToRespawn)
            {
                BodyObject.Rotate(Vector3.forward, -20f * bodyRotationCurrent.y);
            }
        }

        /// <summary>
        /// Returns the rest position plus a three-axis sine wobble. The phase advances by 80 per
        /// unscaled second, and x, y and z use frequencies 1.5, 1.3 and 1. Each call multiplies the
        /// amplitude by (1 - 7.5·dt). At 60 fps that factor is about 0.875, so an amplitude of 0.5
        /// drops below 0.001 after roughly 47 frames. Unscaled time keeps the shake moving when the
        /// time scale changes.
        /// </summary>
        private Vector3 CameraShakePosition()
        {
            var result = cameraPositionDefault;

            if (cameraShakeAmp > 0.001)
            {
                cameraShakeTimer += Time.unscaledDeltaTime * 80f;

                result.x += cameraShakeAmp * Mathf.Sin(cameraShakeTimer * 1.5f);
                result.y += cameraShakeAmp * Mathf.Sin(cameraShakeTimer * 1.3f);
                result.z += cameraShakeAmp * Mathf.Sin(cameraShakeTimer);

                cameraShakeAmp *= (1 - 7.5f * Time.unscaledDeltaTime);
            }

            return result;
        }

        /// <summary>
        /// Resets the camera object to the shaken rest position with no rotation on every call,
        /// then applies the current camera tilt for the active view. The back camera takes
        /// precedence over CameraView and adds a 180 degree yaw. Yaw scales by 10·y in front view,
        /// -10·y plus an extra roll in third person, and 20·y in cockpit view. GuiManager.Instance
        /// must exist here.
        /// </summary>
        public void RotateCamera(Vector3 cameraRotationCurrent, Vector3 cockpitRotationCurrent)
        {
            CameraObjectTransform.localPosition = CameraShakePosition();
            CameraObjectTransform.localRotation = Quaternion.identity;

            if (GuiManager.Instance.IsBackCamera)
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);
                CameraObjectTransform.Rotate(Vector3.up, 180.0f);
                return;
            }

            if (GuiManager.Instance.CameraView == CameraState.FrontView)
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);
                CameraObjectTransform.Rotate(Vector3.up, 10f * cameraRotationCurrent.y);
                return;
            }

            if (GuiManager.Instance.CameraView == CameraState.ThirdPerson)
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);

                CameraObjectTransform.Rotate(Vector3.up, -10f * cameraRotationCurrent.y);
                CameraObjectTransform.Rotate(Vector3.forward, -20f * cameraRotationCurrent.y);

                // Third-person sideways shift. On mobile it moves 7.5 times y to the right. On
                // desktop it moves 5.5 times y to the right and |y| down, so y = 0.4 gives 2.2
                // right and 0.4 down.
                if (Version.IsMobileOs)
                {
                    CameraObjectTransform.localPosition += Vector3.right * 7.5f * cameraRotationCurrent.y;
                }
                else
                {
                    CameraObjectTransform.localPosition += Vector3.right * 5.5f * cameraRotationCurrent.y;
                    CameraObjectTransform.localPosition += Vector3.down * 1.0f * Mathf.Abs(cameraRotationCurrent.y);
                }

                return;
            }

            if (GuiManager.Instance.CameraView == CameraState.InCockpit)
            {
                CameraObjectTransform.Rotate(Vector3.right, cameraRotationCurrent.z);
                CameraObjectTransform.Rotate(Vector3.forward, -cameraRotationCurrent.x);
                CameraObjectTransform.Rotate(Vector3.up, 20f * cameraRotationCurrent.y);

                // In cockpit view the cockpit mesh gets its own tilt from cockpitRotationCurrent,
                // rebuilt from identity each frame like the camera.
                if (Cockpit != null)
                {
                    Cockpit.localRotation = Quaternion.identity;
                    Cockpit.Rotate(Vector3.right, cockpitRotationCurrent.z);
                    Cockpit.Rotate(Vector3.forward, -cockpitRotationCurrent.x);
                    Cockpit.Rotate(Vector3.up, 20f * cockpitRotationCurrent.y);
                }
            }
        }

        public void SetCameraTransform(Transform transform)
        {
            cameraTransform = transform;
        }

        public void SetCrossHairPoint(Vector3 point)
        {
            this.CrossHairPoint = point;
        }

        /// <summary>
        /// Only the local helicopter shakes its camera, and it vibrates the handheld device only
        /// when the profile allows vibration.
        /// </summary>
        public void ShakeCamera()
        {
            if (helicopter.IsMine)
            {
                cameraShakeAmp = 0.5f;
                cameraShakeTimer = Random.value * Mathf.PI;

                if (Profile.ProfileData.UseVibration)
                {
                    Handheld.Vibrate();
                }
            }
        }

        /// <summary>
        /// Toggles the body, rotor, seat and glass renderers. A request to show is ignored while
        /// Visible is false, so a hidden model stays hidden, while a request to hide always goes
        /// through. RotorRendererList must already be filled by LoadRotors. The far-detail mesh is
        /// not touched here.
        /// </summary>
        public void ShowHelicopterBody(Boolean isShow = true)
        {
            if (!Visible && isShow)
            {
                return;
            }

            if (BodyRenderer != null)
            {
                BodyRenderer.enabled = isShow;
            }

            foreach (var rotorRenderer in RotorRendererList)
            {
                rotorRenderer.enabled = isShow;
            }
            if (sits != null)
            {
                sits.GetComponent<Renderer>().enabled = isShow;
            }

            if (glasses != null)
            {
                glasses.GetComponent<Renderer>().enabled = isShow;
            }
        }

        /// <summary>
        /// Toggles the cockpit renderer and, at the same moment, copies the directional light's
        /// reversed forward, its color times intensity and the scene ambient color into the cockpit
        /// material. A directional light on layer 13 must therefore exist whenever the cockpit has
        /// a renderer. The collider follows isShow only on LaunchPadNight or when no GameContent
        /// instance exists; on any other map it is disabled.
        /// </summary>
        public void ShowHelicopterCockpit(Boolean isShow = true)
        {
            if (!Visible && isShow)
            {
                return;
            }

            if (CockpitRenderer != null)
            {
                CockpitRenderer.enabled = isShow;
                CockpitRenderer.material.SetVector("_LightDir", -DirectionalCockpitLightTransform.forward);
                CockpitRenderer.material.SetColor("lpLightColor", DirectionalCockpitLight.color * DirectionalCockpitLight.intensity);
                CockpitRenderer.material.SetColor("lpAmbientColor", RenderSettings.ambientLight);
            }

            if (CockpitCollider != null)
            {
                if (GameContent.Instance != null && GameContent.Instance.Map != Level.LaunchPadNight)
                {
                    CockpitCollider.enabled = false;
                }
                else
                {
                    CockpitCollider.enabled = isShow;
                }
            }
        }

        /// <summary>
        /// The deployed wheels and the retracted wheels are always set to opposite states.
        /// </summary>
        public void ShowHelicopterWheels(Boolean isShow = true)
        {
            if (wheels != null)
            {
                wheels.GetComponent<Renderer>().enabled = isShow;
            }

            if (wheel_closed != null)
            {
                wheel_closed.GetComponent<Renderer>().enabled = !isShow;
            }
        }

        /// <summary>
        /// Per-frame entry point for the model. It does nothing when no helicopter is attached.
        /// </summary>
        public void Update()
        {
            if (helicopter != null)
            {
                UpdageCrossHair();
                UpdateRotors();
                UpdateCameraView();
                UpdateQualityLevel();
                UpdateDustEffect();
            }
        }

        /// <summary>
        /// Takes the prefab from the shared cache, loading it on first use, then instantiates a
        /// copy and parents it under parent at zero local offset. Only the position is reset, so
        /// the copy keeps its own rotation. It returns component T from the root of the copy, and
        /// the loaded asset must be a GameObject for the cast to succeed.
        /// </summary>
        private static T InstantiateEffect<T>(Transform parent, String prefab) where T : Component
        {
            UnityEngine.Object loadedResource;
            if (LoadedResources.ContainsKey(prefab))
            {
                loadedResource = LoadedResources[prefab];
            }
            else
            {
                loadedResource = UnityEngine.Resources.Load(prefab);
                LoadedResources.Add(prefab, loadedResource);
            }

            var effect = (GameObject)UnityEngine.Object.Instantiate(loadedResource);
            effect.transform.parent = parent;
            effect.transform.localPosition = Vector3.zero;
            return effect.GetComponent<T>();
        }

        /// <summary>
        /// Jitters the aim point by a random offset inside a sphere of radius 5 times
        /// indexOfAccuracy, which is 2.5 units for a tracer at 0.5 and 7.5 for the default gun.
        /// startDiff is 20% of the vector from the left muzzle to the right one. The left barrel
        /// aims at the point moved back along that vector and the right barrel at the point moved
        /// forward, so with muzzles 4 apart each aim point shifts 0.8 toward its own side. The
        /// spawn point lies distanceToStart along the resulting direction from the muzzle.
        /// </summary>
        private void CalculateStartAndForward(Transform startLeft,
                                              Transform startRight,
                                              EffFire leftEffFire,
                                              EffFire rightEffFire,
                                              Vector3 crossHairPoint,
                                              Single distanceToStart,
                                              ref Boolean isLeft,
                                              out Vector3 startPos,
                                              out Vector3 forward,
                                              float indexOfAccuracy = 1f)
        {
            var startDiff = (startRight.position - startLeft.position) * 0.2f;
            crossHairPoint += Random.insideUnitSphere * 5.0f * indexOfAccuracy;

            if (isLeft)
            {
                forward = (crossHairPoint - startLeft.position - startDiff).normalized;
                startPos = startLeft.position + forward * distanceToStart;

                // Muzzle flash for the local helicopter plays only in third-person view. For a
                // remote helicopter it plays only when the local position is known, meaning it is
                // not the zero vector, and the local helicopter is closer than 500 units.
                if (leftEffFire != null)
                {
                    if (helicopter.IsMine)
                    {
                        if (GuiManager.Instance != null && GuiManager.Instance.CameraView == CameraState.ThirdPerson)
                        {
                            leftEffFire.Shoot();
                            Logger.Log("Shoot");
                        }
                    }
                    else
                    {
                        if (Helicopter.MinePosition != Vector3.zero)
                        {
                            float dist = Vector3.Distance(Helicopter.MinePosition, helicopter.Transform.position);
                            if (dist < 500.0f)
                            {
                                leftEffFire.Shoot();
                                Logger.Log("Shoot");
                            }
                        }
                    }
                }
            }
            else
            {
                forward = (crossHairPoint - startRight.position + startDiff).normalized;
                startPos = startRight.position + forward * distanceToStart;

                if (rightEffFire != null)
                {
                    if (helicopter.IsMine)
                    {
                        if (GuiManager.Instance != null && GuiManager.Instance.CameraView == CameraState.ThirdPerson)
                        {
                            rightEffFire.Shoot();
                            Logger.Log("Shoot");
                        }
                    }
                    else
                    {
                        if (Helicopter.MinePosition != Vector3.zero)
                        {
                            float dist = Vector3.Distance(Helicopter.MinePosition, helicopter.Transform.position);
                            if (dist < 500.0f)
                            {
                                rightEffFire.Shoot();
                                Logger.Log("Shoot");
                            }
                        }
                    }
                }
            }

            // Flipped after every call, so the next shot uses the other barrel.
            isLeft = !isLeft;
        }

        /// <summary>
        /// Distance-based level of detail with a gap between thresholds. A near model goes far only
        /// beyond 3100 units on HD-capable devices or 2100 otherwise, and a far model comes back
        /// near only under 3000 or 2000. For example, on a non-HD device at 2050 units a near model
        /// stays near and a far model stays far, so a helicopter near the limit does not flicker.
        /// Waiting for a round forces Nearest. The local helicopter, or an unknown local position,
        /// keeps the current level.
        /// </summary>
        private ModelQualityLevel GetQualityLevel()
        {
            var distanceCoef = Options.IsHdCapable ? 3100 : 2100;
            var distanceCoefForNearest = Options.IsHdCapable ? 3000 : 2000;

            if (GameContent.Instance.IsWaitingForRound)
            {
                return ModelQualityLevel.Nearest;
            }

            if (Helicopter.MinePosition != Vector3.zero && !helicopter.IsMine)
            {
                var d = Vector3.Distance(Helicopter.MinePosition, helicopter.Transform.position);

                if (QualityLevel == ModelQualityLevel.Nearest && d > distanceCoef)
                {
                    return ModelQualityLevel.Farest;
                }

                if (QualityLevel == ModelQualityLevel.Farest && d < distanceCoefForNearest)
                {
                    return ModelQualityLevel.Nearest;
                }
            }

            return QualityLevel;
        }

        /// <summary>
        /// Requires Body and frontCamera to be found already, and the four muzzle children to exist
        /// under Body. Each spawn distance is 1.5 times the distance from the front camera to the
        /// left muzzle of that weapon, so 4 units gives 6. The right muzzle reuses the left
        /// muzzle's distance.
        /// </summary>
        private void LoadGuns()
        {
            bulletStartLeft = Body.FindChild("bullet_left");
            bulletStartRight = Body.FindChild("bullet_right");
            rocketStartLeft = Body.FindChild("rocket_left");
            rocketStartRight = Body.FindChild("rocket_right");

            bulletDistanceToStart = (frontCamera.position - bulletStartLeft.position).magnitude * 1.5f;
            rocketDistanceToStart = (frontCamera.position - rocketStartLeft.position).magnitude * 1.5f;
        }

        /// <summary>
        /// If the helicopter object already has a child, its first child becomes the model and no
        /// cockpit is created. Otherwise the prefab for Type is instantiated and, for the local
        /// player, a cockpit prefab is attached at the model origin. The loaders then run in
        /// dependency order: Body and frontCamera before LoadGuns, muzzles before
        /// LoadShootingEffects, and LoadWheels before LoadSkin so the wheels can copy the body
        /// material.
        /// </summary>
        private void LoadHelicopterModel()
        {
            // Starts at Nearest so rotors spin and GetQualityLevel begins from the near side of
            // its thresholds.
            QualityLevel = ModelQualityLevel.Nearest;

            if (helicopter.Transform.childCount > 0)
            {
                helicopterModelTransform = helicopter.Transform.GetChild(0);
            }
            else
            {
                var helicopterPrefab = HelicopterUtils.LoadHelicopter(Type);
                helicopterModelTransform = (UnityEngine.Object.Instantiate(helicopterPrefab) as GameObject).transform;

                if (helicopter.IsMine)
                {
                    var cockpitPrefab = HelicopterUtils.LoadHelicopterCockpit(Type);
                    Cockpit = (UnityEngine.Object.Instantiate(cockpitPrefab) as GameObject).transform;
                    Cockpit.parent = helicopterModelTransform;
                    Cockpit.localPosition = Vector3.zero;
                    Cockpit.localRotation = Quaternion.identity;
                }
            }

            // The model is parented under the helicopter with zero local offset and rotation,
            // whether it was reused or newly created.
            helicopterModelTransform.parent = helicopter.Transform;
            helicopterModelTransform.localPosition = Vector3.zero;
            helicopterModelTransform.localRotation = Quaternion.identity;

            // The setter needs this child to exist, because it reads the child's local position.
            CameraObjectTransform = helicopterModelTransform.FindChild("cameraObject");
            FrostEffectComponent = UnityEngine.Object.FindObjectOfType<FrostEffect>();
            BodyObject = helicopterModelTransform.FindChild("bodyObject");


            if (Cockpit != null)
            {
                Transform cockp = Cockpit.FindChild("cockpit");
                // Raises the cockpit mesh by one unit in its parent's space, applied once per
                // load.
                cockp.localPosition = cockp.localPosition + Vector3.up;

                CockpitRenderer = cockp.GetComponent<Renderer>();
                CockpitCollider = cockp.GetComponent<Collider>();
            }

            LoadRain();

            // Captured before any RotateBody call, so it holds the prefab's rest tilt.
            bodyLocalRotation = BodyObject.localRotation;
            Body = BodyObject.FindChild("body");
            if (Body != null)
            {
                // Gives a body with no collider a convex MeshCollider built from its mesh.
                if (Body.GetComponent<Collider>() == null)
                {
                    var meshCollider = (Body).gameObject.AddComponent<MeshCollider>();
                    meshCollider.convex = true;
                }

                BodyRenderer = Body.GetComponent<Renderer>();
                // The child level2 is the far-detail mesh used by UpdateQualityLevel; without it
                // no detail switch happens.
                BodyFarest = Body.FindChild("level2");
            }
            frontCamera = helicopterModelTransform.FindChild("frontCamera");
            LoadShadow();

            LoadRotors();
            LoadGuns();
            LoadShootingEffects();
            LoadWheels();
            // Wheels start retracted: the deployed renderer is off and the closed one is on.
            ShowHelicopterWheels(false);
            LoadSkin();
            ShowHelicopterBody(true);
            // The cockpit starts hidden even for the local player; the view checks below override
            // this.
            ShowHelicopterCockpit(false);
            LoadDustEffect();

            LoadGlassAndSits();

            // Front view hides both the body and the cockpit for the local player.
            if (helicopter.IsMine && GuiManager.Instance != null && GuiManager.Instance.CameraView == CameraState.FrontView)
            {
                ShowHelicopterBody(false);
                ShowHelicopterCockpit(false);
            }

            // Cockpit view shows only the cockpit for the local player.
            if (helicopter.IsMine && GuiManager.Instance != null && GuiManager.Instance.CameraView == CameraState.InCockpit)
            {
                ShowHelicopterCockpit(true);
                ShowHelicopterBody(false);
            }
        }

        /// <summary>
        /// On LaunchPadNight with the flares option on, attaches a rain effect at local z 14 of the
        /// model, with a 50% chance per load.
        /// </summary>
        private void LoadRain()
        {
            if (GameContent.Instance != null && GameContent.Instance.Map == Level.LaunchPadNight)
            {
                if (Profile.ProfileData.UseFlares)
                {
                    if (Random.value >= 0.5f)
                    {
                        var rainFx = (UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Objects/RainFx/RainFxPrefab")) as GameObject).transform;
                        rainFx.parent = helicopterModelTransform;
                        rainFx.localPosition = new Vector3(0f, 0f, 14f);
                        rainFx.localRotation = Quaternion.identity;
                        rainFx.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Looks both parts up under Body when either name is non-empty. Types without a case in
        /// the name switch, such as Ka85, get two empty names, so glasses and sits stay null and
        /// ShowHelicopterBody skips them.
        /// </summary>
        private void LoadGlassAndSits()
        {
            string glassesName;
            string sitsName;

            GetGlassesAndSitsNameByType(out glassesName, out sitsName);

            if (!string.IsNullOrEmpty(glassesName) || !string.IsNullOrEmpty(sitsName))
            {
                glasses = this.Body.FindChild(glassesName);
                sits = this.Body.FindChild(sitsName);
            }
        }

        /// <summary>
        /// Maps each model type to the child object names of its glass and seat meshes. Rah66 and
        /// Rah66Shambi share names, and for Md500 and Z10 a cockpit mesh serves as the seat part.
        /// Any other type yields empty strings.
        /// </summary>
        private void GetGlassesAndSitsNameByType(out string glassesName, out string sitsName)
        {
            glassesName = string.Empty;
            sitsName = string.Empty;

            switch (this.Type)
            {
                case HelicopterModelType.Ah1W:
                    glassesName = "AH-1W_glass_01";
                    sitsName = "AH-1W_seats_01";
                    break;

                case HelicopterModelType.Ah64:
                    glassesName = "apache_glass_01";
                    sitsName = "apache_seats_01";
                    break;

                case HelicopterModelType.As332:
                    glassesName = "AS_333_glass_01";
                    sitsName = "AS_333_seats_01";
                    break;

                case HelicopterModelType.At99:
                    glassesName = "AT99_glass_01";
                    sitsName = "AT-99_seats_01";
                    break;

                case HelicopterModelType.Ch14:
                    glassesName = "CH-14_glass_01";
                    sitsName = "CH-14_seats_01";
                    break;

                case HelicopterModelType.Csh2:
                    glassesName = "CSH_glass_01";
                    sitsName = "CSH_seats_01";
                    break;

                case HelicopterModelType.Ka50:
                    glassesName = "KA-50_glass_01";
                    sitsName = "KA-50_seats_01";
                    break;

                case HelicopterModelType.Ka52:
                    glassesName = "ka52_glass_01";
                    sitsName = "ka52_seats_01";
                    break;

                case HelicopterModelType.Ka58:
                    glassesName = "ka-58_glass_01";
                    sitsName = "ka-58_seats_01";
                    break;

                case HelicopterModelType.Lynx:
                    glassesName = "Westland_glass_01";
                    sitsName = "Westland_seats_01";
                    break;

                case HelicopterModelType.Md500:
                    glassesName = "md500_glass_01";
                    sitsName = "md500_cockpit_01";
                    break;

                case HelicopterModelType.Mi24:
                    glassesName = "mi-24_glass_01";
                    sitsName = "mi-24_seats_01";
                    break;

                case HelicopterModelType.Mi28:
                    glassesName = "mi-28_glass_01";
                    sitsName = "mi-28_seats_01";
                    break;

                case HelicopterModelType.Mi8:
                    glassesName = "Mi-8_glass_01";
                    sitsName = "Mi-8_seats_01";
                    break;

                case HelicopterModelType.Pah2:
                    glassesName = "PAH-2_glass_01";
                    sitsName = "PAH-2_seats_01";
                    break;

                case HelicopterModelType.Rah66:
                case HelicopterModelType.Rah66Shambi:
                    glassesName = "comanche_glass_01";
                    sitsName = "comanche_seats_01";
                    break;

                case HelicopterModelType.Uh1:
                    glassesName = "uh-1_glass_01";
                    sitsName = "uh-1_seats_01";
                    break;

                case HelicopterModelType.Uh60:
                    glassesName = "uh-60_glass_01";
                    sitsName = "uh-60_seats_01";
                    break;

                case HelicopterModelType.W3A:
                    glassesName = "W-3a_glass_01";
                    sitsName = "W-3a_seats_01";
                    break;

                case HelicopterModelType.X2:
                    glassesName = "Rider_glass_01";
                    sitsName = "Rider_seats_01";
                    break;

                case HelicopterModelType.Z10:
                    glassesName = "z10_glass_01";
                    sitsName = "z10_cockpit_01";
                    break;
            }
        }

        /// <summary>
        /// Collects the renderers of the rotor, rotor2 and rotor_back children and of each one's
        /// vint child, which is also looked up with a trailing space. Missing parts or renderers
        /// are skipped. RotorRendererList is never null after this call, even when it ends up
        /// empty.
        /// </summary>
        private void LoadRotors()
        {
            mainRotor = Body.FindChild("rotor");
            mainRotor2 = Body.FindChild("rotor2");
            tailRotor = Body.FindChild("rotor_back");

            var rotorList = new[] { mainRotor, mainRotor2, tailRotor };

            RotorRendererList = new List<Renderer>();

            foreach (var rotor in rotorList)
            {
                if (rotor != null)
                {
                    if (rotor.GetComponent<Renderer>() != null)
                    {
                        RotorRendererList.Add(rotor.GetComponent<Renderer>());
                    }

                    var rotorMetal = rotor.FindChild("vint");

                    if (rotorMetal == null)
                    {
                        rotorMetal = rotor.FindChild("vint ");
                    }

                    if (rotorMetal != null)
                    {
                        if (rotorMetal.GetComponent<Renderer>() != null)
                        {
                            RotorRendererList.Add(rotorMetal.GetComponent<Renderer>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A shadow is created only for the local player on HD-capable devices. It is parented to
        /// the helicopter root rather than the model and turned 90 degrees about its right axis.
        /// </summary>
        private void LoadShadow()
        {
            if (helicopter.IsMine)
            {
                if (Options.IsHdCapable)
                {
                    var shadow = (UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Objects/Helicopters/Prefabs/heli_shadow")) as GameObject).transform;
                    shadow.parent = helicopter.Transform;
                    shadow.localPosition = Vector3.zero;
                    shadow.localRotation = Quaternion.identity;
                    shadow.Rotate(Vector3.right, 90f);
                }
            }
        }

        /// <summary>
        /// Creates the foam under BodyObject on every map except AirField, GrandCanyon, LaunchPad
        /// and LaunchPadNight. MexicanGulf gets a fixed tint, and IceCanyon keeps the prefab's RGB
        /// while changing only the alpha. GameContent.Instance must exist.
        /// </summary>
        private void LoadDustEffect()
        {
            if (GameContent.Instance.Map != Level.AirField && GameContent.Instance.Map != Level.GrandCanyon && GameContent.Instance.Map != Level.LaunchPad && GameContent.Instance.Map != Level.LaunchPadNight)
            {
                WaterDust = InstantiateEffect<ParticleSystem>(this.BodyObject, "Prefabs/WaterFoam");

                if (GameContent.Instance.Map == Level.MexicanGulf)
                {
                    WaterDust.startColor = new Color(0.768f, 0.9215f, 1.0f, 0.156f);
                }

                if (GameContent.Instance.Map == Level.IceCanyon)
                {
                    WaterDust.startColor = new Color(WaterDust.startColor.r, WaterDust.startColor.g, WaterDust.startColor.b, 0.206f);
                }
            }
        }
        /// <summary>
        /// Creates one flash effect per muzzle; both sides share one cached prefab per weapon. The
        /// death smoke is placed under BodyObject and left inactive.
        /// </summary>
        private void LoadShootingEffects()
        {
            effectBulletStartLeft = InstantiateEffect<EffFire>(bulletStartLeft, "Prefabs/eff bullet_start");
            effectBulletStartRight = InstantiateEffect<EffFire>(bulletStartRight, "Prefabs/eff bullet_start");
            effectRocketStartLeft = InstantiateEffect<EffRocketStart>(rocketStartLeft, "Prefabs/eff rocket_start");
            effectRocketStartRight = InstantiateEffect<EffRocketStart>(rocketStartRight, "Prefabs/eff rocket_start");

            Logger.Log("bulletStartLeft " + effectBulletStartLeft);
            Logger.Log("bulletStartRight " + effectBulletStartRight);
            Logger.Log("rocketStartLeft " + effectRocketStartLeft);
            Logger.Log("rocketStartRight " + effectRocketStartRight);

            EffectDeathSmoke = InstantiateEffect<ParticleSystem>(BodyObject, "Prefabs/eff heli_smoke");
            EffectDeathSmoke.gameObject.SetActive(false);
        }

        /// <summary>
        /// A Ka85 with a skin other than Default, DefaultStore or Ka85Ghost gets a whole Ka85
        /// material. In every other case, DefaultStore first swaps in the store material. Then the
        /// texture for the skin and type is loaded, falling back to the Default skin texture when
        /// missing, and set as the main texture. A sticker id above zero sets _StickerTex. Finally
        /// the wheels receive the same material as the body.
        /// </summary>
        private void LoadSkin()
        {
            var meshRenderer = Body.GetComponent<MeshRenderer>();

            if (Type == HelicopterModelType.Ka85 &&
                Skin != Skin.Default &&
                Skin != Skin.DefaultStore &&
                Skin != Skin.Ka85Ghost)
            {
                meshRenderer.material = (Material)UnityEngine.Resources.Load(Assets.Scripts.World.Players.PilotData.Skins.SkinHelper.GetPathForKa85Material(Skin), typeof(Material));
            }
            else
            {
                if (Skin == Skin.DefaultStore)
                {
                    meshRenderer.material = (Material)UnityEngine.Resources.Load(Assets.Scripts.World.Players.PilotData.Skins.SkinHelper.GetDefaultStoreMaterialPath(), typeof(Material));
                }

                var skin = UnityEngine.Resources.Load(Assets.Scripts.World.Players.PilotData.Skins.SkinHelper.GetSkinTexturePath(Skin, Type)) ??
                           UnityEngine.Resources.Load(Assets.Scripts.World.Players.PilotData.Skins.SkinHelper.GetSkinTexturePath(global::Skin.Default, Type));
                meshRenderer.material.mainTexture = (Texture)skin;
            }

            if (helicopter.StickerId > 0)
            {
                var custonSticker = StickersUtils.GetStickerById(helicopter.StickerId);
                if (custonSticker != null)
                {
                    meshRenderer.material.SetTexture("_StickerTex", custonSticker);
                }
            }

            if (wheels != null)
            {
                wheels.GetComponent<Renderer>().material = meshRenderer.material;
            }

            if (wheel_closed != null)
            {
                wheel_closed.GetComponent<Renderer>().material = meshRenderer.material;
            }
        }

        private void LoadWheels()
        {
            wheels = Body.FindChild("Wheel");
            wheel_closed = Body.FindChild("wheel closed");
        }

        /// <summary>
        /// Aims the crosshair in two passes. The first covers opponent helicopters. The second
        /// covers mission actors, and runs only in mission games when no helicopter is found. Each
        /// pass needs the local helicopter to be active, to carry any bullets or rockets, and to
        /// have a camera set, and it scans only when its 0.03 s timer fires. Between ticks the
        /// previous CrossHairPoint stays, and the GUI lock flag is cleared whenever a pass cannot
        /// run.
        /// </summary>
        private void UpdageCrossHair()
        {
            if (helicopter.IsMine)
            {
                var isHelicopterCrossHairUpdated = false;

                // The opponent list is refreshed once a second even while inactive or unarmed, so
                // it is ready when scanning resumes.
                if (updateCrossHairHeliTimer.Tick(Time.unscaledDeltaTime))
                {
                    crossHairHelicopters = PlayerFactory.GetOpponentHelicopters();
                    updateCrossHairHeliTimer.ResetTimer();
                }
                if (helicopter.IsActive)
                {
                    if (helicopter.HelicopterInfo.Bullets > 0 || helicopter.HelicopterInfo.Rockets > 0 || helicopter.HelicopterInfo.AutoAimingRockets > 0)
                    {
                        if (cameraTransform != null)
                        {
                            if (updateCrossHairTimer.Tick(Time.unscaledDeltaTime))
                            {
                                isHeliFound = false;
                                var closestScreen = float.MaxValue;
                                float dist = 0;
                                Helicopter closest = null;
                                // Screen center in pixels; candidates are ranked by their
                                // projected distance from it.
                                var crosshairZeroScreenPoint = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

                                var activeCamera = Camera.main;
                                if (crossHairHelicopters != null)
                                {
                                    foreach (var h in crossHairHelicopters)
                                    {
                                        // Skips this helicopter, matched by UserOrderNamber, and
                                        // any helicopter whose model has no body.
                                        if (h.UserOrderNamber != helicopter.UserOrderNamber && h.Model.Body != null && activeCamera != null)
                                        {
                                            Vector3 screenPos = activeCamera.WorldToScreenPoint(h.Model.Body.position);
                                            screenPos.z = 0;
                                            // The screen offset is divided by GuiManager's Scale
                                            // before the thresholds below are applied.
                                            var distanceToCenterScreen = (screenPos - crosshairZeroScreenPoint).magnitude / GuiManager.Instance.Scale;
                                            var distance = (h.Model.Body.position - cameraTransform.position).magnitude;
                                            var p = h.Model.Body.position;
                                            var direction = p - activeCamera.transform.position;
                                            var origin = cameraTransform.position;

                                            // A candidate is accepted when four tests pass. Screen
                                            // offset times distance must be at most 30000, so at
                                            // 1000 units it must lie within 30 scaled pixels and
                                            // at 100 units within 300. It must be within 75
                                            // degrees of camera forward. It must be no farther
                                            // from center than the best so far, so a tie goes to
                                            // the later one. PlayerFactory.IsHelicopterVisible
                                            // must also pass.
                                            if (((distanceToCenterScreen * distance) <= 30000.0f) &&
                                                (Vector3.Angle(activeCamera.transform.forward, h.Model.Body.position - cameraTransform.position) < 75.0f) &&
                                                (distanceToCenterScreen <= closestScreen) &&
                                                PlayerFactory.IsHelicopterVisible(origin, direction))
                                            {
                                                closestScreen = distanceToCenterScreen;
                                                isHeliFound = true;
                                                closest = h;
                                                dist = distance;
                                            }
                                        }
                                    }
                                }


                                var isTargetLocked = false;

                                if (isHeliFound)
                                {
                                    // Locking on needs a distance under 1500, offset times
                                    // distance under 10000, a mobile OS and a model type with
                                    // crosshair autocorrection. At 800 units, for example, the
                                    // target must sit within 12.5 scaled pixels of center.
                                    if ((dist < 1500.0f && dist * closestScreen < 10000.0f) && Version.IsMobileOs && helicopter.HelicopterModelTypeData.IsAutocorrectCrosshair)
                                    {
                                        var currDis = (Body.position - closest.Model.Body.position).magnitude;
                                        // The target's velocity is its last position change
                                        // divided by its update interval. The aim leads the target
                                        // by that velocity times currDis / 1400. For example, at
                                        // 700 units the factor is 0.5, so a velocity of 50 moves
                                        // the aim point 25 units ahead.
                                        var velocityVector = (closest.Transform.position - closest.PreviousPosition) / closest.UpdateSpeedTimer.Interval;

                                        var flyingTime = currDis / 1400f;
                                        var crossHairPoint = closest.Model.Body.position + velocityVector * flyingTime;

                                        SetCrossHairPoint(crossHairPoint);
                                        isTargetLocked = true;
                                    }
                                    else
                                    {
                                        // Without a lock, the aim point sits along camera forward
                                        // at the target's distance, so fire converges at that
                                        // range without snapping onto the target.
                                        SetCrossHairPoint(cameraTransform.position + cameraTransform.forward.normalized * dist);
                                    }
                                }
                                else
                                {
                                    RaycastHit hit;

                                    // With no target, a ray starts 60 units in front of the camera
                                    // and reaches 2832 further. Its hit point becomes the aim; if
                                    // nothing is hit, the aim is 500 units straight ahead.
                                    var point = cameraTransform.position + cameraTransform.forward * 60.0f;

                                    if (Physics.Raycast(point, cameraTransform.forward, out hit, 2832))
                                    {
                                        SetCrossHairPoint(hit.point);
                                    }
                                    else
                                    {
                                        SetCrossHairPoint(cameraTransform.position + cameraTransform.forward.normalized * 500.0f);
                                    }
                                }

                                GuiManager.Instance.UpdateCrossHairTargetLocked(isTargetLocked);

                                updateCrossHairTimer.ResetTimer();
                            }
                            // Set even on frames where the timer did not fire, so the lock flag is
                            // not cleared between ticks.
                            isHelicopterCrossHairUpdated = true;
                        }
                    }
                }

                if (!isHelicopterCrossHairUpdated)
                {
                    GuiManager.Instance.UpdateCrossHairTargetLocked(false);
                }
            }

            // isHeliFound keeps the value from the last helicopter tick, so this pass follows that
            // result even on frames where the helicopter timer did not fire.
            if (Options.GameType == GameType.Mission && (!isHeliFound && helicopter.IsMine))
            {
                if (updateCrossHairActorTimer.Tick(Time.unscaledDeltaTime))
                {
                    crossHairActors = PlayerFactory.GetOpponentActors();
                    updateCrossHairActorTimer.ResetTimer();
                }
                if (helicopter.IsActive)
                {
                    if (helicopter.HelicopterInfo.Bullets > 0 || helicopter.HelicopterInfo.Rockets > 0 || helicopter.HelicopterInfo.AutoAimingRockets > 0)
                    {
                        if (cameraTransform != null)
                        {
                            if (updateCrossHairForActorsTimer.Tick(Time.unscaledDeltaTime))
                            {
                                var isActorFound = false;
                                var closestScreen = float.MaxValue;
                                float distToActor = 0;
                                MissionObject closest = null;
                                var crosshairZeroScreenPoint = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

                                var activeCamera = Camera.main;
                                if (crossHairActors != null)
                                {
                                    foreach (var actor in crossHairActors)
                                    {
                                        if (actor._gameobject == null)
                                        {
                                            continue;
                                        }

                                        // The first MissionObject in the actor's hierarchy is the
                                        // aim target. Actors without one, or whose UserId equals
                                        // this helicopter's UserOrderNamber, are skipped.
                                        var missionObject = actor._gameobject.GetComponentsInChildren<MissionObject>().Length > 0 ? actor._gameobject.GetComponentsInChildren<MissionObject>()[0] : null;
                                        if (missionObject != null && missionObject.UserId != helicopter.UserOrderNamber && activeCamera != null)
                                        {
                                            var screenPos = activeCamera.WorldToScreenPoint(missionObject.transform.position);
                                            screenPos.z = 0;
                                            var distanceToCenterScreen = (screenPos - crosshairZeroScreenPoint).magnitude / GuiManager.Instance.Scale;
                                            var distance = (missionObject.transform.position - cameraTransform.position).magnitude;

                                            // Same screen, distance and angle tests as for
                                            // helicopters, without the visibility check.
                                            if ((distanceToCenterScreen * distance) <= 30000.0f &&
                                                Vector3.Angle(activeCamera.transform.forward, missionObject.transform.position - cameraTransform.position) < 75.0f &&
                                                distanceToCenterScreen <= closestScreen)
                                            {
                                                closestScreen = distanceToCenterScreen;
                                                isActorFound = true;
                                                closest = missionObject;
                                                distToActor = distance;
                                            }
                                        }
                                    }
                                }

                                var isTargetLocked = false;

                                if (isActorFound)
                                {
                                    // Same thresholds as for helicopters, but no mobile OS is
                                    // required, and the lock snaps to the object's position
                                    // without lead.
                                    if ((distToActor < 1500.0f && distToActor * closestScreen < 10000.0f) && helicopter.HelicopterModelTypeData.IsAutocorrectCrosshair)
                                    {
                                        SetCrossHairPoint(closest.transform.position);
                                        isTargetLocked = true;
                                    }
                                    else
                                    {
                                        SetCrossHairPoint(cameraTransform.position + (cameraTransform.forward.normalized * distToActor));
                                    }
                                }
                                else
                                {
                                    RaycastHit hit;

                                    var point = cameraTransform.position + cameraTransform.forward * 60.0f;

                                    if (Physics.Raycast(point, cameraTransform.forward, out hit, 2832))
                                    {
                                        SetCrossHairPoint(hit.point);
                                    }
                                    else
                                    {
                                        SetCrossHairPoint(cameraTransform.position + cameraTransform.forward.normalized * 500.0f);
                                    }
                                }

                                GuiManager.Instance.UpdateCrossHairTargetLocked(isTargetLocked);

                                updateCrossHairForActorsTimer.ResetTimer();
                            }
                            // Returns so the clear below is skipped, keeping the lock state from
                            // the last tick.
                            return;
                        }
                    }
                }

                // Reached only when the actor pass cannot run.
                GuiManager.Instance.UpdateCrossHairTargetLocked(false);
            }
        }

        /// <summary>
        /// Runs only for the local helicopter once a camera is set. The back camera hides the
        /// crosshair and puts the camera 22 behind and 3.5 above. Any other view makes the
        /// crosshair follow Visible and places the camera for that view. A ray then pulls the
        /// camera in front of obstacles between it and the body.
        /// </summary>
        private void UpdateCameraView()
        {
            if (helicopter.IsMine && cameraTransform != null)
            {
                if (GuiManager.Instance.IsBackCamera)
                {
                    if (GuiManager.Instance.CrossHairVisibility)
                    {
                        GuiManager.Instance.CrossHairVisibility = false;
                    }

                    cameraTransform.localPosition = new Vector3(0f, 3.5f, -22f);
                }
                else
                {
                    if (GuiManager.Instance.CrossHairVisibility != Visible)
                    {
                        GuiManager.Instance.CrossHairVisibility = Visible;
                    }

                    switch (GuiManager.Instance.CameraView)
                    {
                        case CameraState.ThirdPerson:
                            cameraTransform.localPosition = new Vector3(0f, 3.5f, -22f) + CameraTransformOffset;
                            break;
                        case CameraState.FrontView:
                            // Front view copies the frontCamera child's local position to the
                            // camera.
                            cameraTransform.localPosition = frontCamera.localPosition;
                            break;
                        case CameraState.InCockpit:
                            cameraTransform.localPosition = new Vector3(0.0f, -1.0f, 0.0f);
                            break;
                    }
                }

                var directD = cameraTransform.position - Body.position;
                var r = new Ray(Body.position, directD);

                RaycastHit hit;
                // The ray goes from the body toward the camera and tests only layer 4, reaching 3
                // units past the camera. A hit more than 13 units away, or any hit in front view,
                // puts the camera 3 units short of the hit. A closer hit puts it 10 units from the
                // body. For example, a hit at 8 units in third person leaves the camera at 10.
                if (Physics.Raycast(r, out hit, directD.magnitude + 3f, 1 << 4))
                {
                    var d = hit.point - Body.position;
                    if (d.magnitude - 3f > 10f || GuiManager.Instance.CameraView == CameraState.FrontView)
                    {
                        cameraTransform.position = Body.position + d - d.normalized * (3.0f);
                    }
                    else
                    {
                        cameraTransform.position = Body.position + d.normalized * 10f;
                    }
                }
            }
        }

        /// <summary>
        /// Only remote helicopters change level; the local one stays at Nearest, so its rotors keep
        /// spinning. On a change, when a level2 mesh exists, exactly one of the far and near
        /// renderers is enabled.
        /// </summary>
        private void UpdateQualityLevel()
        {
            if (!helicopter.IsMine)
            {
                var newQualityLevel = GetQualityLevel();
                if (QualityLevel != newQualityLevel)
                {
                    QualityLevel = newQualityLevel;
                    if (BodyFarest != null)
                    {
                        BodyFarest.GetComponent<Renderer>().enabled = QualityLevel == ModelQualityLevel.Farest;
                        Body.GetComponent<Renderer>().enabled = QualityLevel == ModelQualityLevel.Nearest;
                    }
                }
            }
        }

        /// <summary>
        /// For the local helicopter in cockpit or front view without the back camera, rotors are
        /// left still. Otherwise they spin only at Nearest, at 1550 degrees per unscaled second,
        /// about 4.3 turns. The second main rotor spins the opposite way.
        /// </summary>
        private void UpdateRotors()
        {
            if (GuiManager.Instance != null && helicopter.IsMine)
            {
                if (GuiManager.Instance.CameraView == CameraState.InCockpit ||
                    GuiManager.Instance.CameraView == CameraState.FrontView)
                {
                    if (!GuiManager.Instance.IsBackCamera)
                    {
                        return;
                    }
                }
            }

            if (QualityLevel == ModelQualityLevel.Nearest)
            {
                rotorRotation += 1550f * Time.unscaledDeltaTime;

                RotateHorizontal(mainRotor, rotorRotation, helicopter.HelicopterModelTypeData.MainRotorAxis);
                RotateHorizontal(mainRotor2, -rotorRotation, helicopter.HelicopterModelTypeData.MainRotorAxis);
                RotateVertical(tailRotor, rotorRotation, helicopter.HelicopterModelTypeData.BackRotorAxis);
            }
        }

        /// <summary>
        /// Casts a ray straight down from 5 units below the helicopter, 130 units long. When it
        /// hits a collider named water while the model is visible, the foam goes under the
        /// helicopter at the water height plus a map offset and starts playing if stopped;
        /// otherwise it stops. The offset is 0.1, except 5 on GreatIndustry and 10 on Hoover.
        /// </summary>
        private void UpdateDustEffect()
        {
            if (WaterDust != null)
            {
                var downRay = new Ray(new Vector3(helicopter.transform.position.x, helicopter.transform.position.y - 5.0f, helicopter.transform.position.z), Vector3.down);
                float offset = 0.1f;

                if (GameContent.Instance.Map == Level.GreatIndustry)
                {
                    offset = 5.0f;
                }

                if (GameContent.Instance.Map == Level.Hoover)
                {
                    offset = 10.0f;
                }

                RaycastHit downHit;
                if (Physics.Raycast(downRay, out downHit, 130.0f) && downHit.collider.name.Equals("water") && Visible)
                {
                    var newPos = new Vector3(helicopter.transform.position.x, downHit.point.y + offset, helicopter.transform.position.z);
                    WaterDust.transform.position = newPos;
                    if (WaterDust.isStopped)
                    {
                        WaterDust.Play();
                    }
                }
                else
                {
                    if (!WaterDust.isStopped)
                    {
                        WaterDust.Stop();
                    }
                }
            }
        }
    }
}
