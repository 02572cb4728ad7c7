/*
 * Maps seven component types to their preset classes and gives preset fields integer tokens.
 * CreateHelper takes a live component and returns a new preset of the matching class through that
 * class's Create method. ResolveType answers the same question from a Type alone, without creating
 * anything. Both methods match the same seven pairs by exact type equality, so they must be edited
 * together. The T constants are the tokens that a preset's UpdateField tests to decide which field
 * a new value goes into, as fp_FPWeaponMeleeAttackPreset does.
 */
using System;
using UnityEngine;

namespace GARDETOR.GOB.Codegen {
    /// <summary>
    /// Derives from VoodooPreset but holds no instance state: every member here is static or const,
    /// so the class works as a lookup table and not as a preset that gets serialized.
    /// fp_FPWeaponMeleeAttackPreset tests plain number literals rather than these names, for
    /// example 51 for DrawDebugObjects, which equals TDrawDebugObjects. Renumbering a constant here
    /// therefore does not move that preset's check, and the two must be changed together.
    /// </summary>
    public sealed class VoodooPresetHelper : VoodooPreset {
    //properties
        public const int TProjectileTapFiringRate = 1;
        /// <summary>
        /// Tokens run from 1 to 185 with no gaps or repeats, so each number names at most one
        /// field. A repeated value would make two fields collide in any UpdateField that tests it.
        /// </summary>
        public const int TAutofire = 2;
        public const int TAutofireDelay = 3;
        public const int TProjectileCount = 4;
        public const int TProjectileSpread = 5;
        public const int TProjectileMaxSpread = 6;
        public const int TSpreadRiseValue = 7;
        public const int TSpreadChillOut = 8;
        public const int TRecoilRiseValue = 9;
        public const int TRecoilMaxValue = 10;
        public const int TReloadTime = 11;
        public const int TInstantReloadChance = 12;
        public const int TAccumulationTime = 13;
        public const int TAccumulationReleaseTime = 14;
        public const int TAccumulationShotFull = 15;
        public const int TAccumulationSlowdown = 16;
        public const int TAccumulationAmmoSpend = 17;
        public const int TAccumulationLockOnAccActivity = 18;
        public const int TAccumulationOffTime = 19;
        public const int TAccumulationSolidAngleAiming = 20;
        public const int TAccumulationSpreadStart = 21;
        public const int TAccumulationSpreadEnd = 22;
        public const int TZoomFireDelay = 23;
        public const int TMultishotMultiplier = 24;
        public const int TReloadingDuringAccumulation = 25;
        public const int TAccumulationResetAfterShot = 26;
        public const int TProjectileFiringRate = 27;
        public const int TProjectilePrefabName = 28;
        public const int TDamage = 29;
        public const int TDamageRadius = 30;
        public const int TRange = 31;
        public const int TDamageForce = 32;
        public const int TReloadTransferAmount = 33;
        public const int TIsSingleShot = 34;
        public const int TUseSingleProjectile = 35;
        public const int TDisableCharacterScatterWalk = 36;
        public const int TDisableCharacterScatterRun = 37;
        public const int TDisableCharacterScatterAim = 38;
        public const int TweaponStartOffsetWalkScatter = 39;
        public const int TweaponStartOffsetRunScatter = 40;
        public const int TweaponMaxScatter = 41;
        public const int TweaponMoveWalkScatterInc = 42;
        public const int TweaponMoveScatterIncMovingFactor = 43;
        public const int TweaponMoveRunScatterInc = 44;
        public const int TweaponMoveScatterDesc = 45;
        public const int TisMachineGun = 46;
        public const int TFireRateInc = 47;
        public const int TFireRateDesc = 48;
        public const int TFireRateMax = 49;
        public const int TPersist = 50;
        /// <summary>
        /// Tokens 51 to 54 follow the weapon tokens 1 to 50. fp_FPWeaponMeleeAttackPreset accepts
        /// exactly tokens 1 through 54 and ignores every other value, including the mouse, camera
        /// and motor tokens further down.
        /// </summary>
        public const int TDrawDebugObjects = 51;
        public const int TSparkFactor = 52;
        public const int TSoundSwingPitch = 53;
        public const int TSoundImpactPitch = 54;
        public const int TMouseSensitivity = 55;
        public const int TMouseSmoothSteps = 56;
        public const int TMouseSmoothWeight = 57;
        public const int TMouseAcceleration = 58;
        public const int TMouseAccelerationThreshold = 59;
        public const int TMouseAccelerationForce = 60;
        public const int TRenderingFieldOfView = 61;
        public const int TRenderingZoomDamping = 62;
        public const int TPositionOffset = 63;
        public const int TPositionGroundLimit = 64;
        public const int TPositionSpringStiffness = 65;
        public const int TPositionSpringDamping = 66;
        public const int TPositionSpring2Stiffness = 67;
        public const int TPositionSpring2Damping = 68;
        public const int TPositionKneeling = 69;
        public const int TPositionKneelingSoftness = 70;
        public const int TPositionEarthQuakeFactor = 71;
        public const int TRotationPitchLimit = 72;
        public const int TRotationYawLimit = 73;
        public const int TRotationSpringStiffness = 74;
        public const int TRotationSpringDamping = 75;
        public const int TRotationKneeling = 76;
        public const int TRotationKneelingSoftness = 77;
        public const int TRotationStrafeRoll = 78;
        public const int TRotationEarthQuakeFactor = 79;
        public const int TShakeSpeed = 80;
        public const int TShakeAmplitude = 81;
        public const int TBobRate = 82;
        public const int TBobAmplitude = 83;
        public const int TBobInputVelocityScale = 84;
        public const int TBobMaxInputVelocity = 85;
        public const int TBobRequireGroundContact = 86;
        public const int TBobStepThreshold = 87;
        public const int THeadImpactMultiplier = 88;
        public const int TAttackRecoil = 89;
        public const int TMotorAcceleration = 90;
        public const int TMotorDamping = 91;
        public const int TWeightModifier = 92;
        public const int TMotorBackwardsSpeed = 93;
        public const int TMotorAirSpeed = 94;
        public const int TMotorSlopeSpeedUp = 95;
        public const int TMotorSlopeSpeedDown = 96;
        public const int TMotorMaxSpeed = 97;
        public const int TInfoActualSpeed = 98;
        public const int TMotorFreeFly = 99;
        public const int TMaxJumpsForSpeedUp = 100;
        public const int TOneJumpSpeedUpValue = 101;
        public const int TMaxWalkTimeOut = 102;
        public const int TMotorJumpForce = 103;
        public const int TMotorJumpForceDamping = 104;
        public const int TMotorJumpForceHold = 105;
        public const int TMotorJumpForceHoldDamping = 106;
        public const int TPhysicsForceDamping = 107;
        public const int TPhysicsPushForce = 108;
        public const int TPhysicsGravityModifier = 109;
        public const int TPhysicsSlopeSlideLimit = 110;
        public const int TPhysicsSlopeSlidiness = 111;
        public const int TPhysicsWallBounce = 112;
        public const int TPhysicsWallFriction = 113;
        public const int TPhysicsHasCollisionTrigger = 114;
        public const int TScatterInc = 115;
        public const int TScatterMax = 116;
        public const int TScatterChillout = 117;
        public const int TMinSpeedForScatter = 118;
        public const int TStaminaMax = 119;
        public const int TStaminaRegenerationSpeed = 120;
        public const int TStaminaMoveCost = 121;
        public const int TSlowDownOnPlayerCollideCoeff = 122;
        public const int TRenderingClippingPlanes = 123;
        public const int TRenderingZScale = 124;
        public const int TPositionFallRetract = 125;
        public const int TPositionPivotSpringStiffness = 126;
        public const int TPositionPivotSpringDamping = 127;
        public const int TPositionWalkSlide = 128;
        public const int TPositionPivot = 129;
        public const int TRotationPivot = 130;
        public const int TPositionInputVelocityScale = 131;
        public const int TPositionMaxInputVelocity = 132;
        public const int TRotationOffset = 133;
        public const int TRotationPivotSpringStiffness = 134;
        public const int TRotationPivotSpringDamping = 135;
        public const int TRotationSpring2Stiffness = 136;
        public const int TRotationSpring2Damping = 137;
        public const int TRotationLookSway = 138;
        public const int TRotationStrafeSway = 139;
        public const int TRotationFallSway = 140;
        public const int TRotationSlopeSway = 141;
        public const int TRotationInputVelocityScale = 142;
        public const int TRotationMaxInputVelocity = 143;
        public const int TRetractionDistance = 144;
        public const int TRetractionOffset = 145;
        public const int TRetractionRelaxSpeed = 146;
        public const int TStepPositionForce = 147;
        public const int TStepRotationForce = 148;
        public const int TStepSoftness = 149;
        public const int TStepMinVelocity = 150;
        public const int TStepPositionBalance = 151;
        public const int TStepRotationBalance = 152;
        public const int TStepForceScale = 153;
        public const int TAmbientInterval = 154;
        public const int TPositionExitOffset = 155;
        public const int TRotationExitOffset = 156;
        public const int TIgnoreSwaying = 157;
        public const int TMotionPositionRecoil = 158;
        public const int TMotionRotationRecoil = 159;
        public const int TMotionRotationRecoilDeadZone = 160;
        public const int TMotionRotationRecoilCameraFactor = 161;
        public const int TMotionPositionRecoilCameraFactor = 162;
        public const int TMotionPositionReset = 163;
        public const int TMotionRotationReset = 164;
        public const int TMotionPositionPause = 165;
        public const int TMotionRotationPause = 166;
        public const int TMotionDryFireRecoil = 167;
        public const int TMotionRecoilDelay = 168;
        public const int TFireReloadDuration = 169;
        public const int TProjectileScale = 170;
        public const int TProjectileSpawnDelay = 171;
        public const int TMuzzleFlashPosition = 172;
        public const int TMuzzleFlashScale = 173;
        public const int TMuzzleFlashFadeSpeed = 174;
        public const int TMuzzleFlashDelay = 175;
        public const int TShellScale = 176;
        public const int TShellEjectDirection = 177;
        public const int TShellEjectPosition = 178;
        public const int TShellEjectVelocity = 179;
        public const int TShellEjectDelay = 180;
        public const int TShellEjectSpin = 181;
        public const int TSoundFireDelay = 182;
        public const int TSoundFirePitch = 183;
        public const int TSoundFireReloadDelay = 184;
        /// <summary>
        /// 185 is the highest token. A new field takes the next unused number, so existing tokens
        /// keep the field they already name.
        /// </summary>
        public const int TMultifireSound = 185;
        
