/*
 * Holds the asset paths of the game's sound clips as public static string fields of one class, so
 * callers refer to a sound by field name instead of writing the path. Every path sits under the
 * "AudioSources/" folder and carries no file extension. The class has no methods and keeps no
 * other state. The fields are not readonly, so any code in the assembly can reassign one, and
 * every later reader then gets the new path.
 */
namespace Assets.Scripts.AudioManager
{
    /// <summary>
    /// Has no access modifier, so it is internal and visible only inside its own assembly; every
    /// member is static, so it is used without creating an instance.
    /// </summary>
    class AudioSrc
    {

        #region PickUp

        public static string RingPicked = "AudioSources/Kolechko";
        public static string PickUpHealth = "AudioSources/airwrench";

        #endregion

        #region WeaponSsounds

        /// <summary>
        /// The two rocket fire sounds point to different clips, so a caller must pick the field
        /// that fits its case.
        /// </summary>
        public static string FireRocketWithTargeting = "AudioSources/Rocket_Fire2";
        public static string FireRocketWithoutTargeting = "AudioSources/Rocket_Fire4";

        public static string FireRocket = "AudioSources/FIRERocket";
        public static string FireRDRocket = "AudioSources/DRocket";
        public static string FireCGKRocket = "AudioSources/CGKRocket";
        public static string FireEMIRocket = "AudioSources/EMIRocket";

        public static string FireMachineGun = "AudioSources/MachineGunNew";


        public static string PickUpWeapon = "AudioSources/WeaponTake";

        #endregion

        #region Hud

        public static string LowHealth = "AudioSources/MissileAlert";
        public static string UnderAttack = "AudioSources/Alert1";



        #endregion

        #region Aiming

        public static string AimIsTargeted = "AudioSources/MissilLocked";
        public static string AimIsBeenTargeting = "AudioSources/MissileTargetLock";

        #endregion

        #region CollisionHelicopter

        /// <summary>
        /// The ten collision sounds are separate numbered fields rather than an array, so code
        /// choosing among them has to name each field it wants.
        /// </summary>
        public static string CollisionHelicopter1 = "AudioSources/HelicopterHit4";
        public static string CollisionHelicopter2 = "AudioSources/HelicopterHit7";
        public static string CollisionHelicopter3 = "AudioSources/Hit1";
        public static string CollisionHelicopter4 = "AudioSources/Hit2";
        public static string CollisionHelicopter5 = "AudioSources/Hit3";
        public static string CollisionHelicopter6 = "AudioSources/Hit4";
        public static string CollisionHelicopter7 = "AudioSources/Hit5";
        public static string CollisionHelicopter8 = "AudioSources/Hit6";
        public static string CollisionHelicopter9 = "AudioSources/Hit7";
        public static string CollisionHelicopter10 = "AudioSources/Hit8";

        #endregion

        #region Explosions

        public static string ExplosionHelicopter = "AudioSources/Blow1";
        public static string ExplosionHelicopterWater = "AudioSources/ExplodeWater2";

        public static string ExplosionObject = "AudioSources/Blow2";





        #endregion


        #region HitObject

        public static string HitObjectWithRocket = "AudioSources/RocketBlow";
        public static string HitObjectWithBullet = "AudioSources/BulletHit5";

        #endregion

        #region HitNoDamage

        public static string HitVehicleWithRocket1 = "AudioSources/RocketHit1";

        #endregion

        #region HitDamage

        /// <summary>
        /// The five bullet damage sounds follow the same pattern, numbered 01 to 05, each pointing
        /// to its own clip.
        /// </summary>
        public static string HitVehicleWithBulletDamage01 = "AudioSources/Bullet1";
        public static string HitVehicleWithBulletDamage02 = "AudioSources/Bullet2";
        public static string HitVehicleWithBulletDamage03 = "AudioSources/Bullet3";
        public static string HitVehicleWithBulletDamage04 = "AudioSources/Bullet4";
        public static string HitVehicleWithBulletDamage05 = "AudioSources/Bullet5";


        #endregion          

        #region menu

        public static string MenuClick = "AudioSources/Click1";
        public static string MissionComplete = "AudioSources/Mission_complete";
        public static string MissionFailed = "AudioSources/Mission_failed";
        public static string MoneyCounter = "AudioSources/CounterXP";

        #endregion
        #region menu
        public static string ShuttleLaunch = "AudioSources/shuttle_start";
        public static string ShuttleFly = "AudioSources/shuttle_fly_loop";

        #endregion

        public static string TournamentStatusChange = "AudioSources/status_update";
        public static string YouWin = "AudioSources/YouWin";
        public static string YouLoose = "AudioSources/YouLoose";
        /// <summary>
        /// This path is one folder deeper than the others, under "AudioSources/Sounds/", so moving
        /// the clip up a level would require changing this string.
        /// </summary>
        public static string Sirena = "AudioSources/Sounds/Sirena";

        public static string TournamentStart = "AudioSources/TornamentStartSound";

        /// <summary>
        /// Like every field here, this holds only the path string and loads nothing by itself.
        /// </summary>
        public static string NucleareMissile = "AudioSources/Nucleare";
    }
}
