/*
 * Exposes a license key string as an internal compile-time constant within this assembly.
 */
namespace Coherent.UI
{
    internal static class License
    {
        public const string COHERENT_KEY = "YOUR_COHERENT_UI_LICENSE_KEY";
    }
}
