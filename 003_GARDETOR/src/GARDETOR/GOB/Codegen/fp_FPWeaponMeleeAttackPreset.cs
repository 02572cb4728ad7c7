/*
 * Captures every tunable value of an fp_FPWeaponMeleeAttack component in a preset object and
 * writes it back. Serialize copies each of the 54 values from the component into the matching
 * public field, and Deserialize copies them the other way. The Component overloads cast their
 * argument and forward to these, so callers holding only a base reference can use them.
 * UpdateField changes one stored field at a time, chosen by the tokens VoodooPresetHelper defines,
 * and leaves the component untouched until Deserialize runs. Create makes the instance that
 * VoodooPresetHelper.CreateHelper returns for this component type.
 */
using UnityEngine;

namespace GARDETOR.GOB.Codegen {
    /// <summary>
    /// CreateAssetMenu lets the Unity editor create this preset as an asset under the Weapon Preset
    /// menu. Each public field has the same name as a member of fp_FPWeaponMeleeAttack. Its type
    /// must stay assignable in both directions, because Serialize and Deserialize assign directly
    /// with no conversion.
    /// </summary>
    [CreateAssetMenu(menuName = "Weapon Preset/fp_FPWeaponMeleeAttackPreset")]
    public sealed class fp_FPWeaponMeleeAttackPreset : VoodooPreset {
    //properties
        public bool DrawDebugObjects;
        public float SparkFactor;
        /// <summary>
        /// Vector2 is a struct, so each assignment in Serialize and Deserialize copies the value.
        /// Changing the preset's vector later does not change the component's, and the other way
        /// round.
        /// </summary>
        public Vector2 SoundSwingPitch;
        public Vector2 SoundImpactPitch;
        public float ProjectileTapFiringRate;
        /// <summary>
        /// Autofire and ProjectileCount are stored as float, while AccumulationAmmoSpend,
        /// MultishotMultiplier and ReloadTransferAmount are int. UpdateField unboxes each token's
        /// value to exactly this declared type, so the caller must box that same type.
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
        /// The only reference-typed field. Copying it shares the same immutable string. It may be
        /// null, and both copy directions and UpdateField token 28 pass a null through unchanged.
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
        /// Token 50. Adding a field after it means adding a line to Serialize, Deserialize and
        /// UpdateField, and a new token constant in VoodooPresetHelper.
        /// </summary>
        public bool Persist;
        
