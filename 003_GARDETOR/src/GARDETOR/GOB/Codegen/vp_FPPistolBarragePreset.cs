/*
 * Keeps a copy of the values of a vp_FPPistolBarrage component in a ScriptableObject, so they can
 * be held in an editor asset and copied back onto a component later. Serialize reads the
 * component's 50 members into the matching public fields. Deserialize writes the same 50 fields
 * back. The Component overloads inherited from VoodooPreset only cast their argument and forward
 * to these typed versions. UpdateField changes one stored field at a time, chosen by an integer
 * token from 1 to 50 that follows field declaration order; it touches only the preset, so a
 * component sees the change only after a later Deserialize.
 */
namespace GARDETOR.GOB.Codegen
{
  using UnityEngine;
  
  /// <summary>
  /// CreateAssetMenu adds a "Weapon Preset" entry to Unity's Assets &gt; Create menu, which makes a
  /// saved asset of this type. Create further down only builds an instance in memory.
  /// </summary>
  [CreateAssetMenu(menuName = "Weapon Preset/vp_FPPistolBarragePreset")]
  public sealed class vp_FPPistolBarragePreset: VoodooPreset
  {
    /// <summary>
    /// These are plain public fields, which Unity serializes with the asset. Each field's position
    /// in this list matches its UpdateField token: ProjectileTapFiringRate is token 1 and the
    /// fiftieth field, Persist, is token 50. The tokens are literal numbers in UpdateField, so
    /// moving or inserting a field here does not change any token.
    /// </summary>
    public float ProjectileTapFiringRate;
    /// <summary>
    /// Autofire is stored as a float, not a bool, so UpdateField token 2 expects a boxed float.
    /// </summary>
    public float Autofire;
    public float AutofireDelay;
    /// <summary>
    /// ProjectileCount is a float as well. Passing a boxed int such as 3 to token 4 throws
    /// InvalidCastException; the caller must pass 3f.
    /// </summary>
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
    /// AccumulationAmmoSpend is one of only three int fields, along with MultishotMultiplier and
    /// ReloadTransferAmount. Their tokens 17, 24 and 33 unbox to int, so a boxed float sent to them
    /// throws.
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
    /// ProjectilePrefabName is the only reference-type field. Serialize and Deserialize hand the
    /// string over by reference, and UpdateField token 28 accepts null.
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
    public bool Persist;
    
    /// <summary>
    /// Copies all 50 values from the component into this preset, one assignment per field, with no
    /// validation or clamping. A null component fails on the first read, before any field of the
    /// preset has been overwritten.
    /// </summary>
    public void Serialize(vp_FPPistolBarrage component)
    {
      this.ProjectileTapFiringRate = component.ProjectileTapFiringRate;
      this.Autofire = component.Autofire;
      this.AutofireDelay = component.AutofireDelay;
      this.ProjectileCount = component.ProjectileCount;
      this.ProjectileSpread = component.ProjectileSpread;
      this.ProjectileMaxSpread = component.ProjectileMaxSpread;
      this.SpreadRiseValue = component.SpreadRiseValue;
      this.SpreadChillOut = component.SpreadChillOut;
      this.RecoilRiseValue = component.RecoilRiseValue;
      this.RecoilMaxValue = component.RecoilMaxValue;
      this.ReloadTime = component.ReloadTime;
      this.InstantReloadChance = component.InstantReloadChance;
      this.AccumulationTime = component.AccumulationTime;
      this.AccumulationReleaseTime = component.AccumulationReleaseTime;
      this.AccumulationShotFull = component.AccumulationShotFull;
      this.AccumulationSlowdown = component.AccumulationSlowdown;
      this.AccumulationAmmoSpend = component.AccumulationAmmoSpend;
      this.AccumulationLockOnAccActivity = component.AccumulationLockOnAccActivity;
      this.AccumulationOffTime = component.AccumulationOffTime;
      this.AccumulationSolidAngleAiming = component.AccumulationSolidAngleAiming;
      this.AccumulationSpreadStart = component.AccumulationSpreadStart;
      this.AccumulationSpreadEnd = component.AccumulationSpreadEnd;
      this.ZoomFireDelay = component.ZoomFireDelay;
      this.MultishotMultiplier = component.MultishotMultiplier;
      this.ReloadingDuringAccumulation = component.ReloadingDuringAccumulation;
      this.AccumulationResetAfterShot = component.AccumulationResetAfterShot;
      this.ProjectileFiringRate = component.ProjectileFiringRate;
      this.ProjectilePrefabName = component.ProjectilePrefabName;
      this.Damage = component.Damage;
      this.DamageRadius = component.DamageRadius;
      this.Range = component.Range;
      this.DamageForce = component.DamageForce;
      this.ReloadTransferAmount = component.ReloadTransferAmount;
      this.IsSingleShot = component.IsSingleShot;
      this.UseSingleProjectile = component.UseSingleProjectile;
      this.DisableCharacterScatterWalk = component.DisableCharacterScatterWalk;
      this.DisableCharacterScatterRun = component.DisableCharacterScatterRun;
      this.DisableCharacterScatterAim = component.DisableCharacterScatterAim;
      this.weaponStartOffsetWalkScatter = component.weaponStartOffsetWalkScatter;
      this.weaponStartOffsetRunScatter = component.weaponStartOffsetRunScatter;
      this.weaponMaxScatter = component.weaponMaxScatter;
      this.weaponMoveWalkScatterInc = component.weaponMoveWalkScatterInc;
      this.weaponMoveScatterIncMovingFactor = component.weaponMoveScatterIncMovingFactor;
      this.weaponMoveRunScatterInc = component.weaponMoveRunScatterInc;
      this.weaponMoveScatterDesc = component.weaponMoveScatterDesc;
      this.isMachineGun = component.isMachineGun;
      this.FireRateInc = component.FireRateInc;
      this.FireRateDesc = component.FireRateDesc;
      this.FireRateMax = component.FireRateMax;
      // Persist is copied last, like every other field. The method keeps no reference to the
      // component after it returns.
      this.Persist = component.Persist;
    }
    
