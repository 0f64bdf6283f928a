/*
 * Contract for user settings. Each setting pairs a read-only default with a read-write current
 * value, and the integer settings also expose their allowed choices as a sequence.
 */
using System.Collections.Generic;

namespace NextTube.XF.Interfaces
{
    public interface ISettingsService
    {
        bool ShowGoodLinesDefault { get; }
        bool ShowGoodLines { get; set; }

        int MaxTrainsPerPlatformDefault { get; }
        int MaxTrainsPerPlatform { get; set; }
        IEnumerable<int> MaxTrainsPerPlatformValues { get; }

        int RefreshArrivalsEveryXSecondsDefault { get; }
        int RefreshArrivalsEveryXSeconds { get; set; }
        IEnumerable<int> RefreshArrivalsEveryXSecondsValues { get; }

        int UpdateLocationEveryXSecondsDefault { get; }
        int UpdateLocationEveryXSeconds { get; set; }
        IEnumerable<int> UpdateLocationEveryXSecondsValues { get; }
    }
}
