using data;
using data.user;
using GARDETOR;
using GARDETOR.ResourceSystem;
using GI.Common.StandaloneLogger;
using Arsenal.data;
using data.user.pub.equipment;
using PrideRen.EventModel;
using PrideRen.StreamSerialization.AmfMessage;
using PrideRen.StreamTransport;
using evbenia;
using evbenia.DataObject;
using evbenia.Display;
using evbenia.Translation;
using evbenia.UI;
using evbenia.Util;
using UnityEngine;
using strange.extensions.injector.api;
using Logger = GI.Common.StandaloneLogger.Logger;
using uLink;
using GARDETOR.RoutineWork;
using Clans;
using PrideRen.Misc;

/// <summary>
/// The numbers are explicit, and an int that matches no member casts to an unnamed value instead of
/// failing.
/// </summary>
public enum ArsenalCategory
{
    Weapon = 0,
    Equipment = 1,
    Items = 2,
    Vanity = 3
}

/// <summary>
/// Kind numbers are sparse ids, not positions, and only these five have names here.
/// </summary>
public enum ArsenalKind
{
    Torso = 3,
    Masks = 12,
    BodySkins = 13,
    Insignia = 20,
    WeaponSkins = 21
}
