/*
 * Named constants for the two nearby-option values passed between pages.
 */
namespace NextTube.XF.Enums
{
    public enum NavParamNames
    {
        NearbyOptions,
        NearbySelectedOption
    }
}