    /// <summary>
    /// Entry point for callers that hold only a Component, as declared by VoodooPreset. The
    /// explicit cast throws InvalidCastException for a component of another type, before any field
    /// is copied. A null passes the cast and then fails inside the typed overload.
    /// </summary>
    public override void Serialize(Component component)
    {
      this.Serialize((vp_FPPistolBarrage)component);
    }
    
    /// <summary>
    /// Reverse of Serialize: writes the same 50 fields back onto the component, overwriting what it
    /// held. Both methods list exactly the same members, so Serialize from one component followed
    /// by Deserialize onto another carries every value across.
    /// </summary>
    public void Deserialize(vp_FPPistolBarrage component)
    {
      component.ProjectileTapFiringRate = this.ProjectileTapFiringRate;
      component.Autofire = this.Autofire;
      component.AutofireDelay = this.AutofireDelay;
      component.ProjectileCount = this.ProjectileCount;
      component.ProjectileSpread = this.ProjectileSpread;
      component.ProjectileMaxSpread = this.ProjectileMaxSpread;
      component.SpreadRiseValue = this.SpreadRiseValue;
      component.SpreadChillOut = this.SpreadChillOut;
      component.RecoilRiseValue = this.RecoilRiseValue;
      component.RecoilMaxValue = this.RecoilMaxValue;
      component.ReloadTime = this.ReloadTime;
      component.InstantReloadChance = this.InstantReloadChance;
      component.AccumulationTime = this.AccumulationTime;
      component.AccumulationReleaseTime = this.AccumulationReleaseTime;
      component.AccumulationShotFull = this.AccumulationShotFull;
      component.AccumulationSlowdown = this.AccumulationSlowdown;
      component.AccumulationAmmoSpend = this.AccumulationAmmoSpend;
      component.AccumulationLockOnAccActivity = this.AccumulationLockOnAccActivity;
      component.AccumulationOffTime = this.AccumulationOffTime;
      component.AccumulationSolidAngleAiming = this.AccumulationSolidAngleAiming;
      component.AccumulationSpreadStart = this.AccumulationSpreadStart;
      component.AccumulationSpreadEnd = this.AccumulationSpreadEnd;
      component.ZoomFireDelay = this.ZoomFireDelay;
      component.MultishotMultiplier = this.MultishotMultiplier;
      component.ReloadingDuringAccumulation = this.ReloadingDuringAccumulation;
      component.AccumulationResetAfterShot = this.AccumulationResetAfterShot;
      component.ProjectileFiringRate = this.ProjectileFiringRate;
      // The prefab name is passed on as the same string reference; no prefab is looked up or
      // loaded here.
      component.ProjectilePrefabName = this.ProjectilePrefabName;
      component.Damage = this.Damage;
      component.DamageRadius = this.DamageRadius;
      component.Range = this.Range;
      component.DamageForce = this.DamageForce;
      component.ReloadTransferAmount = this.ReloadTransferAmount;
      component.IsSingleShot = this.IsSingleShot;
      component.UseSingleProjectile = this.UseSingleProjectile;
      component.DisableCharacterScatterWalk = this.DisableCharacterScatterWalk;
      component.DisableCharacterScatterRun = this.DisableCharacterScatterRun;
      component.DisableCharacterScatterAim = this.DisableCharacterScatterAim;
      component.weaponStartOffsetWalkScatter = this.weaponStartOffsetWalkScatter;
      component.weaponStartOffsetRunScatter = this.weaponStartOffsetRunScatter;
      component.weaponMaxScatter = this.weaponMaxScatter;
      component.weaponMoveWalkScatterInc = this.weaponMoveWalkScatterInc;
      component.weaponMoveScatterIncMovingFactor = this.weaponMoveScatterIncMovingFactor;
      component.weaponMoveRunScatterInc = this.weaponMoveRunScatterInc;
      component.weaponMoveScatterDesc = this.weaponMoveScatterDesc;
      component.isMachineGun = this.isMachineGun;
      component.FireRateInc = this.FireRateInc;
      component.FireRateDesc = this.FireRateDesc;
      component.FireRateMax = this.FireRateMax;
      component.Persist = this.Persist;
    }
    
