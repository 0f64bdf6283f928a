using System;
using System.Globalization;
using Xamarin.Forms;

namespace NextTube.XF.Converters
{
    /// <summary>
    /// Turns true into false and false into true, so one flag can show one view and hide another.
    /// </summary>
    public class BoolToInverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not bool, including null, are returned unchanged.
            return value is bool boolValue ? !boolValue : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
