/*
 * Maps a line name to the address of its tile image on a fixed host. The name is upper-cased and
 * compared with known spellings, and several spellings share one image. A name that matches
 * nothing still yields a URL, which ends at the folder with no file name.
 */
using NextTube.Common.Interfaces;

namespace NextTube.Common.Services
{
    public class OnlineTileService : IOnlineTileService
    {
        /// <summary>
        /// Matching ignores case through ToUpperInvariant; a null name returns an empty string instead of a
        /// URL.
        /// </summary>
        public string GetUrl(string lineName)
        {
            if (lineName == null)
            {
                return string.Empty;
            }

            string imageName = string.Empty;
            
            // Case labels are upper-case literals because the upper-cased name must equal them
            // exactly, so "Hammersmith and City" becomes "HAMMERSMITH AND CITY" and selects
            // Ham.png; surrounding spaces are not trimmed, so " Central" falls to default.
            switch (lineName.ToUpperInvariant())
            {
                case "BAKERLOO":
                    imageName = "Bakerloo.png";
                    break;
                case "CENTRAL":
                    imageName = "Central.png";
                    break;
                case "CIRCLE":
                // The combined Circle and Hammersmith & City name uses the Circle image, not the
                // Ham one.
                case "CIRCLE, HAMMERSMITH & CITY":
                    imageName = "Circle.png";
                    break;
                case "DISTRICT":
                    imageName = "District.png";
                    break;
                case "DLR":
                    imageName = "DLR.png";
                    break;
                case "HAMMERSMITH & CITY":
                case "HAMMERSMITH AND CITY":
                    imageName = "Ham.png";
                    break;
                case "JUBILEE":
                    imageName = "Jubilee.png";
                    break;
                case "METROPOLITAN":
                    imageName = "Metro.png";
                    break;
                case "NORTHERN":
                    imageName = "Northern.png";
                    break;
                case "OVERGROUND":
                case "LONDON OVERGROUND":
                    imageName = "Over.png";
                    break;
                case "TFL RAIL":
                    imageName = "TR.png";
                    break;
                case"TRAMS":
                    imageName = "Trams.png";
                    break;
                case "PICCADILLY":
                    imageName = "Pic.png";
                    break;
                case "VICTORIA":
                    imageName = "Vic.png";
                    break;
                case "WATERLOO & CITY":
                case "WATERLOO AND CITY":
                    imageName = "Wat.png";
                    break;
                // Unmatched names leave imageName empty; "Tram" becomes "TRAM", misses "TRAMS",
                // and gives the folder URL ending in a slash.
                default:
                    break;
            }

            return $"https://line-tiles.example/images/{imageName}";
        }
    }
}