    /// <summary>
    /// Same cast-and-forward as the Component overload of Serialize. A mismatched type throws
    /// before the component is modified.
    /// </summary>
    public override void Deserialize(Component component)
    {
      this.Deserialize((vp_FPPistolBarrage)component);
    }
    
    /// <summary>
    /// Builds the preset through ScriptableObject.CreateInstance, which Unity uses for
    /// ScriptableObject types in place of new. The result exists only in memory, with numbers at
    /// zero and flags at false, until something saves it.
    /// </summary>
    public static vp_FPPistolBarragePreset Create()
    {
      return (vp_FPPistolBarragePreset)ScriptableObject.CreateInstance(typeof(vp_FPPistolBarragePreset));
    }
    
    /// <summary>
    /// Sets the one field numbered by token to nextValue. Each branch unboxes with a direct cast,
    /// so the boxed value must have exactly the field's type: token 1 with (object)0.5f works, but
    /// with (object)0.5, a double, it throws InvalidCastException. A token outside 1 to 50, such as
    /// 0 or 51, matches no branch, and the method returns without changing anything.
    /// </summary>
    public override void UpdateField(int token, object nextValue)
    {
      // Tokens are tested one after another from 1 upward, so token 50 fails 49 comparisons first.
      // Every branch returns right after its single assignment.
      if ((token == 1))
      {
        this.ProjectileTapFiringRate = ((float)(nextValue));
        return ;
      }
      if ((token == 2))
      {
        this.Autofire = ((float)(nextValue));
        return ;
      }
      if ((token == 3))
      {
        this.AutofireDelay = ((float)(nextValue));
        return ;
      }
      if ((token == 4))
      {
        this.ProjectileCount = ((float)(nextValue));
        return ;
      }
      if ((token == 5))
      {
        this.ProjectileSpread = ((float)(nextValue));
        return ;
      }
      if ((token == 6))
      {
        this.ProjectileMaxSpread = ((float)(nextValue));
        return ;
      }
      if ((token == 7))
      {
        this.SpreadRiseValue = ((float)(nextValue));
        return ;
      }
      if ((token == 8))
      {
        this.SpreadChillOut = ((float)(nextValue));
        return ;
      }
      if ((token == 9))
      {
        this.RecoilRiseValue = ((float)(nextValue));
        return ;
      }
      if ((token == 10))
      {
        this.RecoilMaxValue = ((float)(nextValue));
        return ;
      }
      if ((token == 11))
      {
        this.ReloadTime = ((float)(nextValue));
        return ;
      }
      if ((token == 12))
      {
        this.InstantReloadChance = ((float)(nextValue));
        return ;
      }
      if ((token == 13))
      {
        this.AccumulationTime = ((float)(nextValue));
        return ;
      }
      if ((token == 14))
      {
        this.AccumulationReleaseTime = ((float)(nextValue));
        return ;
      }
      if ((token == 15))
      {
        // Token 15 is the first bool field. Unboxing a null nextValue into a bool, float or int
        // throws NullReferenceException.
        this.AccumulationShotFull = ((bool)(nextValue));
        return ;
      }
      if ((token == 16))
      {
        this.AccumulationSlowdown = ((float)(nextValue));
        return ;
      }
      if ((token == 17))
      {
        // Token 17 unboxes to int: (object)2 works and (object)2f throws.
        this.AccumulationAmmoSpend = ((int)(nextValue));
        return ;
      }
      if ((token == 18))
      {
        this.AccumulationLockOnAccActivity = ((bool)(nextValue));
        return ;
      }
      if ((token == 19))
      {
        this.AccumulationOffTime = ((float)(nextValue));
        return ;
      }
      if ((token == 20))
      {
        this.AccumulationSolidAngleAiming = ((float)(nextValue));
        return ;
      }
      if ((token == 21))
      {
        this.AccumulationSpreadStart = ((float)(nextValue));
        return ;
      }
      if ((token == 22))
      {
        this.AccumulationSpreadEnd = ((float)(nextValue));
        return ;
      }
      if ((token == 23))
      {
        this.ZoomFireDelay = ((float)(nextValue));
        return ;
      }
      if ((token == 24))
      {
        this.MultishotMultiplier = ((int)(nextValue));
        return ;
      }
      if ((token == 25))
      {
        this.ReloadingDuringAccumulation = ((bool)(nextValue));
        return ;
      }
      if ((token == 26))
      {
        this.AccumulationResetAfterShot = ((bool)(nextValue));
        return ;
      }
      if ((token == 27))
      {
        this.ProjectileFiringRate = ((float)(nextValue));
        return ;
      }
      if ((token == 28))
      {
        // Token 28 is a reference cast, so a null nextValue is stored as it is, while a boxed
        // number throws InvalidCastException.
        this.ProjectilePrefabName = ((string)(nextValue));
        return ;
      }
      if ((token == 29))
      {
        this.Damage = ((float)(nextValue));
        return ;
      }
      if ((token == 30))
      {
        this.DamageRadius = ((float)(nextValue));
        return ;
      }
      if ((token == 31))
      {
        this.Range = ((float)(nextValue));
        return ;
      }
      if ((token == 32))
      {
        this.DamageForce = ((float)(nextValue));
        return ;
      }
      if ((token == 33))
      {
        this.ReloadTransferAmount = ((int)(nextValue));
        return ;
      }
      if ((token == 34))
      {
        this.IsSingleShot = ((bool)(nextValue));
        return ;
      }
      if ((token == 35))
      {
        this.UseSingleProjectile = ((bool)(nextValue));
        return ;
      }
      if ((token == 36))
      {
        this.DisableCharacterScatterWalk = ((bool)(nextValue));
        return ;
      }
      if ((token == 37))
      {
        this.DisableCharacterScatterRun = ((bool)(nextValue));
        return ;
      }
      if ((token == 38))
      {
        this.DisableCharacterScatterAim = ((bool)(nextValue));
        return ;
      }
      if ((token == 39))
      {
        this.weaponStartOffsetWalkScatter = ((float)(nextValue));
        return ;
      }
      if ((token == 40))
      {
        this.weaponStartOffsetRunScatter = ((float)(nextValue));
        return ;
      }
      if ((token == 41))
      {
        this.weaponMaxScatter = ((float)(nextValue));
        return ;
      }
      if ((token == 42))
      {
        this.weaponMoveWalkScatterInc = ((float)(nextValue));
        return ;
      }
      if ((token == 43))
      {
        this.weaponMoveScatterIncMovingFactor = ((float)(nextValue));
        return ;
      }
      if ((token == 44))
      {
        this.weaponMoveRunScatterInc = ((float)(nextValue));
        return ;
      }
      if ((token == 45))
      {
        this.weaponMoveScatterDesc = ((float)(nextValue));
        return ;
      }
      if ((token == 46))
      {
        this.isMachineGun = ((bool)(nextValue));
        return ;
      }
      if ((token == 47))
      {
        this.FireRateInc = ((float)(nextValue));
        return ;
      }
      if ((token == 48))
      {
        this.FireRateDesc = ((float)(nextValue));
        return ;
      }
      if ((token == 49))
      {
        this.FireRateMax = ((float)(nextValue));
        return ;
      }
      if ((token == 50))
      {
        // Token 50 is the last branch. Any larger token leaves the method after this test and has
        // no effect.
        this.Persist = ((bool)(nextValue));
        return ;
      }
    }
  }
}
