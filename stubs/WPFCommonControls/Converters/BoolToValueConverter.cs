// Stand-in for the maker's WPFCommonControls library (not served by any registry): maps a bool to
// one of two values of T, and back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
    public class BoolToValueConverter<T> : IValueConverter
    {
        public T TrueValue { get; set; }

        public T FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is bool b && b ? TrueValue : FalseValue;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value != null && EqualityComparer<T>.Default.Equals((T)value, TrueValue);
    }
}
