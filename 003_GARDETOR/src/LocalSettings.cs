/*
 * A client settings record: an app id and token, version strings, a preprod server address and
 * client app addresses by key.
 */
using System.Collections.Generic;

public class LocalSettings
{
    public int id;
    public string fyberAppId;
    public string fyberSecurityToken;
    public string clientMinimumVersion;
    public string clientPreprodVersion;
    public string preprodServerUrl;
    public Dictionary<string, string> clientAppUrls;
}
