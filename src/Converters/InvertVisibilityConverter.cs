/*
 * Turns Visible into Collapsed and any other value into Visible, for showing one element opposite
 * another; ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    public class InvertVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-Visibility value counts as Collapsed and so yields Visible; Hidden
            // also yields Visible.
            if ((value as System.Windows.Visibility?).GetValueOrDefault(System.Windows.Visibility.Collapsed) ==
                System.Windows.Visibility.Visible)
                return System.Windows.Visibility.Collapsed;
            return System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
