namespace NextTube.Common.Models.CustomApi
{
    /// <summary>
    /// One bus stop found by a name search.
    /// </summary>
    public class BusStopNameSearchResult
    {
    }
}
