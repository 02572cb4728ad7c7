/*
 * Fills ControllerSettings with joystick, auto-aim, touch, hit-box, notification and double-tap
 * tuning values from either input format. Every field except id and canDoubleTap is read as a
 * double and narrowed to Single, and canDoubleTap is the only boolean. Deserialize builds a new
 * object and Update refills one passed in. Both use the format's UpdateInternal, which sets each
 * field from the key of the same name.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="ControllerSettings" />
	/// </summary>
	public sealed class ControllerSettingsSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public ControllerSettingsSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			ControllerSettings result = new ControllerSettings();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// A non-ControllerSettings obj makes this cast throw InvalidCastException before any
			// field changes.
			ControllerSettings result = (ControllerSettings)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ControllerSettings result, LuasrvModel<TreeNode, Int32> model)
		{
			// id is the only integer read in this path; every other numeric key goes through
			// DoubleValue.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			// The explicit (Single) cast narrows the double to float precision: 0.1 becomes the
			// nearest float, about 0.100000001. A double beyond the float range becomes infinity
			// rather than throwing.
			result.areaJoystickForRun = (Single)ElmenexHelpers.GetContainer(model["areaJoystickForRun"]).DoubleValue;
			result.distanceSwitchingForRun = (Single)ElmenexHelpers.GetContainer(model["distanceSwitchingForRun"]).DoubleValue;
			result.angleSwitchForRun = (Single)ElmenexHelpers.GetContainer(model["angleSwitchForRun"]).DoubleValue;
			result.joystickSensitivity = (Single)ElmenexHelpers.GetContainer(model["joystickSensitivity"]).DoubleValue;
			// Fields named Percent are copied as read; nothing here scales them to or from a 0 to
			// 1 fraction, so a source value of 75 stays 75.
			result.autoAimSensitivityPercent = (Single)ElmenexHelpers.GetContainer(model["autoAimSensitivityPercent"]).DoubleValue;
			result.autoAimCameraLockForce = (Single)ElmenexHelpers.GetContainer(model["autoAimCameraLockForce"]).DoubleValue;
			result.autoAimTargetDelta = (Single)ElmenexHelpers.GetContainer(model["autoAimTargetDelta"]).DoubleValue;
			result.autoAimTargetMin = (Single)ElmenexHelpers.GetContainer(model["autoAimTargetMin"]).DoubleValue;
			result.autoAimTargetMax = (Single)ElmenexHelpers.GetContainer(model["autoAimTargetMax"]).DoubleValue;
			result.autoAimTargetWidth = (Single)ElmenexHelpers.GetContainer(model["autoAimTargetWidth"]).DoubleValue;
			result.autoAimOppositeForcePercent = (Single)ElmenexHelpers.GetContainer(model["autoAimOppositeForcePercent"]).DoubleValue;
			result.autoAimOppositeForceVerticalPercent = (Single)ElmenexHelpers.GetContainer(model["autoAimOppositeForceVerticalPercent"]).DoubleValue;
			result.movementJoystickScale = (Single)ElmenexHelpers.GetContainer(model["movementJoystickScale"]).DoubleValue;
			result.touchDelicacy = (Single)ElmenexHelpers.GetContainer(model["touchDelicacy"]).DoubleValue;
			result.enemyInSightsDistance = (Single)ElmenexHelpers.GetContainer(model["enemyInSightsDistance"]).DoubleValue;
			// headHitboxScale, healthNotifyPercent and ammoNotifyPercent take the same
			// double-to-Single route; each key is read once into one field, so reordering these
			// lines changes nothing.
			result.headHitboxScale = (Single)ElmenexHelpers.GetContainer(model["headHitboxScale"]).DoubleValue;
			result.healthNotifyPercent = (Single)ElmenexHelpers.GetContainer(model["healthNotifyPercent"]).DoubleValue;
			result.ammoNotifyPercent = (Single)ElmenexHelpers.GetContainer(model["ammoNotifyPercent"]).DoubleValue;
			// canDoubleTap is read with BoolValue and stored without a cast, unlike the
			// surrounding double-backed fields.
			result.canDoubleTap = ElmenexHelpers.GetContainer(model["canDoubleTap"]).BoolValue;
			// doubleTapTime and doubleTapThreshold are narrowed to Single like the other tuning
			// values.
			result.doubleTapTime = (Single)ElmenexHelpers.GetContainer(model["doubleTapTime"]).DoubleValue;
			result.doubleTapThreshold = (Single)ElmenexHelpers.GetContainer(model["doubleTapThreshold"]).DoubleValue;
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			ControllerSettings result = new ControllerSettings();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			ControllerSettings result = (ControllerSettings)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ControllerSettings result, TreeNode model)
		{
			// id uses ExtractInt with default(Int32), which is 0.
			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			// Same narrowing as the LuasrvModel path: the extracted double, with default(Double)
			// of 0.0 as the third argument, is cast to Single.
			result.areaJoystickForRun = (Single)ElmenexHelpers.ExtractDouble(model, "areaJoystickForRun", default(Double));
			result.distanceSwitchingForRun = (Single)ElmenexHelpers.ExtractDouble(model, "distanceSwitchingForRun", default(Double));
			result.angleSwitchForRun = (Single)ElmenexHelpers.ExtractDouble(model, "angleSwitchForRun", default(Double));
			result.joystickSensitivity = (Single)ElmenexHelpers.ExtractDouble(model, "joystickSensitivity", default(Double));
			result.autoAimSensitivityPercent = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimSensitivityPercent", default(Double));
			result.autoAimCameraLockForce = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimCameraLockForce", default(Double));
			result.autoAimTargetDelta = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimTargetDelta", default(Double));
			result.autoAimTargetMin = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimTargetMin", default(Double));
			result.autoAimTargetMax = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimTargetMax", default(Double));
			result.autoAimTargetWidth = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimTargetWidth", default(Double));
			result.autoAimOppositeForcePercent = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimOppositeForcePercent", default(Double));
			result.autoAimOppositeForceVerticalPercent = (Single)ElmenexHelpers.ExtractDouble(model, "autoAimOppositeForceVerticalPercent", default(Double));
			result.movementJoystickScale = (Single)ElmenexHelpers.ExtractDouble(model, "movementJoystickScale", default(Double));
			result.touchDelicacy = (Single)ElmenexHelpers.ExtractDouble(model, "touchDelicacy", default(Double));
			result.enemyInSightsDistance = (Single)ElmenexHelpers.ExtractDouble(model, "enemyInSightsDistance", default(Double));
			result.headHitboxScale = (Single)ElmenexHelpers.ExtractDouble(model, "headHitboxScale", default(Double));
			result.healthNotifyPercent = (Single)ElmenexHelpers.ExtractDouble(model, "healthNotifyPercent", default(Double));
			result.ammoNotifyPercent = (Single)ElmenexHelpers.ExtractDouble(model, "ammoNotifyPercent", default(Double));
			// canDoubleTap uses ExtractBool with default(Boolean), which is false.
			result.canDoubleTap = ElmenexHelpers.ExtractBool(model, "canDoubleTap", default(Boolean));
			result.doubleTapTime = (Single)ElmenexHelpers.ExtractDouble(model, "doubleTapTime", default(Double));
			// Field order here mirrors the LuasrvModel path one to one, which keeps the two lists
			// easy to compare when a key is added.
			result.doubleTapThreshold = (Single)ElmenexHelpers.ExtractDouble(model, "doubleTapThreshold", default(Double));
		}

		#endregion
	}
}
