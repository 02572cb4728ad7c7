/*
 * Keeps a snapshot of a vp_FPWeapon's tuning values as plain fields on a preset object that can be
 * created from the asset menu or in code. Serialize copies every value from a live weapon into the
 * preset, and Deserialize writes the same values back the other way. The overloads that take a
 * Component cast it and forward to the typed versions. UpdateField changes one preset field at a
 * time, chosen by an integer token. The field list, both copy methods and the token table must
 * stay in step, because nothing here pairs them automatically.
 */
using UnityEngine;

namespace GARDETOR.GOB.Codegen {

    /// <summary>
    /// Adds a "Weapon Preset/vp_FPWeaponPreset" entry to the editor's Create asset menu, so preset
    /// assets can be made without code; sealed, so the field set here is final for this type.
    /// </summary>
    [CreateAssetMenu(menuName = "Weapon Preset/vp_FPWeaponPreset")]
    public sealed class vp_FPWeaponPreset : VoodooPreset {
        /// <summary>
        /// Each field has the same name and type as a vp_FPWeapon member and is copied one-to-one.
        /// Adding a setting means changing this list, Serialize, Deserialize and UpdateField
        /// together; missing one leaves that value silently unsaved, unrestored or unsettable by
        /// token.
        /// </summary>
        public float RenderingZoomDamping;
        public float RenderingFieldOfView;
        public Vector2 RenderingClippingPlanes;
        public float RenderingZScale;
        public Vector3 PositionOffset;
        public float PositionSpringStiffness;
        public float PositionSpringDamping;
        public float PositionFallRetract;
        public float PositionPivotSpringStiffness;
        public float PositionPivotSpringDamping;
        public float PositionSpring2Stiffness;
        public float PositionSpring2Damping;
        public float PositionKneeling;
        /// <summary>
        /// Kept as int, unlike the float settings around it; UpdateField unboxes it with an int
        /// cast, so the value passed there must be a boxed int.
        /// </summary>
        public int PositionKneelingSoftness;
        public Vector3 PositionWalkSlide;
        public Vector3 PositionPivot;
        public Vector3 RotationPivot;
        public float PositionInputVelocityScale;
        public float PositionMaxInputVelocity;
        public Vector3 RotationOffset;
        public float RotationSpringStiffness;
        public float RotationSpringDamping;
        public float RotationPivotSpringStiffness;
        public float RotationPivotSpringDamping;
        public float RotationSpring2Stiffness;
        public float RotationSpring2Damping;
        public float RotationKneeling;
        public int RotationKneelingSoftness;
        public Vector3 RotationLookSway;
        public Vector3 RotationStrafeSway;
        public Vector3 RotationFallSway;
        public float RotationSlopeSway;
        public float RotationInputVelocityScale;
        public float RotationMaxInputVelocity;
        public float RetractionDistance;
        public Vector2 RetractionOffset;
        public float RetractionRelaxSpeed;
        public float ShakeSpeed;
        public Vector3 ShakeAmplitude;
        /// <summary>
        /// BobRate and BobAmplitude are Vector4, so UpdateField needs a boxed Vector4 for them; a
        /// Vector3 would fail the unboxing cast.
        /// </summary>
        public Vector4 BobRate;
        public Vector4 BobAmplitude;
        public float BobInputVelocityScale;
        public float BobMaxInputVelocity;
        public bool BobRequireGroundContact;
        public Vector3 StepPositionForce;
        public Vector3 StepRotationForce;
        public int StepSoftness;
        public float StepMinVelocity;
        public float StepPositionBalance;
        public float StepRotationBalance;
        public float StepForceScale;
        public Vector2 AmbientInterval;
        public Vector3 PositionExitOffset;
        public Vector3 RotationExitOffset;
        public float HeadImpactMultiplier;
        public bool IgnoreSwaying;
        public bool Persist;

