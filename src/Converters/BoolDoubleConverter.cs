/*
 * Closes the generic BoolToValueConverter over double without adding members.
 */
using WPFCommonControls.Converters;

namespace SnagitCommonDotNet.Converters
{
    public class BoolDoubleConverter : BoolToValueConverter<double>
    {
    }
}
