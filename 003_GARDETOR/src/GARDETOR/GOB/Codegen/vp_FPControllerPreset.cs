/*
 * Keeps a copy of the tunable members of a vp_FPController in a ScriptableObject asset. Serialize
 * pulls each member from a live controller, Deserialize pushes the stored values back, and
 * UpdateField changes a single stored field, picked by an integer token, while leaving components
 * alone. The overrides that take a Component cast it to vp_FPController, so code working through
 * the VoodooPreset base reaches the typed copies. All fields are value types, so after a copy the
 * preset and the controller can be changed independently.
 */
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// Stores serializable parameters of vp_FPController.
    /// </summary>
    [CreateAssetMenu(menuName = "Weapon Preset/vp_FPControllerPreset")]
    public sealed class vp_FPControllerPreset : VoodooPreset
    {
        /// <summary>
        /// Each public field matches a vp_FPController member of the same name and type, and Unity
        /// serializes it into the asset. A field left out of any of the three methods silently
        /// stops round-tripping.
        /// </summary>
        public float MotorAcceleration;
        public float MotorDamping;
        public float WeightModifier;
        public float MotorBackwardsSpeed;
        public float MotorAirSpeed;
        public float MotorSlopeSpeedUp;
        public float MotorSlopeSpeedDown;
        public float MotorMaxSpeed;
        /// <summary>
        /// InfoActualSpeed is captured and restored like the tunable values, so Deserialize
        /// overwrites the controller's member with whatever Serialize last read.
        /// </summary>
        public float InfoActualSpeed;
        public bool MotorFreeFly;
        /// <summary>
        /// The only int field here; UpdateField unboxes it as int, so passing a boxed float for its
        /// token throws InvalidCastException.
        /// </summary>
        public int MaxJumpsForSpeedUp;
        public float OneJumpSpeedUpValue;
        public float MaxWalkTimeOut;
        public float MotorJumpForce;
        public float MotorJumpForceDamping;
        public float MotorJumpForceHold;
        public float MotorJumpForceHoldDamping;
        public float PhysicsForceDamping;
        public float PhysicsPushForce;
        public float PhysicsGravityModifier;
        public float PhysicsSlopeSlideLimit;
        public float PhysicsSlopeSlidiness;
        public float PhysicsWallBounce;
        public float PhysicsWallFriction;
        public bool PhysicsHasCollisionTrigger;
        public float ScatterInc;
        public float ScatterMax;
        public float ScatterChillout;
        public float MinSpeedForScatter;
        /// <summary>
        /// InstantReloadChance uses token 12 in UpdateField, which sits outside the 90 to 122 run
        /// of its neighbours.
        /// </summary>
        public float InstantReloadChance;
        public float StaminaMax;
        public float StaminaRegenerationSpeed;
        public float StaminaMoveCost;
        public float SlowDownOnPlayerCollideCoeff;
        /// <summary>
        /// Persist uses token 50, the same value the camera preset uses for its Persist field.
        /// </summary>
        public bool Persist;

        /// <summary>
        /// Overwrites every field with the controller's current values. A null component throws on
        /// the first read, before any field is changed, so a failed call leaves the preset as it
        /// was.
        /// </summary>
        public void Serialize(vp_FPController component)
        {
            MotorAcceleration = component.MotorAcceleration;
            MotorDamping = component.MotorDamping;
            WeightModifier = component.WeightModifier;
            MotorBackwardsSpeed = component.MotorBackwardsSpeed;
            MotorAirSpeed = component.MotorAirSpeed;
            MotorSlopeSpeedUp = component.MotorSlopeSpeedUp;
            MotorSlopeSpeedDown = component.MotorSlopeSpeedDown;
            MotorMaxSpeed = component.MotorMaxSpeed;
            InfoActualSpeed = component.InfoActualSpeed;
            MotorFreeFly = component.MotorFreeFly;
            MaxJumpsForSpeedUp = component.MaxJumpsForSpeedUp;
            OneJumpSpeedUpValue = component.OneJumpSpeedUpValue;
            MaxWalkTimeOut = component.MaxWalkTimeOut;
            MotorJumpForce = component.MotorJumpForce;
            MotorJumpForceDamping = component.MotorJumpForceDamping;
            MotorJumpForceHold = component.MotorJumpForceHold;
            MotorJumpForceHoldDamping = component.MotorJumpForceHoldDamping;
            PhysicsForceDamping = component.PhysicsForceDamping;
            PhysicsPushForce = component.PhysicsPushForce;
            PhysicsGravityModifier = component.PhysicsGravityModifier;
            PhysicsSlopeSlideLimit = component.PhysicsSlopeSlideLimit;
            PhysicsSlopeSlidiness = component.PhysicsSlopeSlidiness;
            PhysicsWallBounce = component.PhysicsWallBounce;
            PhysicsWallFriction = component.PhysicsWallFriction;
            PhysicsHasCollisionTrigger = component.PhysicsHasCollisionTrigger;
            ScatterInc = component.ScatterInc;
            ScatterMax = component.ScatterMax;
            ScatterChillout = component.ScatterChillout;
            MinSpeedForScatter = component.MinSpeedForScatter;
            InstantReloadChance = component.InstantReloadChance;
            StaminaMax = component.StaminaMax;
            StaminaRegenerationSpeed = component.StaminaRegenerationSpeed;
            StaminaMoveCost = component.StaminaMoveCost;
            SlowDownOnPlayerCollideCoeff = component.SlowDownOnPlayerCollideCoeff;
            Persist = component.Persist;
        }

        /// <summary>
        /// Lets callers holding only a Component capture values. The explicit cast throws
        /// InvalidCastException for any other component type, and a null reference passes the cast
        /// and then fails in the typed overload.
        /// </summary>
        public override void Serialize(Component component)
        {
            Serialize((vp_FPController) component);
        }

        /// <summary>
        /// Pushes the stored values onto the controller in declaration order. Called on a preset
        /// from Create with no prior capture or update, it sets every float to 0, including
        /// MotorMaxSpeed and StaminaMax, and clears every bool.
        /// </summary>
        public void Deserialize(vp_FPController component)
        {
            component.MotorAcceleration = MotorAcceleration;
            component.MotorDamping = MotorDamping;
            component.WeightModifier = WeightModifier;
            component.MotorBackwardsSpeed = MotorBackwardsSpeed;
            component.MotorAirSpeed = MotorAirSpeed;
            component.MotorSlopeSpeedUp = MotorSlopeSpeedUp;
            component.MotorSlopeSpeedDown = MotorSlopeSpeedDown;
            component.MotorMaxSpeed = MotorMaxSpeed;
            component.InfoActualSpeed = InfoActualSpeed;
            component.MotorFreeFly = MotorFreeFly;
            component.MaxJumpsForSpeedUp = MaxJumpsForSpeedUp;
            component.OneJumpSpeedUpValue = OneJumpSpeedUpValue;
            component.MaxWalkTimeOut = MaxWalkTimeOut;
            component.MotorJumpForce = MotorJumpForce;
            component.MotorJumpForceDamping = MotorJumpForceDamping;
            component.MotorJumpForceHold = MotorJumpForceHold;
            component.MotorJumpForceHoldDamping = MotorJumpForceHoldDamping;
            component.PhysicsForceDamping = PhysicsForceDamping;
            component.PhysicsPushForce = PhysicsPushForce;
            component.PhysicsGravityModifier = PhysicsGravityModifier;
            component.PhysicsSlopeSlideLimit = PhysicsSlopeSlideLimit;
            component.PhysicsSlopeSlidiness = PhysicsSlopeSlidiness;
            component.PhysicsWallBounce = PhysicsWallBounce;
            component.PhysicsWallFriction = PhysicsWallFriction;
            component.PhysicsHasCollisionTrigger = PhysicsHasCollisionTrigger;
            component.ScatterInc = ScatterInc;
            component.ScatterMax = ScatterMax;
            component.ScatterChillout = ScatterChillout;
            component.MinSpeedForScatter = MinSpeedForScatter;
            component.InstantReloadChance = InstantReloadChance;
            component.StaminaMax = StaminaMax;
            component.StaminaRegenerationSpeed = StaminaRegenerationSpeed;
            component.StaminaMoveCost = StaminaMoveCost;
            component.SlowDownOnPlayerCollideCoeff = SlowDownOnPlayerCollideCoeff;
            component.Persist = Persist;
        }

        /// <summary>
        /// The cast runs first, so a component of the wrong type throws InvalidCastException before
        /// anything is written.
        /// </summary>
        public override void Deserialize(Component component)
        {
            Deserialize((vp_FPController) component);
        }

        /// <summary>
        /// Builds an in-memory instance through CreateInstance, the way Unity expects
        /// ScriptableObjects to be made. Its fields start at their defaults until Serialize or
        /// UpdateField fills them.
        /// </summary>
        public static vp_FPControllerPreset Create()
        {
            return (vp_FPControllerPreset) ScriptableObject.CreateInstance(typeof(vp_FPControllerPreset));
        }

        /// <summary>
        /// Replaces one stored field. An unknown token falls through the switch and changes
        /// nothing, and the controller only sees the new value after Deserialize.
        /// </summary>
        public override void UpdateField(int token, object nextValue)
        {
            // Each case unboxes nextValue to the field's exact type. UpdateField(97, 7.5f) sets
            // MotorMaxSpeed to 7.5, but UpdateField(97, 7.5) passes a boxed double and throws
            // InvalidCastException. UpdateField(100, 3f) also throws, because MaxJumpsForSpeedUp
            // is an int.
            switch (token)
            {
                // From 90 the tokens follow the field order, skipping InstantReloadChance.
                // MinSpeedForScatter, index 28, is 118, and StaminaMax, the field after
                // InstantReloadChance, continues at 119.
                case 90:
                    MotorAcceleration = (float) nextValue;
                    break;
                case 91:
                    MotorDamping = (float) nextValue;
                    break;
                case 92:
                    WeightModifier = (float) nextValue;
                    break;
                case 93:
                    MotorBackwardsSpeed = (float) nextValue;
                    break;
                case 94:
                    MotorAirSpeed = (float) nextValue;
                    break;
                case 95:
                    MotorSlopeSpeedUp = (float) nextValue;
                    break;
                case 96:
                    MotorSlopeSpeedDown = (float) nextValue;
                    break;
                case 97:
                    MotorMaxSpeed = (float) nextValue;
                    break;
                case 98:
                    InfoActualSpeed = (float) nextValue;
                    break;
                case 99:
                    MotorFreeFly = (bool) nextValue;
                    break;
                case 100:
                    MaxJumpsForSpeedUp = (int) nextValue;
                    break;
                case 101:
                    OneJumpSpeedUpValue = (float) nextValue;
                    break;
                case 102:
                    MaxWalkTimeOut = (float) nextValue;
                    break;
                case 103:
                    MotorJumpForce = (float) nextValue;
                    break;
                case 104:
                    MotorJumpForceDamping = (float) nextValue;
                    break;
                case 105:
                    MotorJumpForceHold = (float) nextValue;
                    break;
                case 106:
                    MotorJumpForceHoldDamping = (float) nextValue;
                    break;
                case 107:
                    PhysicsForceDamping = (float) nextValue;
                    break;
                case 108:
                    PhysicsPushForce = (float) nextValue;
                    break;
                case 109:
                    PhysicsGravityModifier = (float) nextValue;
                    break;
                case 110:
                    PhysicsSlopeSlideLimit = (float) nextValue;
                    break;
                case 111:
                    PhysicsSlopeSlidiness = (float) nextValue;
                    break;
                case 112:
                    PhysicsWallBounce = (float) nextValue;
                    break;
                case 113:
                    PhysicsWallFriction = (float) nextValue;
                    break;
                case 114:
                    PhysicsHasCollisionTrigger = (bool) nextValue;
                    break;
                case 115:
                    ScatterInc = (float) nextValue;
                    break;
                case 116:
                    ScatterMax = (float) nextValue;
                    break;
                case 117:
                    ScatterChillout = (float) nextValue;
                    break;
                case 118:
                    MinSpeedForScatter = (float) nextValue;
                    break;
                // Token 12 appears out of numeric order, but switch cases are matched by value, so
                // where a case sits in the list has no effect on which one runs.
                case 12:
                    InstantReloadChance = (float) nextValue;
                    break;
                case 119:
                    StaminaMax = (float) nextValue;
                    break;
                case 120:
                    StaminaRegenerationSpeed = (float) nextValue;
                    break;
                case 121:
                    StaminaMoveCost = (float) nextValue;
                    break;
                case 122:
                    SlowDownOnPlayerCollideCoeff = (float) nextValue;
                    break;
                // Persist comes last and uses token 50; with every other token matched above, this
                // is the only case that sets it.
                case 50:
                    Persist = (bool) nextValue;
                    break;
            }
        }
    }
}
