/*
 * Holds a column name string, which nameof makes equal to "Name".
 */
namespace NextTube.Common.Constants
{
    public static class ColumnNames
    {
        public static string Name => nameof(Name);
    }
}
