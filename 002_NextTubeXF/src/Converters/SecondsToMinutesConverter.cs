/*
 * Turns an integer count of seconds into a localized arrival label: due, one minute, or a
 * formatted number of minutes.
 */
using NextTube.XF.Resources;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace NextTube.XF.Converters
{
    public class SecondsToMinutesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int seconds)
            {
                // Integer division truncates: 59 gives 0 (due), 119 gives 1 (one minute), 150
                // gives 2; negative counts also fall under "due".
                var minutes = seconds / 60;

                if (minutes < 1)
                    return AppResources.NearbyDue;
                else if (minutes == 1)
                    return AppResources.NearbyOneMinute;
                else
                    return string.Format(AppResources.NearbyXMinutes, minutes);
            }

            // Non-int values, null included, are returned unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
