/*
 * Read-only view of user and device facts: user id and nick, system language, region and script
 * codes, device name, model, OS and type, device identifiers, system and graphics memory sizes,
 * other-audio state, culture info and screen safe-area insets.
 */
using System.Globalization;
using UnityEngine;

public interface ISystemInfoSource
{
    int UserId { get; }
    string UserNick { get; }
    
    string SystemLanguageCode { get; }
    string SystemRegionCode { get; }
    string SystemScriptCode  { get; }
    
    string DeviceName { get; }
    string DeviceModel { get; }
    string DeviceOS { get; }
    DeviceTypeInfo DeviceLocalType { get; }
    string UDID { get; }
    string AdvertisingIdentifier { get; }
    
    string FullDeviceInfo { get; }
    
    bool IsOtherAudioPlaying();

    int SystemMemorySize { get; }
    int GfxMemorySize { get; }

    CultureInfo GetCultureInfo();
    bool IsScreenSafeAreaEnabled();
    ScreenSafeAreaInsets GetScreenSafeAreaInsets();
}
