/*
 * Declares three shared, read-only banner sizes for one ad network, each pairing that network's
 * name with a BannerSize of width and height.
 */
namespace FyberPlugin
{
	public class FacebookNetworkBannerSizes
	{
    private const string NETWORK_NAME = "FacebookAudienceNetwork";

    public static readonly NetworkBannerSize BANNER_50 = new NetworkBannerSize ( NETWORK_NAME, new BannerSize ( -1, 50 ) );
    public static readonly NetworkBannerSize BANNER_90 = new NetworkBannerSize ( NETWORK_NAME, new BannerSize ( -1, 90 ) );
    public static readonly NetworkBannerSize RECTANGLE_HEIGHT_250 = new NetworkBannerSize ( NETWORK_NAME, new BannerSize ( 300, 250 ) );
	}
}