        /// <summary>
        /// Reads all 57 values from the weapon in one pass, with no checks or clamping. Vector2,
        /// Vector3 and Vector4 are structs, so the preset keeps its own copies, and later edits to
        /// the weapon do not change the preset until Serialize runs again.
        /// </summary>
        public void Serialize(vp_FPWeapon component) {
            RenderingZoomDamping = component.RenderingZoomDamping;
            RenderingFieldOfView = component.RenderingFieldOfView;
            RenderingClippingPlanes = component.RenderingClippingPlanes;
            RenderingZScale = component.RenderingZScale;
            PositionOffset = component.PositionOffset;
            PositionSpringStiffness = component.PositionSpringStiffness;
            PositionSpringDamping = component.PositionSpringDamping;
            PositionFallRetract = component.PositionFallRetract;
            PositionPivotSpringStiffness = component.PositionPivotSpringStiffness;
            PositionPivotSpringDamping = component.PositionPivotSpringDamping;
            PositionSpring2Stiffness = component.PositionSpring2Stiffness;
            PositionSpring2Damping = component.PositionSpring2Damping;
            PositionKneeling = component.PositionKneeling;
            PositionKneelingSoftness = component.PositionKneelingSoftness;
            PositionWalkSlide = component.PositionWalkSlide;
            PositionPivot = component.PositionPivot;
            RotationPivot = component.RotationPivot;
            PositionInputVelocityScale = component.PositionInputVelocityScale;
            PositionMaxInputVelocity = component.PositionMaxInputVelocity;
            RotationOffset = component.RotationOffset;
            RotationSpringStiffness = component.RotationSpringStiffness;
            RotationSpringDamping = component.RotationSpringDamping;
            RotationPivotSpringStiffness = component.RotationPivotSpringStiffness;
            RotationPivotSpringDamping = component.RotationPivotSpringDamping;
            RotationSpring2Stiffness = component.RotationSpring2Stiffness;
            RotationSpring2Damping = component.RotationSpring2Damping;
            RotationKneeling = component.RotationKneeling;
            RotationKneelingSoftness = component.RotationKneelingSoftness;
            RotationLookSway = component.RotationLookSway;
            RotationStrafeSway = component.RotationStrafeSway;
            RotationFallSway = component.RotationFallSway;
            RotationSlopeSway = component.RotationSlopeSway;
            RotationInputVelocityScale = component.RotationInputVelocityScale;
            RotationMaxInputVelocity = component.RotationMaxInputVelocity;
            RetractionDistance = component.RetractionDistance;
            RetractionOffset = component.RetractionOffset;
            RetractionRelaxSpeed = component.RetractionRelaxSpeed;
            ShakeSpeed = component.ShakeSpeed;
            ShakeAmplitude = component.ShakeAmplitude;
            BobRate = component.BobRate;
            BobAmplitude = component.BobAmplitude;
            BobInputVelocityScale = component.BobInputVelocityScale;
            BobMaxInputVelocity = component.BobMaxInputVelocity;
            BobRequireGroundContact = component.BobRequireGroundContact;
            StepPositionForce = component.StepPositionForce;
            StepRotationForce = component.StepRotationForce;
            StepSoftness = component.StepSoftness;
            StepMinVelocity = component.StepMinVelocity;
            StepPositionBalance = component.StepPositionBalance;
            StepRotationBalance = component.StepRotationBalance;
            StepForceScale = component.StepForceScale;
            AmbientInterval = component.AmbientInterval;
            PositionExitOffset = component.PositionExitOffset;
            RotationExitOffset = component.RotationExitOffset;
            HeadImpactMultiplier = component.HeadImpactMultiplier;
            IgnoreSwaying = component.IgnoreSwaying;
            Persist = component.Persist;
        }
        /// <summary>
        /// Entry point for callers that hold only a Component. Any type other than vp_FPWeapon
        /// throws InvalidCastException before a field changes. A null component passes the cast but
        /// then throws NullReferenceException at the first read in the typed overload.
        /// </summary>
        public override void Serialize(Component component) {
            Serialize((vp_FPWeapon) component);
        }

