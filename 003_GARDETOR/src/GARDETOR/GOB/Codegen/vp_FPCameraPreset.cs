/*
 * Holds a copy of every tunable member of a vp_FPCamera in a ScriptableObject asset and moves
 * those values in either direction. Serialize reads each listed member from a live camera into the
 * matching field. Deserialize writes the fields back onto a camera. UpdateField changes one stored
 * field, chosen by an integer token, without touching any component. The overrides that take a
 * plain Component cast it and forward to the typed versions, so code that holds only the
 * VoodooPreset base can still reach them. Every field is a value type, so after either copy the
 * preset and the camera can change independently.
 */
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// Stores serializable parameters of vp_FPCamera.
    /// </summary>
    [CreateAssetMenu(menuName = "Weapon Preset/vp_FPCameraPreset")]
    public sealed class vp_FPCameraPreset : VoodooPreset
    {
        /// <summary>
        /// Each public field mirrors the vp_FPCamera member with the same name and type, and Unity
        /// serializes it into the asset. A field must appear in Serialize, Deserialize and
        /// UpdateField to round-trip; one left out of any of them is silently not carried across.
        /// </summary>
        public Vector2 MouseSensitivity;
        /// <summary>
        /// Stored as int, so UpdateField needs a boxed int for this field's token; a boxed float
        /// for the same token throws InvalidCastException.
        /// </summary>
        public int MouseSmoothSteps;
        public float MouseSmoothWeight;
        public bool MouseAcceleration;
        public float MouseAccelerationThreshold;
        public float MouseAccelerationForce;
        public float RenderingFieldOfView;
        public float RenderingZoomDamping;
        public Vector3 PositionOffset;
        public float PositionGroundLimit;
        public float PositionSpringStiffness;
        public float PositionSpringDamping;
        public float PositionSpring2Stiffness;
        public float PositionSpring2Damping;
        public float PositionKneeling;
        public int PositionKneelingSoftness;
        public float PositionEarthQuakeFactor;
        public Vector2 RotationPitchLimit;
        public Vector2 RotationYawLimit;
        public float RotationSpringStiffness;
        public float RotationSpringDamping;
        public float RotationKneeling;
        public int RotationKneelingSoftness;
        public float RotationStrafeRoll;
        public float RotationEarthQuakeFactor;
        public float ShakeSpeed;
        public Vector3 ShakeAmplitude;
        /// <summary>
        /// BobRate and BobAmplitude are four-component vectors, copied whole, and UpdateField
        /// accepts them only as boxed Vector4 values.
        /// </summary>
        public Vector4 BobRate;
        public Vector4 BobAmplitude;
        public float BobInputVelocityScale;
        public float BobMaxInputVelocity;
        public bool BobRequireGroundContact;
        public float BobStepThreshold;
        public float HeadImpactMultiplier;
        public Vector2 AttackRecoil;
        /// <summary>
        /// Persist is copied like the other fields, but its UpdateField token is 50, outside the 55
        /// to 89 run that the other camera fields use.
        /// </summary>
        public bool Persist;

        /// <summary>
        /// Copies every camera member into this preset, overwriting whatever the asset held before.
        /// A null component throws NullReferenceException on the first read, before any field is
        /// assigned, so a failed call leaves the preset unchanged.
        /// </summary>
        public void Serialize(vp_FPCamera component)
        {
            MouseSensitivity = component.MouseSensitivity;
            MouseSmoothSteps = component.MouseSmoothSteps;
            MouseSmoothWeight = component.MouseSmoothWeight;
            MouseAcceleration = component.MouseAcceleration;
            MouseAccelerationThreshold = component.MouseAccelerationThreshold;
            MouseAccelerationForce = component.MouseAccelerationForce;
            RenderingFieldOfView = component.RenderingFieldOfView;
            RenderingZoomDamping = component.RenderingZoomDamping;
            PositionOffset = component.PositionOffset;
            PositionGroundLimit = component.PositionGroundLimit;
            PositionSpringStiffness = component.PositionSpringStiffness;
            PositionSpringDamping = component.PositionSpringDamping;
            PositionSpring2Stiffness = component.PositionSpring2Stiffness;
            PositionSpring2Damping = component.PositionSpring2Damping;
            PositionKneeling = component.PositionKneeling;
            PositionKneelingSoftness = component.PositionKneelingSoftness;
            PositionEarthQuakeFactor = component.PositionEarthQuakeFactor;
            RotationPitchLimit = component.RotationPitchLimit;
            RotationYawLimit = component.RotationYawLimit;
            RotationSpringStiffness = component.RotationSpringStiffness;
            RotationSpringDamping = component.RotationSpringDamping;
            RotationKneeling = component.RotationKneeling;
            RotationKneelingSoftness = component.RotationKneelingSoftness;
            RotationStrafeRoll = component.RotationStrafeRoll;
            RotationEarthQuakeFactor = component.RotationEarthQuakeFactor;
            ShakeSpeed = component.ShakeSpeed;
            ShakeAmplitude = component.ShakeAmplitude;
            BobRate = component.BobRate;
            BobAmplitude = component.BobAmplitude;
            BobInputVelocityScale = component.BobInputVelocityScale;
            BobMaxInputVelocity = component.BobMaxInputVelocity;
            BobRequireGroundContact = component.BobRequireGroundContact;
            BobStepThreshold = component.BobStepThreshold;
            HeadImpactMultiplier = component.HeadImpactMultiplier;
            AttackRecoil = component.AttackRecoil;
            Persist = component.Persist;
        }

        /// <summary>
        /// Entry point for callers that hold only a Component. The explicit cast throws
        /// InvalidCastException when the object is any other component type, so this preset must be
        /// paired with a vp_FPCamera. A null reference passes the cast and then fails inside the
        /// typed overload.
        /// </summary>
        public override void Serialize(Component component)
        {
            Serialize((vp_FPCamera) component);
        }

        /// <summary>
        /// Writes the stored values onto a live camera in declaration order. On a preset fresh from
        /// Create, with no earlier Serialize or UpdateField, every field still holds its default,
        /// so for example RenderingFieldOfView becomes 0 and MouseAcceleration becomes false.
        /// </summary>
        public void Deserialize(vp_FPCamera component)
        {
            component.MouseSensitivity = MouseSensitivity;
            component.MouseSmoothSteps = MouseSmoothSteps;
            component.MouseSmoothWeight = MouseSmoothWeight;
            component.MouseAcceleration = MouseAcceleration;
            component.MouseAccelerationThreshold = MouseAccelerationThreshold;
            component.MouseAccelerationForce = MouseAccelerationForce;
            component.RenderingFieldOfView = RenderingFieldOfView;
            component.RenderingZoomDamping = RenderingZoomDamping;
            component.PositionOffset = PositionOffset;
            component.PositionGroundLimit = PositionGroundLimit;
            component.PositionSpringStiffness = PositionSpringStiffness;
            component.PositionSpringDamping = PositionSpringDamping;
            component.PositionSpring2Stiffness = PositionSpring2Stiffness;
            component.PositionSpring2Damping = PositionSpring2Damping;
            component.PositionKneeling = PositionKneeling;
            component.PositionKneelingSoftness = PositionKneelingSoftness;
            component.PositionEarthQuakeFactor = PositionEarthQuakeFactor;
            component.RotationPitchLimit = RotationPitchLimit;
            component.RotationYawLimit = RotationYawLimit;
            component.RotationSpringStiffness = RotationSpringStiffness;
            component.RotationSpringDamping = RotationSpringDamping;
            component.RotationKneeling = RotationKneeling;
            component.RotationKneelingSoftness = RotationKneelingSoftness;
            component.RotationStrafeRoll = RotationStrafeRoll;
            component.RotationEarthQuakeFactor = RotationEarthQuakeFactor;
            component.ShakeSpeed = ShakeSpeed;
            component.ShakeAmplitude = ShakeAmplitude;
            component.BobRate = BobRate;
            component.BobAmplitude = BobAmplitude;
            component.BobInputVelocityScale = BobInputVelocityScale;
            component.BobMaxInputVelocity = BobMaxInputVelocity;
            component.BobRequireGroundContact = BobRequireGroundContact;
            component.BobStepThreshold = BobStepThreshold;
            component.HeadImpactMultiplier = HeadImpactMultiplier;
            component.AttackRecoil = AttackRecoil;
            component.Persist = Persist;
        }

        /// <summary>
        /// Same cast rule as the Serialize override: a component that is not a vp_FPCamera throws
        /// before any member is written.
        /// </summary>
        public override void Deserialize(Component component)
        {
            Deserialize((vp_FPCamera) component);
        }

        /// <summary>
        /// Unity expects ScriptableObject instances to come from CreateInstance rather than a
        /// constructor. The cast cannot fail because the requested type is this class, and the new
        /// instance's fields start at their defaults.
        /// </summary>
        public static vp_FPCameraPreset Create()
        {
            return (vp_FPCameraPreset) ScriptableObject.CreateInstance(typeof(vp_FPCameraPreset));
        }

        /// <summary>
        /// Sets one stored field from a boxed value, selected by token. Only the preset changes; a
        /// camera sees the new value only after a later Deserialize. A token that matches no case
        /// is ignored without error.
        /// </summary>
        public override void UpdateField(int token, object nextValue)
        {
            // Each case unboxes, and unboxing needs the exact type. UpdateField(61, 75f) sets
            // RenderingFieldOfView to 75, but UpdateField(61, 75) passes a boxed int and throws
            // InvalidCastException. A null nextValue throws NullReferenceException for any token
            // that matches a case.
            switch (token)
            {
                // Tokens 55 to 89 follow the field declaration order, so a field's token is 55
                // plus its index. For example, RenderingFieldOfView, the seventh field, is 55 + 6
                // = 61, and AttackRecoil, index 34, is 89.
                case 55:
                    MouseSensitivity = (Vector2) nextValue;
                    break;
                case 56:
                    MouseSmoothSteps = (int) nextValue;
                    break;
                case 57:
                    MouseSmoothWeight = (float) nextValue;
                    break;
                case 58:
                    MouseAcceleration = (bool) nextValue;
                    break;
                case 59:
                    MouseAccelerationThreshold = (float) nextValue;
                    break;
                case 60:
                    MouseAccelerationForce = (float) nextValue;
                    break;
                case 61:
                    RenderingFieldOfView = (float) nextValue;
                    break;
                case 62:
                    RenderingZoomDamping = (float) nextValue;
                    break;
                case 63:
                    PositionOffset = (Vector3) nextValue;
                    break;
                case 64:
                    PositionGroundLimit = (float) nextValue;
                    break;
                case 65:
                    PositionSpringStiffness = (float) nextValue;
                    break;
                case 66:
                    PositionSpringDamping = (float) nextValue;
                    break;
                case 67:
                    PositionSpring2Stiffness = (float) nextValue;
                    break;
                case 68:
                    PositionSpring2Damping = (float) nextValue;
                    break;
                case 69:
                    PositionKneeling = (float) nextValue;
                    break;
                case 70:
                    PositionKneelingSoftness = (int) nextValue;
                    break;
                case 71:
                    PositionEarthQuakeFactor = (float) nextValue;
                    break;
                case 72:
                    RotationPitchLimit = (Vector2) nextValue;
                    break;
                case 73:
                    RotationYawLimit = (Vector2) nextValue;
                    break;
                case 74:
                    RotationSpringStiffness = (float) nextValue;
                    break;
                case 75:
                    RotationSpringDamping = (float) nextValue;
                    break;
                case 76:
                    RotationKneeling = (float) nextValue;
                    break;
                case 77:
                    RotationKneelingSoftness = (int) nextValue;
                    break;
                case 78:
                    RotationStrafeRoll = (float) nextValue;
                    break;
                case 79:
                    RotationEarthQuakeFactor = (float) nextValue;
                    break;
                case 80:
                    ShakeSpeed = (float) nextValue;
                    break;
                case 81:
                    ShakeAmplitude = (Vector3) nextValue;
                    break;
                case 82:
                    BobRate = (Vector4) nextValue;
                    break;
                case 83:
                    BobAmplitude = (Vector4) nextValue;
                    break;
                case 84:
                    BobInputVelocityScale = (float) nextValue;
                    break;
                case 85:
                    BobMaxInputVelocity = (float) nextValue;
                    break;
                case 86:
                    BobRequireGroundContact = (bool) nextValue;
                    break;
                case 87:
                    BobStepThreshold = (float) nextValue;
                    break;
                case 88:
                    HeadImpactMultiplier = (float) nextValue;
                    break;
                case 89:
                    AttackRecoil = (Vector2) nextValue;
                    break;
                // Token 50 selects Persist here, and the controller preset uses the same token for
                // its own Persist field.
                case 50:
                    Persist = (bool) nextValue;
                    break;
            }
        }
    }
}
