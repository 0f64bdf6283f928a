namespace NextTube.Common.Models.CustomApi
{
    /// <summary>
    /// One station found by a name search.
    /// </summary>
    public class NameSearchResult
    {
    }
}
