/// <summary>
/// Two social networks: VK as 0 and FB as 1.
/// </summary>
public enum SocialNetworkType
{
    VK,
    FB
}
