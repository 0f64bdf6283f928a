/*
 * Unwraps the tapped item from a list's ItemTappedEventArgs so a binding receives the data object
 * itself, and it converts one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace NextTube.XF.Converters
{
    public class ItemTappedEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other type, null included, throws instead of passing through unchanged.
            if (!(value is ItemTappedEventArgs))
                throw new ArgumentException("Expected value to be of type ItemTappedEventArgs", nameof(value));

            ItemTappedEventArgs convertedValue = (ItemTappedEventArgs)value;

            return convertedValue.Item;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
