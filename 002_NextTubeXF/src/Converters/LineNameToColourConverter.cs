using System;
using System.Globalization;
using Xamarin.Forms;

namespace NextTube.XF.Converters
{
    public class LineNameToColourConverter : IValueConverter
    {
        /// <summary>
        /// Returns an ARGB hex string for a line name, matched case-insensitively; null or unknown
        /// names give white.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var lineName = value != null ? value.ToString() : string.Empty;
            var temp = "#FFFFFFFF";

            // A null parameter or "B" in any case selects the background colour; any other
            // parameter selects the foreground colour.
            var isBackground = parameter == null || parameter.ToString().ToUpper() == "B" ? "B" : "F";

            switch (lineName.ToUpperInvariant())
            {
                case "BAKERLOO":
                    temp = isBackground == "B" ? "#FFAE6118" : "#FFFFFFFF";
                    break;
                case "CENTRAL":
                    temp = isBackground == "B" ? "#FFE41F1F" : "#FFFFFFFF";
                    break;
                case "CIRCLE":
                // Alternative spellings and combined names share a case so each form maps to the
                // same colours.
                case "CIRCLE, HAMMERSMITH & CITY":
                    // This line pairs its background with a non-white foreground, unlike most
                    // lines here.
                    temp = isBackground == "B" ? "#FFF8D42D" : "#FF113892";
                    break;
                case "DISTRICT":
                    temp = isBackground == "B" ? "#FF007229" : "#FFFFFFFF";
                    break;
                case "DLR":
                    temp = isBackground == "B" ? "#FF00BBB4" : "#FFFFFFFF";
                    break;
                case "HAMMERSMITH & CITY":
                case "HAMMERSMITH AND CITY":
                    temp = isBackground == "B" ? "#FFE899A8" : "#FF113892";
                    break;
                case "JUBILEE":
                    temp = isBackground == "B" ? "#FF686E72" : "#FFFFFFFF";
                    break;
                case "METROPOLITAN":
                    temp = isBackground == "B" ? "#FF893267" : "#FFFFFFFF";
                    break;
                case "NORTHERN":
                    temp = isBackground == "B" ? "#FF000000" : "#FFFFFFFF";
                    break;
                case "OVERGROUND":
                case "LONDON OVERGROUND":
                    temp = isBackground == "B" ? "#FFF86C00" : "#FFFFFFFF";
                    break;
                case "TFL RAIL":
                    temp = isBackground == "B" ? "#FF0019A8" : "#FFFFFFFF";
                    break;
                case "TRAMS":
                    temp = isBackground == "B" ? "#FF66CC00" : "#FFFFFFFF";
                    break;
                case "PICCADILLY":
                    temp = isBackground == "B" ? "#FF0450A1" : "#FFFFFFFF";
                    break;
                case "VICTORIA":
                    temp = isBackground == "B" ? "#FF009FE0" : "#FFFFFFFF";
                    break;
                case "WATERLOO AND CITY":
                case "WATERLOO & CITY":
                    temp = isBackground == "B" ? "#FF70C3CE" : "#FF113892";
                    break;
                default:
                    break;
            }

            return temp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
