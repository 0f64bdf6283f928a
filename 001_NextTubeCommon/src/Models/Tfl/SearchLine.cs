namespace NextTube.Common.Models.Tfl
{
    /// <summary>
    /// A line serving a stop point found by a search.
    /// </summary>
    public class SearchLine
    {
    }
}
