/*
 * Maps a number linearly from the input range onto the output range for bindings, and maps it back
 * again in ConvertBack.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    public class DoubleMappingConverter : IValueConverter
    {
        public double InputMax { get; set; }
        public double InputMin { get; set; }
        public double OutputMin { get; set; }
        public double OutputMax { get; set; }

        /// <summary>
        /// The defaults map 0..1 onto 0..1, so an unconfigured converter returns numbers unchanged.
        /// </summary>
        public DoubleMappingConverter()
        {
            InputMax = OutputMax = 1;
            InputMin = OutputMin = 0;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-numeric input is passed through as it is; parsing uses the current
            // culture.
            if (!double.TryParse(value?.ToString(), out var doubleConversion))
                return value;
            // Example: input 0..10, output 100..200, value 5 gives scale 0.5 and result 150; equal
            // InputMin and InputMax divide by zero.
            var scale = (doubleConversion - InputMin) / (InputMax - InputMin);
            return OutputMin + (scale * (OutputMax - OutputMin));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!double.TryParse(value?.ToString(), out var doubleConversion))
                return value;
            var scale = (doubleConversion - OutputMin) / (OutputMax - OutputMin);
            return InputMin + (scale * (InputMax- InputMin));
        }
    }
}