        /// <summary>
        /// Builds a preset for the concrete runtime type of component. The match uses exact
        /// GetType() equality, so a subclass of one of these types, say of vp_FPWeapon, falls
        /// through every check and gets null, just like an unrelated component, and the caller must
        /// handle that null. A null component throws NullReferenceException at the first GetType()
        /// call. For fp_FPWeaponMeleeAttack, the returned preset holds only default field values
        /// until its Serialize is called with the component.
        /// </summary>
        public static VoodooPreset CreateHelper(Component component) {
            // Every test is exact equality, so at most one branch can match, and the order of the
            // checks does not change the result.
            if (component.GetType() == typeof(vp_FPPistolBarrage)) {
                return vp_FPPistolBarragePreset.Create();
            }
            if (component.GetType() == typeof(fp_FPWeaponMeleeAttack)) {
                return fp_FPWeaponMeleeAttackPreset.Create();
            }
            if (component.GetType() == typeof(vp_FPCamera)) {
                return vp_FPCameraPreset.Create();
            }
            if (component.GetType() == typeof(vp_FPController)) {
                return vp_FPControllerPreset.Create();
            }
            if (component.GetType() == typeof(vp_FPWeapon)) {
                return vp_FPWeaponPreset.Create();
            }
            if (component.GetType() == typeof(vp_FPWeaponAuxiliaryAttack)) {
                return vp_FPWeaponAuxiliaryAttackPreset.Create();
            }
            if (component.GetType() == typeof(vp_FPWeaponShooter)) {
                return vp_FPWeaponShooterPreset.Create();
            }
            // Reached for any type outside the seven listed pairs.
            return null;
        }