        /// <summary>
        /// Mirror of Serialize: pushes every stored value onto the weapon, overwriting what it
        /// held. A preset from Create that was never filled writes zeros, zero vectors and false
        /// into all 57 settings.
        /// </summary>
        public void Deserialize(vp_FPWeapon component) {
            component.RenderingZoomDamping = RenderingZoomDamping;
            component.RenderingFieldOfView = RenderingFieldOfView;
            component.RenderingClippingPlanes = RenderingClippingPlanes;
            component.RenderingZScale = RenderingZScale;
            component.PositionOffset = PositionOffset;
            component.PositionSpringStiffness = PositionSpringStiffness;
            component.PositionSpringDamping = PositionSpringDamping;
            component.PositionFallRetract = PositionFallRetract;
            component.PositionPivotSpringStiffness = PositionPivotSpringStiffness;
            component.PositionPivotSpringDamping = PositionPivotSpringDamping;
            component.PositionSpring2Stiffness = PositionSpring2Stiffness;
            component.PositionSpring2Damping = PositionSpring2Damping;
            component.PositionKneeling = PositionKneeling;
            component.PositionKneelingSoftness = PositionKneelingSoftness;
            component.PositionWalkSlide = PositionWalkSlide;
            component.PositionPivot = PositionPivot;
            component.RotationPivot = RotationPivot;
            component.PositionInputVelocityScale = PositionInputVelocityScale;
            component.PositionMaxInputVelocity = PositionMaxInputVelocity;
            component.RotationOffset = RotationOffset;
            component.RotationSpringStiffness = RotationSpringStiffness;
            component.RotationSpringDamping = RotationSpringDamping;
            component.RotationPivotSpringStiffness = RotationPivotSpringStiffness;
            component.RotationPivotSpringDamping = RotationPivotSpringDamping;
            component.RotationSpring2Stiffness = RotationSpring2Stiffness;
            component.RotationSpring2Damping = RotationSpring2Damping;
            component.RotationKneeling = RotationKneeling;
            component.RotationKneelingSoftness = RotationKneelingSoftness;
            component.RotationLookSway = RotationLookSway;
            component.RotationStrafeSway = RotationStrafeSway;
            component.RotationFallSway = RotationFallSway;
            component.RotationSlopeSway = RotationSlopeSway;
            component.RotationInputVelocityScale = RotationInputVelocityScale;
            component.RotationMaxInputVelocity = RotationMaxInputVelocity;
            component.RetractionDistance = RetractionDistance;
            component.RetractionOffset = RetractionOffset;
            component.RetractionRelaxSpeed = RetractionRelaxSpeed;
            component.ShakeSpeed = ShakeSpeed;
            component.ShakeAmplitude = ShakeAmplitude;
            component.BobRate = BobRate;
            component.BobAmplitude = BobAmplitude;
            component.BobInputVelocityScale = BobInputVelocityScale;
            component.BobMaxInputVelocity = BobMaxInputVelocity;
            component.BobRequireGroundContact = BobRequireGroundContact;
            component.StepPositionForce = StepPositionForce;
            component.StepRotationForce = StepRotationForce;
            component.StepSoftness = StepSoftness;
            component.StepMinVelocity = StepMinVelocity;
            component.StepPositionBalance = StepPositionBalance;
            component.StepRotationBalance = StepRotationBalance;
            component.StepForceScale = StepForceScale;
            component.AmbientInterval = AmbientInterval;
            component.PositionExitOffset = PositionExitOffset;
            component.RotationExitOffset = RotationExitOffset;
            component.HeadImpactMultiplier = HeadImpactMultiplier;
            component.IgnoreSwaying = IgnoreSwaying;
            component.Persist = Persist;
        }

        /// <summary>
        /// Same cast-and-forward as the Serialize override, with the same failures on a wrong type
        /// or null. The stored values flow only from the preset into the weapon here.
        /// </summary>
        public override void Deserialize(Component component) {
            Deserialize((vp_FPWeapon) component);
        }

        /// <summary>
        /// Makes a new in-memory instance through CreateInstance; it is not saved as an asset by
        /// this call, and its fields hold default values until Serialize or UpdateField fills them.
        /// </summary>
        public static vp_FPWeaponPreset Create() {
            return (vp_FPWeaponPreset) CreateInstance(typeof(vp_FPWeaponPreset));
        }

