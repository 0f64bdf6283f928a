/*
 * A single named constant that identifies the nearby-options page by key.
 */
namespace NextTube.XF.Enums
{
    public enum PageKeys
    {
        NearbyOptionsPage
    }
}