        /// <summary>
        /// Type-level twin of CreateHelper: it returns the preset class for componentType without
        /// creating an instance, or null when there is no exact match. Unlike CreateHelper, a null
        /// argument does not throw; every comparison is false and null comes back. Example:
        /// typeof(vp_FPCamera) yields typeof(vp_FPCameraPreset), the same class whose Create
        /// CreateHelper calls for a vp_FPCamera component.
        /// </summary>
        public static Type ResolveType(Type componentType) {
            if (componentType == typeof(vp_FPPistolBarrage)) {
                return typeof(vp_FPPistolBarragePreset);
            }
            if (componentType == typeof(fp_FPWeaponMeleeAttack)) {
                return typeof(fp_FPWeaponMeleeAttackPreset);
            }
            if (componentType == typeof(vp_FPCamera)) {
                return typeof(vp_FPCameraPreset);
            }
            if (componentType == typeof(vp_FPController)) {
                return typeof(vp_FPControllerPreset);
            }
            if (componentType == typeof(vp_FPWeapon)) {
                return typeof(vp_FPWeaponPreset);
            }
            if (componentType == typeof(vp_FPWeaponAuxiliaryAttack)) {
                return typeof(vp_FPWeaponAuxiliaryAttackPreset);
            }
            if (componentType == typeof(vp_FPWeaponShooter)) {
                return typeof(vp_FPWeaponShooterPreset);
            }
            // Keep this list and the one in CreateHelper identical. A pair present in only one of
            // them makes the type lookup and the instance factory disagree about which preset
            // belongs to a component.
            return null;
        }
    }
}