        /// <summary>
        /// Tests the token against each known value in turn; the first match assigns and returns,
        /// so later checks are skipped. Each of the 57 fields has exactly one token, and no token
        /// repeats. An unknown token matches nothing and the method returns with no change and no
        /// error. Only the preset changes; the weapon sees the new value only after Deserialize.
        /// Each cast unboxes, so the boxed type must match exactly. For example, UpdateField(70, 3)
        /// sets PositionKneelingSoftness to 3, but UpdateField(70, 3f) throws InvalidCastException,
        /// and a null nextValue throws NullReferenceException.
        /// </summary>
        public override void UpdateField(int token, object nextValue) {
            // Tokens do not follow field order and are not contiguous; lookups must use the
            // numbers exactly as written here, not positions in the field list.
            if (token == 62) { RenderingZoomDamping = (float) nextValue; return; }
            if (token == 61) { RenderingFieldOfView = (float) nextValue; return; }
            // Vector2 fields such as this one need a boxed Vector2; passing a Vector3 fails even
            // though Unity converts between the two implicitly, because unboxing does no
            // conversion.
            if (token == 123) { RenderingClippingPlanes = (Vector2) nextValue; return; }
            if (token == 124) { RenderingZScale = (float) nextValue; return; }
            if (token == 63) { PositionOffset = (Vector3) nextValue; return; }
            if (token == 65) { PositionSpringStiffness = (float) nextValue; return; }
            if (token == 66) { PositionSpringDamping = (float) nextValue; return; }
            if (token == 125) { PositionFallRetract = (float) nextValue; return; }
            if (token == 126) { PositionPivotSpringStiffness = (float) nextValue; return; }
            if (token == 127) { PositionPivotSpringDamping = (float) nextValue; return; }
            if (token == 67) { PositionSpring2Stiffness = (float) nextValue; return; }
            if (token == 68) { PositionSpring2Damping = (float) nextValue; return; }
            if (token == 69) { PositionKneeling = (float) nextValue; return; }
            // The int cast here needs a boxed int; a boxed float from a float-based input would
            // throw.
            if (token == 70) { PositionKneelingSoftness = (int) nextValue; return; }
            if (token == 128) { PositionWalkSlide = (Vector3) nextValue; return; }
            if (token == 129) { PositionPivot = (Vector3) nextValue; return; }
            if (token == 130) { RotationPivot = (Vector3) nextValue; return; }
            if (token == 131) { PositionInputVelocityScale = (float) nextValue; return; }
            if (token == 132) { PositionMaxInputVelocity = (float) nextValue; return; }
            if (token == 133) { RotationOffset = (Vector3) nextValue; return; }
            if (token == 74) { RotationSpringStiffness = (float) nextValue; return; }
            if (token == 75) { RotationSpringDamping = (float) nextValue; return; }
            if (token == 134) { RotationPivotSpringStiffness = (float) nextValue; return; }
            if (token == 135) { RotationPivotSpringDamping = (float) nextValue; return; }
            if (token == 136) { RotationSpring2Stiffness = (float) nextValue; return; }
            if (token == 137) { RotationSpring2Damping = (float) nextValue; return; }
            if (token == 76) { RotationKneeling = (float) nextValue; return; }
            // Same int rule as PositionKneelingSoftness; the two softness settings are the only
            // ints among the rotation values.
            if (token == 77) { RotationKneelingSoftness = (int) nextValue; return; }
            if (token == 138) { RotationLookSway = (Vector3) nextValue; return; }
            if (token == 139) { RotationStrafeSway = (Vector3) nextValue; return; }
            if (token == 140) { RotationFallSway = (Vector3) nextValue; return; }
            if (token == 141) { RotationSlopeSway = (float) nextValue; return; }
            if (token == 142) { RotationInputVelocityScale = (float) nextValue; return; }
            if (token == 143) { RotationMaxInputVelocity = (float) nextValue; return; }
            if (token == 144) { RetractionDistance = (float) nextValue; return; }
            if (token == 145) { RetractionOffset = (Vector2) nextValue; return; }
            if (token == 146) { RetractionRelaxSpeed = (float) nextValue; return; }
            if (token == 80) { ShakeSpeed = (float) nextValue; return; }
            if (token == 81) { ShakeAmplitude = (Vector3) nextValue; return; }
            if (token == 82) { BobRate = (Vector4) nextValue; return; }
            if (token == 83) { BobAmplitude = (Vector4) nextValue; return; }
            if (token == 84) { BobInputVelocityScale = (float) nextValue; return; }
            if (token == 85) { BobMaxInputVelocity = (float) nextValue; return; }
            // Bool fields need a boxed bool; a 0 or 1 passed as an int does not unbox to bool.
            if (token == 86) { BobRequireGroundContact = (bool) nextValue; return; }
            if (token == 147) { StepPositionForce = (Vector3) nextValue; return; }
            if (token == 148) { StepRotationForce = (Vector3) nextValue; return; }
            // StepSoftness is the third int field, so it needs a boxed int as well.
            if (token == 149) { StepSoftness = (int) nextValue; return; }
            if (token == 150) { StepMinVelocity = (float) nextValue; return; }
            if (token == 151) { StepPositionBalance = (float) nextValue; return; }
            if (token == 152) { StepRotationBalance = (float) nextValue; return; }
            if (token == 153) { StepForceScale = (float) nextValue; return; }
            if (token == 154) { AmbientInterval = (Vector2) nextValue; return; }
            if (token == 155) { PositionExitOffset = (Vector3) nextValue; return; }
            if (token == 156) { RotationExitOffset = (Vector3) nextValue; return; }
            // The float casts need a boxed float exactly; a boxed double or int throws, even for a
            // whole number such as 2.
            if (token == 88) { HeadImpactMultiplier = (float) nextValue; return; }
            if (token == 157) { IgnoreSwaying = (bool) nextValue; return; }
            // The last check. A token that reaches past it leaves the preset as it was, so a wrong
            // token goes unnoticed unless the caller verifies the field afterwards.
            if (token == 50) { Persist = (bool) nextValue; return; }
        }
    }
}
