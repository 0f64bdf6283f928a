/*
 * Maps a line name to an ARGB hex colour string, either a background or a foreground (text)
 * colour, picked by the converter parameter. Matching ignores case, and several lines accept other
 * spellings. Names it does not recognise get white in both modes, and it converts one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace NextTube.XF.Converters
{
    public class LineNameToColourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value becomes an empty string, which matches no case and so yields the
            // default white.
            var lineName = value != null ? value.ToString() : string.Empty;
            // Default for unknown names, and also the foreground for most of the listed lines.
            var colour = "#FFFFFFFF";

            // No parameter, or "B" in any case, selects background; any other parameter selects
            // foreground, e.g. "f" gives "F".
            var isBackground = parameter == null || parameter.ToString().ToUpper() == "B" ? "B" : "F";

            // Example: "Hammersmith and City" upper-cases to a listed label, so parameter "F"
            // returns "#FF113892" and no parameter returns "#FFE899A8".
            switch (lineName.ToUpperInvariant())
            {
                case "BAKERLOO":
                    colour = isBackground == "B" ? "#FFAE6118" : "#FFFFFFFF";
                    break;
                case "CENTRAL":
                    colour = isBackground == "B" ? "#FFE41F1F" : "#FFFFFFFF";
                    break;
                case "CIRCLE":
                // The combined-line label shares the same colours as the single Circle line.
                case "CIRCLE, HAMMERSMITH & CITY":
                    colour = isBackground == "B" ? "#FFF8D42D" : "#FF113892";
                    break;
                case "DISTRICT":
                    colour = isBackground == "B" ? "#FF007229" : "#FFFFFFFF";
                    break;
                case "DLR":
                    colour = isBackground == "B" ? "#FF00BBB4" : "#FFFFFFFF";
                    break;
                case "HAMMERSMITH & CITY":
                case "HAMMERSMITH AND CITY":
                    colour = isBackground == "B" ? "#FFE899A8" : "#FF113892";
                    break;
                case "JUBILEE":
                    colour = isBackground == "B" ? "#FF686E72" : "#FFFFFFFF";
                    break;
                case "METROPOLITAN":
                    colour = isBackground == "B" ? "#FF893267" : "#FFFFFFFF";
                    break;
                case "NORTHERN":
                    colour = isBackground == "B" ? "#FF000000" : "#FFFFFFFF";
                    break;
                case "OVERGROUND":
                case "LONDON OVERGROUND":
                    colour = isBackground == "B" ? "#FFF86C00" : "#FFFFFFFF";
                    break;
                case "TFL RAIL":
                    colour = isBackground == "B" ? "#FF0019A8" : "#FFFFFFFF";
                    break;
                case "TRAMS":
                    colour = isBackground == "B" ? "#FF66CC00" : "#FFFFFFFF";
                    break;
                case "PICCADILLY":
                    colour = isBackground == "B" ? "#FF0450A1" : "#FFFFFFFF";
                    break;
                case "VICTORIA":
                    colour = isBackground == "B" ? "#FF009FE0" : "#FFFFFFFF";
                    break;
                case "WATERLOO AND CITY":
                case "WATERLOO & CITY":
                    colour = isBackground == "B" ? "#FF70C3CE" : "#FF113892";
                    break;
                default:
                    break;
            }

            // The result is a hex string, not a Color object.
            return colour;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
