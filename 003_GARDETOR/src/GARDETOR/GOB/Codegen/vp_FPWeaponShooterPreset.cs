/*
 * Keeps a copy of a vp_FPWeaponShooter's tuning values in a Unity ScriptableObject, so a weapon's
 * shooter settings can be stored as an asset and applied again later. Serialize copies each value
 * from a live component into the preset's fields. Deserialize writes them back onto a component.
 * UpdateField changes one stored value, chosen by an integer token. The overloads that take a
 * Component override VoodooPreset members and cast to vp_FPWeaponShooter before handing off to the
 * typed versions. After a copy, the preset and the component share no state beyond the immutable
 * prefab-name string.
 */
using System;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// The attribute adds a "Weapon Preset/vp_FPWeaponShooterPreset" entry to Unity's asset
    /// creation menu, so presets can be made as project assets in the editor as well as through
    /// Create.
    /// </summary>
    [CreateAssetMenuAttribute(menuName = "Weapon Preset/vp_FPWeaponShooterPreset")]
    public sealed class vp_FPWeaponShooterPreset : VoodooPreset
    {
        /// <summary>
        /// The fields from here to Persist mirror same-named members of vp_FPWeaponShooter with
        /// matching types. Each one is copied in Serialize, written back in Deserialize and
        /// reachable through a token in UpdateField. Adding or removing a field means editing all
        /// four places, or that value silently stops round-tripping. Because the fields are public
        /// and of serializable types, Unity saves them into the asset.
        /// </summary>
        public Vector3 MotionPositionRecoil;
        public Vector3 MotionRotationRecoil;
        public float MotionRotationRecoilDeadZone;
        public float MotionRotationRecoilCameraFactor;
        public float MotionPositionRecoilCameraFactor;
        public float MotionPositionReset;
        public float MotionRotationReset;
        public float MotionPositionPause;
        public float MotionRotationPause;
        public float MotionDryFireRecoil;
        public float MotionRecoilDelay;
        public float FireReloadDuration;
        public float ProjectileScale;
        public float ProjectileSpawnDelay;
        public Vector3 MuzzleFlashPosition;
        public Vector3 MuzzleFlashScale;
        public float MuzzleFlashFadeSpeed;
        public float MuzzleFlashDelay;
        public float ShellScale;
        public Vector3 ShellEjectDirection;
        public Vector3 ShellEjectPosition;
        public float ShellEjectVelocity;
        public float ShellEjectDelay;
        public float ShellEjectSpin;
        public float SoundFireDelay;
        /// <summary>
        /// SoundFirePitch is the only Vector2 field, so UpdateField needs a boxed Vector2 for it.
        /// </summary>
        public Vector2 SoundFirePitch;
        public float SoundFireReloadDelay;
        public bool MultifireSound;
        /// <summary>
        /// UpdateField reaches the fields from here on with tokens 1 to 50, in declaration order.
        /// The 28 fields above use tokens 158 to 185.
        /// </summary>
        public float ProjectileTapFiringRate;
        /// <summary>
        /// Autofire and ProjectileCount are floats, so UpdateField needs boxed floats for them. A
        /// boxed int such as 1 throws InvalidCastException.
        /// </summary>
        public float Autofire;
        public float AutofireDelay;
        public float ProjectileCount;
        public float ProjectileSpread;
        public float ProjectileMaxSpread;
        public float SpreadRiseValue;
        public float SpreadChillOut;
        public float RecoilRiseValue;
        public float RecoilMaxValue;
        public float ReloadTime;
        public float InstantReloadChance;
        public float AccumulationTime;
        public float AccumulationReleaseTime;
        public bool AccumulationShotFull;
        public float AccumulationSlowdown;
        /// <summary>
        /// AccumulationAmmoSpend, MultishotMultiplier and ReloadTransferAmount are the only int
        /// fields. UpdateField unboxes them with an int cast, so a boxed float or long throws.
        /// </summary>
        public int AccumulationAmmoSpend;
        public bool AccumulationLockOnAccActivity;
        public float AccumulationOffTime;
        public float AccumulationSolidAngleAiming;
        public float AccumulationSpreadStart;
        public float AccumulationSpreadEnd;
        public float ZoomFireDelay;
        public int MultishotMultiplier;
        public bool ReloadingDuringAccumulation;
        public bool AccumulationResetAfterShot;
        public float ProjectileFiringRate;
        /// <summary>
        /// This is the only reference-typed field. Serialize and Deserialize copy just the
        /// reference, so preset and component hold the same string, which strings being immutable
        /// makes harmless. UpdateField can set it to null.
        /// </summary>
        public string ProjectilePrefabName;
        public float Damage;
        public float DamageRadius;
        public float Range;
        public float DamageForce;
        public int ReloadTransferAmount;
        public bool IsSingleShot;
        public bool UseSingleProjectile;
        public bool DisableCharacterScatterWalk;
        public bool DisableCharacterScatterRun;
        public bool DisableCharacterScatterAim;
        public float weaponStartOffsetWalkScatter;
        public float weaponStartOffsetRunScatter;
        public float weaponMaxScatter;
        public float weaponMoveWalkScatterInc;
        public float weaponMoveScatterIncMovingFactor;
        public float weaponMoveRunScatterInc;
        public float weaponMoveScatterDesc;
        public bool isMachineGun;
        public float FireRateInc;
        public float FireRateDesc;
        public float FireRateMax;
        /// <summary>
        /// Persist is last in the field list, in both copy methods and in UpdateField, where it is
        /// token 50.
        /// </summary>
        public bool Persist;
    
        /// <summary>
        /// Overwrites every field of the preset with the component's current value. Vector fields
        /// are structs, so later changes on the component do not reach the preset. A null component
        /// throws NullReferenceException on the first read, before any field changes. The copy is
        /// not atomic: if a read throws partway through, the fields above it have already been
        /// replaced.
        /// </summary>
        public void Serialize(vp_FPWeaponShooter component)
        {
            MotionPositionRecoil = component.MotionPositionRecoil;
            MotionRotationRecoil = component.MotionRotationRecoil;
            MotionRotationRecoilDeadZone = component.MotionRotationRecoilDeadZone;
            MotionRotationRecoilCameraFactor = component.MotionRotationRecoilCameraFactor;
            MotionPositionRecoilCameraFactor = component.MotionPositionRecoilCameraFactor;
            MotionPositionReset = component.MotionPositionReset;
            MotionRotationReset = component.MotionRotationReset;
            MotionPositionPause = component.MotionPositionPause;
            MotionRotationPause = component.MotionRotationPause;
            MotionDryFireRecoil = component.MotionDryFireRecoil;
            MotionRecoilDelay = component.MotionRecoilDelay;
            FireReloadDuration = component.FireReloadDuration;
            ProjectileScale = component.ProjectileScale;
            ProjectileSpawnDelay = component.ProjectileSpawnDelay;
            MuzzleFlashPosition = component.MuzzleFlashPosition;
            MuzzleFlashScale = component.MuzzleFlashScale;
            MuzzleFlashFadeSpeed = component.MuzzleFlashFadeSpeed;
            MuzzleFlashDelay = component.MuzzleFlashDelay;
            ShellScale = component.ShellScale;
            ShellEjectDirection = component.ShellEjectDirection;
            ShellEjectPosition = component.ShellEjectPosition;
            ShellEjectVelocity = component.ShellEjectVelocity;
            ShellEjectDelay = component.ShellEjectDelay;
            ShellEjectSpin = component.ShellEjectSpin;
            SoundFireDelay = component.SoundFireDelay;
            SoundFirePitch = component.SoundFirePitch;
            SoundFireReloadDelay = component.SoundFireReloadDelay;
            MultifireSound = component.MultifireSound;
            // The values from here down are the ones UpdateField addresses with tokens 1 to 50.
            ProjectileTapFiringRate = component.ProjectileTapFiringRate;
            Autofire = component.Autofire;
            AutofireDelay = component.AutofireDelay;
            ProjectileCount = component.ProjectileCount;
            ProjectileSpread = component.ProjectileSpread;
            ProjectileMaxSpread = component.ProjectileMaxSpread;
            SpreadRiseValue = component.SpreadRiseValue;
            SpreadChillOut = component.SpreadChillOut;
            RecoilRiseValue = component.RecoilRiseValue;
            RecoilMaxValue = component.RecoilMaxValue;
            ReloadTime = component.ReloadTime;
            InstantReloadChance = component.InstantReloadChance;
            AccumulationTime = component.AccumulationTime;
            AccumulationReleaseTime = component.AccumulationReleaseTime;
            AccumulationShotFull = component.AccumulationShotFull;
            AccumulationSlowdown = component.AccumulationSlowdown;
            AccumulationAmmoSpend = component.AccumulationAmmoSpend;
            AccumulationLockOnAccActivity = component.AccumulationLockOnAccActivity;
            AccumulationOffTime = component.AccumulationOffTime;
            AccumulationSolidAngleAiming = component.AccumulationSolidAngleAiming;
            AccumulationSpreadStart = component.AccumulationSpreadStart;
            AccumulationSpreadEnd = component.AccumulationSpreadEnd;
            ZoomFireDelay = component.ZoomFireDelay;
            MultishotMultiplier = component.MultishotMultiplier;
            ReloadingDuringAccumulation = component.ReloadingDuringAccumulation;
            AccumulationResetAfterShot = component.AccumulationResetAfterShot;
            ProjectileFiringRate = component.ProjectileFiringRate;
            // Only the string reference is copied, so the preset and the component now share one
            // immutable string.
            ProjectilePrefabName = component.ProjectilePrefabName;
            Damage = component.Damage;
            DamageRadius = component.DamageRadius;
            Range = component.Range;
            DamageForce = component.DamageForce;
            ReloadTransferAmount = component.ReloadTransferAmount;
            IsSingleShot = component.IsSingleShot;
            UseSingleProjectile = component.UseSingleProjectile;
            DisableCharacterScatterWalk = component.DisableCharacterScatterWalk;
            DisableCharacterScatterRun = component.DisableCharacterScatterRun;
            DisableCharacterScatterAim = component.DisableCharacterScatterAim;
            weaponStartOffsetWalkScatter = component.weaponStartOffsetWalkScatter;
            weaponStartOffsetRunScatter = component.weaponStartOffsetRunScatter;
            weaponMaxScatter = component.weaponMaxScatter;
            weaponMoveWalkScatterInc = component.weaponMoveWalkScatterInc;
            weaponMoveScatterIncMovingFactor = component.weaponMoveScatterIncMovingFactor;
            weaponMoveRunScatterInc = component.weaponMoveRunScatterInc;
            weaponMoveScatterDesc = component.weaponMoveScatterDesc;
            isMachineGun = component.isMachineGun;
            FireRateInc = component.FireRateInc;
            FireRateDesc = component.FireRateDesc;
            FireRateMax = component.FireRateMax;
            Persist = component.Persist;
        }
        
        /// <summary>
        /// Entry point when the caller holds only the VoodooPreset base type. A component of
        /// another type throws InvalidCastException before anything is copied. A null component
        /// passes the cast and then fails with NullReferenceException inside the typed overload.
        /// </summary>
        public override void Serialize(Component component)
        {
            // The cast makes overload resolution pick the vp_FPWeaponShooter version, so this call
            // does not recurse into itself.
            Serialize((vp_FPWeaponShooter)component);
        }

        /// <summary>
        /// Replaces the component's settings wholesale with the stored ones; no field is merged or
        /// skipped. On a preset fresh from Create that was never filled, numeric fields land on the
        /// component as zero and flags as false. As with Serialize, a null component fails on the
        /// first assignment, and a throw partway leaves the component partly updated.
        /// </summary>
        public void Deserialize(vp_FPWeaponShooter component)
        {
            component.MotionPositionRecoil = MotionPositionRecoil;
            component.MotionRotationRecoil = MotionRotationRecoil;
            component.MotionRotationRecoilDeadZone = MotionRotationRecoilDeadZone;
            component.MotionRotationRecoilCameraFactor = MotionRotationRecoilCameraFactor;
            component.MotionPositionRecoilCameraFactor = MotionPositionRecoilCameraFactor;
            component.MotionPositionReset = MotionPositionReset;
            component.MotionRotationReset = MotionRotationReset;
            component.MotionPositionPause = MotionPositionPause;
            component.MotionRotationPause = MotionRotationPause;
            component.MotionDryFireRecoil = MotionDryFireRecoil;
            component.MotionRecoilDelay = MotionRecoilDelay;
            component.FireReloadDuration = FireReloadDuration;
            component.ProjectileScale = ProjectileScale;
            component.ProjectileSpawnDelay = ProjectileSpawnDelay;
            component.MuzzleFlashPosition = MuzzleFlashPosition;
            component.MuzzleFlashScale = MuzzleFlashScale;
            component.MuzzleFlashFadeSpeed = MuzzleFlashFadeSpeed;
            component.MuzzleFlashDelay = MuzzleFlashDelay;
            component.ShellScale = ShellScale;
            component.ShellEjectDirection = ShellEjectDirection;
            component.ShellEjectPosition = ShellEjectPosition;
            component.ShellEjectVelocity = ShellEjectVelocity;
            component.ShellEjectDelay = ShellEjectDelay;
            component.ShellEjectSpin = ShellEjectSpin;
            component.SoundFireDelay = SoundFireDelay;
            component.SoundFirePitch = SoundFirePitch;
            component.SoundFireReloadDelay = SoundFireReloadDelay;
            component.MultifireSound = MultifireSound;
            // ProjectileTapFiringRate starts the run of values keyed by tokens 1 to 50 in
            // UpdateField.
            component.ProjectileTapFiringRate = ProjectileTapFiringRate;
            component.Autofire = Autofire;
            component.AutofireDelay = AutofireDelay;
            component.ProjectileCount = ProjectileCount;
            component.ProjectileSpread = ProjectileSpread;
            component.ProjectileMaxSpread = ProjectileMaxSpread;
            component.SpreadRiseValue = SpreadRiseValue;
            component.SpreadChillOut = SpreadChillOut;
            component.RecoilRiseValue = RecoilRiseValue;
            component.RecoilMaxValue = RecoilMaxValue;
            component.ReloadTime = ReloadTime;
            component.InstantReloadChance = InstantReloadChance;
            component.AccumulationTime = AccumulationTime;
            component.AccumulationReleaseTime = AccumulationReleaseTime;
            component.AccumulationShotFull = AccumulationShotFull;
            component.AccumulationSlowdown = AccumulationSlowdown;
            component.AccumulationAmmoSpend = AccumulationAmmoSpend;
            component.AccumulationLockOnAccActivity = AccumulationLockOnAccActivity;
            component.AccumulationOffTime = AccumulationOffTime;
            component.AccumulationSolidAngleAiming = AccumulationSolidAngleAiming;
            component.AccumulationSpreadStart = AccumulationSpreadStart;
            component.AccumulationSpreadEnd = AccumulationSpreadEnd;
            component.ZoomFireDelay = ZoomFireDelay;
            component.MultishotMultiplier = MultishotMultiplier;
            component.ReloadingDuringAccumulation = ReloadingDuringAccumulation;
            component.AccumulationResetAfterShot = AccumulationResetAfterShot;
            component.ProjectileFiringRate = ProjectileFiringRate;
            // The component receives the same string reference the preset holds.
            component.ProjectilePrefabName = ProjectilePrefabName;
            component.Damage = Damage;
            component.DamageRadius = DamageRadius;
            component.Range = Range;
            component.DamageForce = DamageForce;
            component.ReloadTransferAmount = ReloadTransferAmount;
            component.IsSingleShot = IsSingleShot;
            component.UseSingleProjectile = UseSingleProjectile;
            component.DisableCharacterScatterWalk = DisableCharacterScatterWalk;
            component.DisableCharacterScatterRun = DisableCharacterScatterRun;
            component.DisableCharacterScatterAim = DisableCharacterScatterAim;
            component.weaponStartOffsetWalkScatter = weaponStartOffsetWalkScatter;
            component.weaponStartOffsetRunScatter = weaponStartOffsetRunScatter;
            component.weaponMaxScatter = weaponMaxScatter;
            component.weaponMoveWalkScatterInc = weaponMoveWalkScatterInc;
            component.weaponMoveScatterIncMovingFactor = weaponMoveScatterIncMovingFactor;
            component.weaponMoveRunScatterInc = weaponMoveRunScatterInc;
            component.weaponMoveScatterDesc = weaponMoveScatterDesc;
            component.isMachineGun = isMachineGun;
            component.FireRateInc = FireRateInc;
            component.FireRateDesc = FireRateDesc;
            component.FireRateMax = FireRateMax;
            // Persist is written last, so if any earlier assignment throws, the component keeps
            // its old Persist value.
            component.Persist = Persist;
        }

        /// <summary>
        /// Has the same cast and null behavior as the Serialize override, but copies in the other
        /// direction.
        /// </summary>
        public override void Deserialize(Component component)
        {
            // The cast binds this call to the typed Deserialize overload, not back to this
            // override.
            Deserialize((vp_FPWeaponShooter)component);
        }

        /// <summary>
        /// Builds a new in-memory preset through ScriptableObject.CreateInstance, the supported way
        /// to make ScriptableObject instances instead of using new. All fields start at their
        /// defaults until Serialize or UpdateField fills them. The method does not save the
        /// instance as an asset.
        /// </summary>
        public static vp_FPWeaponShooterPreset Create()
        {
            // CreateInstance with a Type returns ScriptableObject, so a downcast is needed. It
            // cannot fail, because the type passed is this class.
            return (vp_FPWeaponShooterPreset)ScriptableObject.CreateInstance(typeof(vp_FPWeaponShooterPreset));
        }

        /// <summary>
        /// Sets the one field chosen by token to nextValue, and changes only the preset; a
        /// component sees the new value after Deserialize. Tokens 158 to 185 pick
        /// MotionPositionRecoil through MultifireSound in declaration order, and tokens 1 to 50
        /// pick ProjectileTapFiringRate through Persist. Any other token matches no branch and
        /// leaves the preset unchanged without error. Each branch unboxes to the field's exact
        /// type, so nextValue must be boxed as that type. For example, token 17 needs a boxed int,
        /// and passing 3f throws InvalidCastException.
        /// </summary>
        public override void UpdateField(int token, object nextValue)
        {
            // The chain tests tokens one at a time in this order, so later tokens cost more. Token
            // 50 is the 78th branch and is reached after 77 failed comparisons. A null nextValue
            // throws NullReferenceException in every value-type branch.
            if (token == 158)
            {
                // Example: UpdateField(158, new Vector3(0, 0, -0.1f)) stores that vector here. The
                // same value passed as a Vector2, or as a float array, throws on this cast.
                MotionPositionRecoil = (Vector3)nextValue;
            }
            else if (token == 159)
            {
                MotionRotationRecoil = (Vector3)nextValue;
            }
            else if (token == 160)
            {
                MotionRotationRecoilDeadZone = (float)nextValue;
            }
            else if (token == 161)
            {
                MotionRotationRecoilCameraFactor = (float)nextValue;
            }
            else if (token == 162)
            {
                MotionPositionRecoilCameraFactor = (float)nextValue;
            }
            else if (token == 163)
            {
                MotionPositionReset = (float)nextValue;
            }
            else if (token == 164)
            {
                MotionRotationReset = (float)nextValue;
            }
            else if (token == 165)
            {
                MotionPositionPause = (float)nextValue;
            }
            else if (token == 166)
            {
                MotionRotationPause = (float)nextValue;
            }
            else if (token == 167)
            {
                MotionDryFireRecoil = (float)nextValue;
            }
            else if (token == 168)
            {
                MotionRecoilDelay = (float)nextValue;
            }
            else if (token == 169)
            {
                FireReloadDuration = (float)nextValue;
            }
            else if (token == 170)
            {
                ProjectileScale = (float)nextValue;
            }
            else if (token == 171)
            {
                ProjectileSpawnDelay = (float)nextValue;
            }
            else if (token == 172)
            {
                MuzzleFlashPosition = (Vector3)nextValue;
            }
            else if (token == 173)
            {
                MuzzleFlashScale = (Vector3)nextValue;
            }
            else if (token == 174)
            {
                MuzzleFlashFadeSpeed = (float)nextValue;
            }
            else if (token == 175)
            {
                MuzzleFlashDelay = (float)nextValue;
            }
            else if (token == 176)
            {
                ShellScale = (float)nextValue;
            }
            else if (token == 177)
            {
                ShellEjectDirection = (Vector3)nextValue;
            }
            else if (token == 178)
            {
                ShellEjectPosition = (Vector3)nextValue;
            }
            else if (token == 179)
            {
                ShellEjectVelocity = (float)nextValue;
            }
            else if (token == 180)
            {
                ShellEjectDelay = (float)nextValue;
            }
            else if (token == 181)
            {
                ShellEjectSpin = (float)nextValue;
            }
            else if (token == 182)
            {
                SoundFireDelay = (float)nextValue;
            }
            else if (token == 183)
            {
                // Token 183 needs a boxed Vector2. A Vector3 does not unbox to Vector2, even
                // though Unity converts between them implicitly when the value is not boxed.
                SoundFirePitch = (Vector2)nextValue;
            }
            else if (token == 184)
            {
                SoundFireReloadDelay = (float)nextValue;
            }
            else if (token == 185)
            {
                // Token 185 closes the high range, and the next test jumps to token 1. So tokens
                // 186 and above, 51 to 157, zero and negative values all fall through without a
                // match.
                MultifireSound = (bool)nextValue;
            }
            else if (token == 1)
            {
                ProjectileTapFiringRate = (float)nextValue;
            }
            else if (token == 2)
            {
                // Token 2 unboxes a float, so UpdateField(2, 1) with an int literal throws
                // InvalidCastException; UpdateField(2, 1f) succeeds.
                Autofire = (float)nextValue;
            }
            else if (token == 3)
            {
                AutofireDelay = (float)nextValue;
            }
            else if (token == 4)
            {
                ProjectileCount = (float)nextValue;
            }
            else if (token == 5)
            {
                ProjectileSpread = (float)nextValue;
            }
            else if (token == 6)
            {
                ProjectileMaxSpread = (float)nextValue;
            }
            else if (token == 7)
            {
                SpreadRiseValue = (float)nextValue;
            }
            else if (token == 8)
            {
                SpreadChillOut = (float)nextValue;
            }
            else if (token == 9)
            {
                RecoilRiseValue = (float)nextValue;
            }
            else if (token == 10)
            {
                RecoilMaxValue = (float)nextValue;
            }
            else if (token == 11)
            {
                ReloadTime = (float)nextValue;
            }
            else if (token == 12)
            {
                InstantReloadChance = (float)nextValue;
            }
            else if (token == 13)
            {
                AccumulationTime = (float)nextValue;
            }
            else if (token == 14)
            {
                AccumulationReleaseTime = (float)nextValue;
            }
            else if (token == 15)
            {
                AccumulationShotFull = (bool)nextValue;
            }
            else if (token == 16)
            {
                AccumulationSlowdown = (float)nextValue;
            }
            else if (token == 17)
            {
                // Token 17 is one of three int branches, along with 24 and 33. Each needs a boxed
                // int, not a float or a long.
                AccumulationAmmoSpend = (int)nextValue;
            }
            else if (token == 18)
            {
                AccumulationLockOnAccActivity = (bool)nextValue;
            }
            else if (token == 19)
            {
                AccumulationOffTime = (float)nextValue;
            }
            else if (token == 20)
            {
                AccumulationSolidAngleAiming = (float)nextValue;
            }
            else if (token == 21)
            {
                AccumulationSpreadStart = (float)nextValue;
            }
            else if (token == 22)
            {
                AccumulationSpreadEnd = (float)nextValue;
            }
            else if (token == 23)
            {
                ZoomFireDelay = (float)nextValue;
            }
            else if (token == 24)
            {
                MultishotMultiplier = (int)nextValue;
            }
            else if (token == 25)
            {
                ReloadingDuringAccumulation = (bool)nextValue;
            }
            else if (token == 26)
            {
                AccumulationResetAfterShot = (bool)nextValue;
            }
            else if (token == 27)
            {
                ProjectileFiringRate = (float)nextValue;
            }
            else if (token == 28)
            {
                // Token 28 is the only branch whose cast accepts null, which stores null in the
                // field. A non-string value throws InvalidCastException here.
                ProjectilePrefabName = (string)nextValue;
            }
            else if (token == 29)
            {
                Damage = (float)nextValue;
            }
            else if (token == 30)
            {
                DamageRadius = (float)nextValue;
            }
            else if (token == 31)
            {
                Range = (float)nextValue;
            }
            else if (token == 32)
            {
                DamageForce = (float)nextValue;
            }
            else if (token == 33)
            {
                ReloadTransferAmount = (int)nextValue;
            }
            else if (token == 34)
            {
                IsSingleShot = (bool)nextValue;
            }
            else if (token == 35)
            {
                UseSingleProjectile = (bool)nextValue;
            }
            else if (token == 36)
            {
                DisableCharacterScatterWalk = (bool)nextValue;
            }
            else if (token == 37)
            {
                DisableCharacterScatterRun = (bool)nextValue;
            }
            else if (token == 38)
            {
                DisableCharacterScatterAim = (bool)nextValue;
            }
            else if (token == 39)
            {
                weaponStartOffsetWalkScatter = (float)nextValue;
            }
            else if (token == 40)
            {
                weaponStartOffsetRunScatter = (float)nextValue;
            }
            else if (token == 41)
            {
                weaponMaxScatter = (float)nextValue;
            }
            else if (token == 42)
            {
                weaponMoveWalkScatterInc = (float)nextValue;
            }
            else if (token == 43)
            {
                weaponMoveScatterIncMovingFactor = (float)nextValue;
            }
            else if (token == 44)
            {
                weaponMoveRunScatterInc = (float)nextValue;
            }
            else if (token == 45)
            {
                weaponMoveScatterDesc = (float)nextValue;
            }
            else if (token == 46)
            {
                isMachineGun = (bool)nextValue;
            }
            else if (token == 47)
            {
                FireRateInc = (float)nextValue;
            }
            else if (token == 48)
            {
                FireRateDesc = (float)nextValue;
            }
            else if (token == 49)
            {
                FireRateMax = (float)nextValue;
            }
            else if (token == 50)
            {
                // Token 50 is the last test. Any token that gets past it matched no field, and the
                // method returns with nothing changed.
                Persist = (bool)nextValue;
            }
        }
    }
}
