/*
 * Closes BoolToValueConverter over string, defaulting its TrueValue and FalseValue to matching
 * text.
 */
using WPFCommonControls.Converters;

namespace SnagitCommonDotNet.Converters
{
    public class BoolStringConverter : BoolToValueConverter<string>
    {
        public BoolStringConverter()
        {
            TrueValue = "True";
            FalseValue = "False";
        }
    }
}
