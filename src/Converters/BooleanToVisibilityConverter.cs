/*
 * Maps a boolean binding value onto Visible or Collapsed, and maps a Visibility back to a boolean.
 * The parameter and culture arguments are ignored.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SYSlog.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is read as a nullable bool, so null, false and any non-bool value all give
            // Collapsed; only true gives Visible.
            return value as bool? == true ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visible maps back to true; Collapsed or a value that is not a Visibility gives
            // false.
            if (value is Visibility) return (Visibility)value == Visibility.Visible;
            return false;
        }

    }
}