    //serialize
        public void Serialize( fp_FPWeaponMeleeAttack component ) {
            // Each line is an independent assignment, so their order has no effect on the result.
            // A field left out of this method keeps whatever value the preset held before; on a
            // preset fresh from Create that is its default.
            DrawDebugObjects = component.DrawDebugObjects;
            SparkFactor = component.SparkFactor;
            SoundSwingPitch = component.SoundSwingPitch;
            SoundImpactPitch = component.SoundImpactPitch;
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
        /// Entry point for callers holding only a Component reference. The cast throws
        /// InvalidCastException when component is any other type. A null component passes the cast
        /// and then fails with NullReferenceException on the first member read in the typed
        /// overload.
        /// </summary>
        public override void Serialize(Component component) {
            Serialize((fp_FPWeaponMeleeAttack)component);
        }
    
    //deserialize
        public void Deserialize( fp_FPWeaponMeleeAttack component ) {
            // Mirror of the typed Serialize: the same 54 assignments with source and target
            // swapped. Calling Serialize on one component and then Deserialize on another copies
            // all of these values across. A value changed through UpdateField reaches a component
            // only through this method.
            component.DrawDebugObjects = DrawDebugObjects;
            component.SparkFactor = SparkFactor;
            component.SoundSwingPitch = SoundSwingPitch;
            component.SoundImpactPitch = SoundImpactPitch;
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
            component.Persist = Persist;
        }
        /// <summary>
        /// Same cast rule as the Component overload of Serialize: a component of another type
        /// throws InvalidCastException, and null fails on the first assignment.
        /// </summary>
        public override void Deserialize(Component component) {
            Deserialize((fp_FPWeaponMeleeAttack)component);
        }

        /// <summary>
        /// Returns a new instance whose fields hold C# defaults, since none has an initializer:
        /// false, 0, zero vectors and a null ProjectilePrefabName. The cast back to this class
        /// matches the exact type passed to CreateInstance.
        /// </summary>
        public static fp_FPWeaponMeleeAttackPreset Create() {
            return (fp_FPWeaponMeleeAttackPreset) CreateInstance(typeof(fp_FPWeaponMeleeAttackPreset));
        }

        /// <summary>
        /// Sets the single field that token names and returns at once, so at most one field changes
        /// per call. Tokens outside 1 to 54 match no branch and are ignored with no error. The
        /// value is unboxed, which needs the exact type. For token 52 (SparkFactor) a boxed 0.5f
        /// works, but a boxed int 1 or double 0.5 throws InvalidCastException instead of
        /// converting. A null nextValue throws NullReferenceException for every token except 28.
        /// </summary>
        public override void UpdateField(int token, object nextValue) {
            // Tokens 51 to 54 are checked first and 1 to 50 after. Each test is equality on a
            // distinct number, so this order changes only how many comparisons run before a match,
            // not which field is set.
            if (token == 51) {
                DrawDebugObjects = (bool) nextValue;
                return;
            }

            if (token == 52) {
                SparkFactor = (float) nextValue;
                return;
            }

            // Token 53 expects a boxed Vector2. A boxed Vector3 does not unbox to Vector2 and
            // throws.
            if (token == 53) {
                SoundSwingPitch = (Vector2) nextValue;
                return;
            }

            if (token == 54) {
                SoundImpactPitch = (Vector2) nextValue;
                return;
            }

            // Tokens 1 to 50 follow in ascending order and match VoodooPresetHelper's constants:
            // for example, 1 is TProjectileTapFiringRate and 50 is TPersist.
            if (token == 1) {
                ProjectileTapFiringRate = (float) nextValue;
                return;
            }

            if (token == 2) {
                Autofire = (float) nextValue;
                return;
            }

            if (token == 3) {
                AutofireDelay = (float) nextValue;
                return;
            }

            if (token == 4) {
                ProjectileCount = (float) nextValue;
                return;
            }

            if (token == 5) {
                ProjectileSpread = (float) nextValue;
                return;
            }

            if (token == 6) {
                ProjectileMaxSpread = (float) nextValue;
                return;
            }

            if (token == 7) {
                SpreadRiseValue = (float) nextValue;
                return;
            }

            if (token == 8) {
                SpreadChillOut = (float) nextValue;
                return;
            }

            if (token == 9) {
                RecoilRiseValue = (float) nextValue;
                return;
            }

            if (token == 10) {
                RecoilMaxValue = (float) nextValue;
                return;
            }

            if (token == 11) {
                ReloadTime = (float) nextValue;
                return;
            }

            if (token == 12) {
                InstantReloadChance = (float) nextValue;
                return;
            }

            if (token == 13) {
                AccumulationTime = (float) nextValue;
                return;
            }

            if (token == 14) {
                AccumulationReleaseTime = (float) nextValue;
                return;
            }

            if (token == 15) {
                AccumulationShotFull = (bool) nextValue;
                return;
            }

            if (token == 16) {
                AccumulationSlowdown = (float) nextValue;
                return;
            }

            // One of three int-typed tokens, with 24 and 33. Here a boxed 2 works, but a boxed 2f
            // throws InvalidCastException.
            if (token == 17) {
                AccumulationAmmoSpend = (int) nextValue;
                return;
            }

            if (token == 18) {
                AccumulationLockOnAccActivity = (bool) nextValue;
                return;
            }

            if (token == 19) {
                AccumulationOffTime = (float) nextValue;
                return;
            }

            if (token == 20) {
                AccumulationSolidAngleAiming = (float) nextValue;
                return;
            }

            if (token == 21) {
                AccumulationSpreadStart = (float) nextValue;
                return;
            }

            if (token == 22) {
                AccumulationSpreadEnd = (float) nextValue;
                return;
            }

            if (token == 23) {
                ZoomFireDelay = (float) nextValue;
                return;
            }

            if (token == 24) {
                MultishotMultiplier = (int) nextValue;
                return;
            }

            if (token == 25) {
                ReloadingDuringAccumulation = (bool) nextValue;
                return;
            }

            if (token == 26) {
                AccumulationResetAfterShot = (bool) nextValue;
                return;
            }

            if (token == 27) {
                ProjectileFiringRate = (float) nextValue;
                return;
            }

            // Token 28 is the only reference cast, so a null value is stored as null instead of
            // throwing. A value of any other type still throws InvalidCastException.
            if (token == 28) {
                ProjectilePrefabName = (string) nextValue;
                return;
            }

            if (token == 29) {
                Damage = (float) nextValue;
                return;
            }

            if (token == 30) {
                DamageRadius = (float) nextValue;
                return;
            }

            if (token == 31) {
                Range = (float) nextValue;
                return;
            }

            if (token == 32) {
                DamageForce = (float) nextValue;
                return;
            }

            if (token == 33) {
                ReloadTransferAmount = (int) nextValue;
                return;
            }

            if (token == 34) {
                IsSingleShot = (bool) nextValue;
                return;
            }

            if (token == 35) {
                UseSingleProjectile = (bool) nextValue;
                return;
            }

            if (token == 36) {
                DisableCharacterScatterWalk = (bool) nextValue;
                return;
            }

            if (token == 37) {
                DisableCharacterScatterRun = (bool) nextValue;
                return;
            }

            if (token == 38) {
                DisableCharacterScatterAim = (bool) nextValue;
                return;
            }

            if (token == 39) {
                weaponStartOffsetWalkScatter = (float) nextValue;
                return;
            }

            if (token == 40) {
                weaponStartOffsetRunScatter = (float) nextValue;
                return;
            }

            if (token == 41) {
                weaponMaxScatter = (float) nextValue;
                return;
            }

            if (token == 42) {
                weaponMoveWalkScatterInc = (float) nextValue;
                return;
            }

            if (token == 43) {
                weaponMoveScatterIncMovingFactor = (float) nextValue;
                return;
            }

            if (token == 44) {
                weaponMoveRunScatterInc = (float) nextValue;
                return;
            }

            if (token == 45) {
                weaponMoveScatterDesc = (float) nextValue;
                return;
            }

            if (token == 46) {
                isMachineGun = (bool) nextValue;
                return;
            }

            if (token == 47) {
                FireRateInc = (float) nextValue;
                return;
            }

            if (token == 48) {
                FireRateDesc = (float) nextValue;
                return;
            }

            if (token == 49) {
                FireRateMax = (float) nextValue;
                return;
            }

            // Last branch. Any token not matched above falls out of the method and leaves the
            // preset as it was.
            if (token == 50) {
                Persist = (bool) nextValue;
                return;
            }
        }
    }
}
