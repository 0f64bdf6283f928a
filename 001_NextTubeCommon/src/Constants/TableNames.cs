/*
 * Exposes table names as strings, each equal to its own property name through nameof, such as
 * "Lines".
 */
namespace NextTube.Common.Constants
{
    public static class TableNames
    {
        public static string Lines => nameof(Lines);

        public static string Stations => nameof(Stations);

        public static string StationLines => nameof(StationLines);

        public static string BusStopPoints => nameof(BusStopPoints);
    }
}
