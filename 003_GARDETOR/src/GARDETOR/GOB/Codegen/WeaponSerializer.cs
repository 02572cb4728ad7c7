/*
 * Fills Weapon objects from either of two server data shapes: a LuasrvModel tree or a TreeNode.
 * Each shape has a Deserialize method that builds a new Weapon and an Update method that refills
 * an existing one, and both route into the matching UpdateInternal. The two UpdateInternal methods
 * read the same keys into the same fields in the same order, so a key added to one must be added
 * to the other. The skills and crosshairVariations dictionaries are cleared and refilled in place,
 * never replaced once they exist.
 */
using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	/// Contains no state of its own beyond what the ValueObjectSerializer base provides, so one
	/// instance can serve any number of weapons.
	/// </summary>
	public sealed class WeaponSerializer : ValueObjectSerializer
	{
		public WeaponSerializer()
		{
		}
		
		/// <summary>
		/// Builds a fresh Weapon, so every collection starts null and gets created by
		/// UpdateInternal.
		/// </summary>
		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			Weapon result = new Weapon();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// The cast throws InvalidCastException if obj is not a Weapon. Existing collections are
		/// reused, so code holding references to skills or crosshairVariations sees the new
		/// contents.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			Weapon result = (Weapon)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Reads each key through model["key"] and GetContainer, with no explicit per-field
		/// defaults as in the TreeNode path. Every value therefore comes from whatever the
		/// container holds for that key.
		/// </summary>
		private void UpdateInternal(Weapon result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.itemId = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
			// Clearing instead of allocating keeps the same dictionary instance on repeated
			// updates. Entries missing from the new data disappear rather than surviving from the
			// previous update.
			if (result.skills != null)
			{
				result.skills.Clear();
			}
			else
			{
				result.skills = new System.Collections.Generic.Dictionary<string, double>();
			}
			// A missing skills entry leaves the dictionary empty after the clear above.
			if (model["skills"] != null)
			{
				// Children form a linked list, walked by following Next until it is null.
				ChildNode<TreeNode, int> next = model["skills"].Childs;
				while(next != null)
				{
					LuasrvModel<TreeNode, int> item = next.model;
					// Null children and those IsEmptyOrDefault reports as empty are skipped, so
					// they add no key.
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Indexer assignment means a repeated key overwrites the earlier value
						// instead of throwing.
						result.skills[item.Key] = item.Container.DoubleValue;
					}
					next = next.Next;
				}
			}
			result.sightId = ElmenexHelpers.GetContainer(model["sightId"]).IntValue;
			// Server numbers arrive as doubles and are narrowed to float for most tuning fields,
			// which can lose precision on large or very fine values.
			result.damage = (float)ElmenexHelpers.GetContainer(model["damage"]).DoubleValue;
			result.range = ElmenexHelpers.GetContainer(model["range"]).IntValue;
			result.scatter = (float)ElmenexHelpers.GetContainer(model["scatter"]).DoubleValue;
			result.scatterZoom = (float)ElmenexHelpers.GetContainer(model["scatterZoom"]).DoubleValue;
			result.rapidity = ElmenexHelpers.GetContainer(model["rapidity"]).IntValue;
			result.ammoBattleLimit = ElmenexHelpers.GetContainer(model["ammoBattleLimit"]).IntValue;
			result.dropAmmoBattleLimit = ElmenexHelpers.GetContainer(model["dropAmmoBattleLimit"]).IntValue;
			result.capacity = ElmenexHelpers.GetContainer(model["capacity"]).IntValue;
			result.speedMod = (float)ElmenexHelpers.GetContainer(model["speedMod"]).DoubleValue;
			result.damageMin = (float)ElmenexHelpers.GetContainer(model["damageMin"]).DoubleValue;
			result.effectiveRangeMin = ElmenexHelpers.GetContainer(model["effectiveRangeMin"]).IntValue;
			result.effectiveRangeMax = ElmenexHelpers.GetContainer(model["effectiveRangeMax"]).IntValue;
			result.maxScatter = (float)ElmenexHelpers.GetContainer(model["maxScatter"]).DoubleValue;
			result.shootScatterInc = (float)ElmenexHelpers.GetContainer(model["shootScatterInc"]).DoubleValue;
			result.chillOutScatter = (float)ElmenexHelpers.GetContainer(model["chillOutScatter"]).DoubleValue;
			result.recoilPerShot = (float)ElmenexHelpers.GetContainer(model["recoilPerShot"]).DoubleValue;
			result.recoilMaxValue = (float)ElmenexHelpers.GetContainer(model["recoilMaxValue"]).DoubleValue;
			result.reloadTime = (float)ElmenexHelpers.GetContainer(model["reloadTime"]).DoubleValue;
			result.shootThrough = ElmenexHelpers.GetContainer(model["shootThrough"]).BoolValue;
			result.maxScatterAiming = (float)ElmenexHelpers.GetContainer(model["maxScatterAiming"]).DoubleValue;
			result.shootScatterIncAiming = (float)ElmenexHelpers.GetContainer(model["shootScatterIncAiming"]).DoubleValue;
			result.chillOutScatterAiming = (float)ElmenexHelpers.GetContainer(model["chillOutScatterAiming"]).DoubleValue;
			result.recoilPerShotAiming = (float)ElmenexHelpers.GetContainer(model["recoilPerShotAiming"]).DoubleValue;
			result.recoilMaxValueAiming = (float)ElmenexHelpers.GetContainer(model["recoilMaxValueAiming"]).DoubleValue;
			result.accumulationTime = (float)ElmenexHelpers.GetContainer(model["accumulationTime"]).DoubleValue;
			result.accumulationTimeZoom = (float)ElmenexHelpers.GetContainer(model["accumulationTimeZoom"]).DoubleValue;
			result.accumulationReleaseTime = (float)ElmenexHelpers.GetContainer(model["accumulationReleaseTime"]).DoubleValue;
			result.accumulationShotFull = ElmenexHelpers.GetContainer(model["accumulationShotFull"]).BoolValue;
			result.accumulationSlowdown = (float)ElmenexHelpers.GetContainer(model["accumulationSlowdown"]).DoubleValue;
			result.accumulationResetAfterShot = ElmenexHelpers.GetContainer(model["accumulationResetAfterShot"]).BoolValue;
			result.dotId = ElmenexHelpers.GetContainer(model["dotId"]).IntValue;
			result.reloadAmount = ElmenexHelpers.GetContainer(model["reloadAmount"]).IntValue;
			result.singleShot = ElmenexHelpers.GetContainer(model["singleShot"]).BoolValue;
			result.disableCharacterScatterWalk = ElmenexHelpers.GetContainer(model["disableCharacterScatterWalk"]).BoolValue;
			result.disableCharacterScatterRun = ElmenexHelpers.GetContainer(model["disableCharacterScatterRun"]).BoolValue;
			result.disableCharacterScatterAim = ElmenexHelpers.GetContainer(model["disableCharacterScatterAim"]).BoolValue;
			result.hideCrosshair = ElmenexHelpers.GetContainer(model["hideCrosshair"]).BoolValue;
			// Unlike the neighbouring numeric fields, aimSpeedMod and setDuration stay double with
			// no narrowing.
			result.aimSpeedMod = ElmenexHelpers.GetContainer(model["aimSpeedMod"]).DoubleValue;
			result.setDuration = ElmenexHelpers.GetContainer(model["setDuration"]).DoubleValue;
			result.weaponNoRun = ElmenexHelpers.GetContainer(model["weaponNoRun"]).BoolValue;
			result.canShootWhileDead = ElmenexHelpers.GetContainer(model["canShootWhileDead"]).BoolValue;
			result.hideCrosshairWhileAiming = ElmenexHelpers.GetContainer(model["hideCrosshairWhileAiming"]).BoolValue;
			// Asset names are read but not published here. Only the TreeNode path calls
			// PublishAssetName.
			result.assetName = ElmenexHelpers.GetContainer(model["assetName"]).StringValue;
			result.sideAssetName = ElmenexHelpers.GetContainer(model["sideAssetName"]).StringValue;
			result.crosshairCode = ElmenexHelpers.GetContainer(model["crosshairCode"]).StringValue;
			// Uses the same clear-or-create rule as skills, so the dictionary instance persists
			// across updates.
			if (result.crosshairVariations != null)
			{
				result.crosshairVariations.Clear();
			}
			else
			{
				result.crosshairVariations = new System.Collections.Generic.Dictionary<string, float>();
			}
			if (model["crosshairVariations"] != null)
			{
				// Walks the children in the same way as skills, skipping null or empty items. Each
				// value is narrowed to float.
				ChildNode<TreeNode, int> next = model["crosshairVariations"].Childs;
				while(next != null)
				{
					LuasrvModel<TreeNode, int> item = next.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Repeated keys overwrite, so the last child with a given key wins.
						result.crosshairVariations[item.Key] = (float)item.Container.DoubleValue;
					}
					next = next.Next;
				}
			}
			// The fields after the crosshair block follow the same direct container reads.
			result.disableAutoAim = ElmenexHelpers.GetContainer(model["disableAutoAim"]).BoolValue;
			result.rangeAutoFire = (float)ElmenexHelpers.GetContainer(model["rangeAutoFire"]).DoubleValue;
			result.disableAutoFire = ElmenexHelpers.GetContainer(model["disableAutoFire"]).BoolValue;
			result.timeoutAutoFire = (float)ElmenexHelpers.GetContainer(model["timeoutAutoFire"]).DoubleValue;
			result.accumulationTimeOff = (float)ElmenexHelpers.GetContainer(model["accumulationTimeOff"]).DoubleValue;
			result.accumulationOnlyByActivity = ElmenexHelpers.GetContainer(model["accumulationOnlyByActivity"]).BoolValue;
			result.accumulationAimSolidAngle = (float)ElmenexHelpers.GetContainer(model["accumulationAimSolidAngle"]).DoubleValue;
			result.isForceLockAimingForSideView = ElmenexHelpers.GetContainer(model["isForceLockAimingForSideView"]).BoolValue;
			result.hideThirdPersonReloadAnimation = ElmenexHelpers.GetContainer(model["hideThirdPersonReloadAnimation"]).BoolValue;
			result.isMachineGun = ElmenexHelpers.GetContainer(model["isMachineGun"]).BoolValue;
			result.interfaceDPS = (float)ElmenexHelpers.GetContainer(model["interfaceDPS"]).DoubleValue;
			result.interfaceAccuracy = (float)ElmenexHelpers.GetContainer(model["interfaceAccuracy"]).DoubleValue;
			result.muzzleSelfName = ElmenexHelpers.GetContainer(model["muzzleSelfName"]).StringValue;
			result.muzzleSideName = ElmenexHelpers.GetContainer(model["muzzleSideName"]).StringValue;
			result.hitEffectName = ElmenexHelpers.GetContainer(model["hitEffectName"]).StringValue;
			result.hitEffectFrequency = ElmenexHelpers.GetContainer(model["hitEffectFrequency"]).IntValue;
			result.tracerEffectName = ElmenexHelpers.GetContainer(model["tracerEffectName"]).StringValue;
			result.tracerEffectFrequency = ElmenexHelpers.GetContainer(model["tracerEffectFrequency"]).IntValue;
			result.ammoType = ElmenexHelpers.GetContainer(model["ammoType"]).IntValue;
			result.projectilePrefab = ElmenexHelpers.GetContainer(model["projectilePrefab"]).StringValue;
		}
		
		/// <summary>
		/// Builds a new Weapon from a plain TreeNode, whose collections are created by
		/// UpdateInternal.
		/// </summary>
		public override object Deserialize(TreeNode model)
		{
			Weapon result = new Weapon();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// The cast throws InvalidCastException for a non-Weapon object. Existing dictionaries are
		/// cleared and refilled, not replaced.
		/// </summary>
		public override void Update(object obj, TreeNode model)
		{
			Weapon result = (Weapon)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Each Extract call supplies the value used when the key is absent: 0 for numbers, false
		/// for flags, and null for strings. A sparse node therefore resets every unmentioned field
		/// to that default.
		/// </summary>
		private void UpdateInternal(Weapon result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.itemId = ElmenexHelpers.ExtractInt(model, "itemId", 0);
			if (result.skills != null)
			{
				result.skills.Clear();
			}
			else
			{
				result.skills = new System.Collections.Generic.Dictionary<string, double>();
			}
			// A missing skills node leaves the dictionary empty after the clear.
			TreeNode skills = ElmenexHelpers.ExtractNode(model, "skills", null);
			if (skills != null)
			{
				var dict = skills.DictionaryValue;
				// A node without a dictionary is read as a list, and positions become string keys.
				if (dict == null)
				{
					var list = skills.ListValue;
					for (int i = 0; i < list.Count; ++i)
					{
						// For example, the list [1.5, 2] becomes {"0": 1.5, "1": 2}. Add cannot
						// collide because the dictionary was just cleared and indices are unique.
						result.skills.Add(i.ToString(), list[i].DoubleValue);
					}
				}
				else
				{
					// Dictionary keys are copied as they stand. Add is safe from duplicates only
					// because the source keys are unique and the target was just cleared.
					foreach (KeyValuePair<string, TreeNode> item in dict)
					{
						result.skills.Add(item.Key, item.Value.DoubleValue);
					}
				}
			}
			result.sightId = ElmenexHelpers.ExtractInt(model, "sightId", 0);
			// Numeric tuning values are read as doubles with a 0 default and then narrowed to
			// float.
			result.damage = (float)ElmenexHelpers.ExtractDouble(model, "damage", 0);
			result.range = ElmenexHelpers.ExtractInt(model, "range", 0);
			result.scatter = (float)ElmenexHelpers.ExtractDouble(model, "scatter", 0);
			result.scatterZoom = (float)ElmenexHelpers.ExtractDouble(model, "scatterZoom", 0);
			result.rapidity = ElmenexHelpers.ExtractInt(model, "rapidity", 0);
			result.ammoBattleLimit = ElmenexHelpers.ExtractInt(model, "ammoBattleLimit", 0);
			result.dropAmmoBattleLimit = ElmenexHelpers.ExtractInt(model, "dropAmmoBattleLimit", 0);
			result.capacity = ElmenexHelpers.ExtractInt(model, "capacity", 0);
			result.speedMod = (float)ElmenexHelpers.ExtractDouble(model, "speedMod", 0);
			result.damageMin = (float)ElmenexHelpers.ExtractDouble(model, "damageMin", 0);
			result.effectiveRangeMin = ElmenexHelpers.ExtractInt(model, "effectiveRangeMin", 0);
			result.effectiveRangeMax = ElmenexHelpers.ExtractInt(model, "effectiveRangeMax", 0);
			result.maxScatter = (float)ElmenexHelpers.ExtractDouble(model, "maxScatter", 0);
			result.shootScatterInc = (float)ElmenexHelpers.ExtractDouble(model, "shootScatterInc", 0);
			result.chillOutScatter = (float)ElmenexHelpers.ExtractDouble(model, "chillOutScatter", 0);
			result.recoilPerShot = (float)ElmenexHelpers.ExtractDouble(model, "recoilPerShot", 0);
			result.recoilMaxValue = (float)ElmenexHelpers.ExtractDouble(model, "recoilMaxValue", 0);
			result.reloadTime = (float)ElmenexHelpers.ExtractDouble(model, "reloadTime", 0);
			result.shootThrough = ElmenexHelpers.ExtractBool(model, "shootThrough", false);
			result.maxScatterAiming = (float)ElmenexHelpers.ExtractDouble(model, "maxScatterAiming", 0);
			result.shootScatterIncAiming = (float)ElmenexHelpers.ExtractDouble(model, "shootScatterIncAiming", 0);
			result.chillOutScatterAiming = (float)ElmenexHelpers.ExtractDouble(model, "chillOutScatterAiming", 0);
			result.recoilPerShotAiming = (float)ElmenexHelpers.ExtractDouble(model, "recoilPerShotAiming", 0);
			result.recoilMaxValueAiming = (float)ElmenexHelpers.ExtractDouble(model, "recoilMaxValueAiming", 0);
			result.accumulationTime = (float)ElmenexHelpers.ExtractDouble(model, "accumulationTime", 0);
			result.accumulationTimeZoom = (float)ElmenexHelpers.ExtractDouble(model, "accumulationTimeZoom", 0);
			result.accumulationReleaseTime = (float)ElmenexHelpers.ExtractDouble(model, "accumulationReleaseTime", 0);
			result.accumulationShotFull = ElmenexHelpers.ExtractBool(model, "accumulationShotFull", false);
			result.accumulationSlowdown = (float)ElmenexHelpers.ExtractDouble(model, "accumulationSlowdown", 0);
			result.accumulationResetAfterShot = ElmenexHelpers.ExtractBool(model, "accumulationResetAfterShot", false);
			result.dotId = ElmenexHelpers.ExtractInt(model, "dotId", 0);
			result.reloadAmount = ElmenexHelpers.ExtractInt(model, "reloadAmount", 0);
			result.singleShot = ElmenexHelpers.ExtractBool(model, "singleShot", false);
			result.disableCharacterScatterWalk = ElmenexHelpers.ExtractBool(model, "disableCharacterScatterWalk", false);
			result.disableCharacterScatterRun = ElmenexHelpers.ExtractBool(model, "disableCharacterScatterRun", false);
			result.disableCharacterScatterAim = ElmenexHelpers.ExtractBool(model, "disableCharacterScatterAim", false);
			result.hideCrosshair = ElmenexHelpers.ExtractBool(model, "hideCrosshair", false);
			// These two values keep full double precision.
			result.aimSpeedMod = ElmenexHelpers.ExtractDouble(model, "aimSpeedMod", 0);
			result.setDuration = ElmenexHelpers.ExtractDouble(model, "setDuration", 0);
			result.weaponNoRun = ElmenexHelpers.ExtractBool(model, "weaponNoRun", false);
			result.canShootWhileDead = ElmenexHelpers.ExtractBool(model, "canShootWhileDead", false);
			result.hideCrosshairWhileAiming = ElmenexHelpers.ExtractBool(model, "hideCrosshairWhileAiming", false);
			// An absent assetName yields null, and that null is still passed to PublishAssetName.
			result.assetName = ElmenexHelpers.ExtractString(model, "assetName", null);
			// Each asset name is handed to the base class right after it is read. sideAssetName
			// follows the same step two lines below.
			ValueObjectSerializer.PublishAssetName(result.assetName);
			result.sideAssetName = ElmenexHelpers.ExtractString(model, "sideAssetName", null);
			ValueObjectSerializer.PublishAssetName(result.sideAssetName);
			// crosshairCode is read without being published.
			result.crosshairCode = ElmenexHelpers.ExtractString(model, "crosshairCode", null);
			if (result.crosshairVariations != null)
			{
				result.crosshairVariations.Clear();
			}
			else
			{
				result.crosshairVariations = new System.Collections.Generic.Dictionary<string, float>();
			}
			// Follows the same dictionary-or-list rule as skills, e.g. a list [0.5] becomes {"0":
			// 0.5f}.
			TreeNode crosshairVariations = ElmenexHelpers.ExtractNode(model, "crosshairVariations", null);
			if (crosshairVariations != null)
			{
				var dict = crosshairVariations.DictionaryValue;
				if (dict == null)
				{
					var list = crosshairVariations.ListValue;
					for (int i = 0; i < list.Count; ++i)
					{
						result.crosshairVariations.Add(i.ToString(), (float)list[i].DoubleValue);
					}
				}
				else
				{
					foreach (KeyValuePair<string, TreeNode> item in dict)
					{
						// Values are narrowed to float because the dictionary stores floats.
						result.crosshairVariations.Add(item.Key, (float)item.Value.DoubleValue);
					}
				}
			}
			result.disableAutoAim = ElmenexHelpers.ExtractBool(model, "disableAutoAim", false);
			result.rangeAutoFire = (float)ElmenexHelpers.ExtractDouble(model, "rangeAutoFire", 0);
			result.disableAutoFire = ElmenexHelpers.ExtractBool(model, "disableAutoFire", false);
			result.timeoutAutoFire = (float)ElmenexHelpers.ExtractDouble(model, "timeoutAutoFire", 0);
			result.accumulationTimeOff = (float)ElmenexHelpers.ExtractDouble(model, "accumulationTimeOff", 0);
			result.accumulationOnlyByActivity = ElmenexHelpers.ExtractBool(model, "accumulationOnlyByActivity", false);
			result.accumulationAimSolidAngle = (float)ElmenexHelpers.ExtractDouble(model, "accumulationAimSolidAngle", 0);
			result.isForceLockAimingForSideView = ElmenexHelpers.ExtractBool(model, "isForceLockAimingForSideView", false);
			result.hideThirdPersonReloadAnimation = ElmenexHelpers.ExtractBool(model, "hideThirdPersonReloadAnimation", false);
			result.isMachineGun = ElmenexHelpers.ExtractBool(model, "isMachineGun", false);
			result.interfaceDPS = (float)ElmenexHelpers.ExtractDouble(model, "interfaceDPS", 0);
			result.interfaceAccuracy = (float)ElmenexHelpers.ExtractDouble(model, "interfaceAccuracy", 0);
			result.muzzleSelfName = ElmenexHelpers.ExtractString(model, "muzzleSelfName", null);
			result.muzzleSideName = ElmenexHelpers.ExtractString(model, "muzzleSideName", null);
			result.hitEffectName = ElmenexHelpers.ExtractString(model, "hitEffectName", null);
			result.hitEffectFrequency = ElmenexHelpers.ExtractInt(model, "hitEffectFrequency", 0);
			result.tracerEffectName = ElmenexHelpers.ExtractString(model, "tracerEffectName", null);
			result.tracerEffectFrequency = ElmenexHelpers.ExtractInt(model, "tracerEffectFrequency", 0);
			result.ammoType = ElmenexHelpers.ExtractInt(model, "ammoType", 0);
			// The last field read. Any new Weapon field needs a matching line in both
			// UpdateInternal methods.
			result.projectilePrefab = ElmenexHelpers.ExtractString(model, "projectilePrefab", null);
		}

	}
}
