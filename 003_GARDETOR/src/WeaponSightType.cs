/*
 * Weapon sight kinds, from None at 0 to SelfTriggering at 7.
 */
using UnityEngine;

public enum WeaponSightType
{
    None,
    Open,
    Sniper,
    Accum,
    Collimator,
    Multishot,
    Detonate,
    SelfTriggering,
}
