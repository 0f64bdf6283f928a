/*
 * Contract for trimming station or line names and checking station exclusion.
 */
namespace NextTube.Common.Interfaces
{
    public interface ITrimmingHelper
    {
        string Trim(string stationOrLine);

        bool IsInOptionalExclusionList(string stationName);
    }
}
