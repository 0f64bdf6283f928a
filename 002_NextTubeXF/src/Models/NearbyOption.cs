/*
 * A selectable station-and-line pair; StationLineComboName joins them as "Station / Line", e.g.
 * "Bank / Central".
 */
namespace NextTube.XF.Models
{
    public class NearbyOption
    {
        public string NaptanId { get; set; }
        public string LineName { get; set; }
        public string StationName { get; set; }

        public string StationLineComboName
        {
            get { return $"{StationName} / {LineName}"; }
        }

        public bool IsSelected { get; set; }
    }
}
