/*
 * Two entity kinds: Station is explicitly zero, so Line is one.
 */
namespace NextTube.Common.Constants
{
    public enum EntityType
    {
        Station = 0,
        Line
    }
}
