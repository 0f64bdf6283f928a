/*
 * Contract that maps a line name to an image URL string.
 */
namespace NextTube.Common.Interfaces
{
    public interface IOnlineTileService
    {
        string GetUrl(string lineName);
    }
}
