/*
 * Binding converter that picks what an output's options area should display. It returns the output
 * view model's Options when present, otherwise the output view model itself, and null for any
 * other value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs.Options
{
    [ValueConversion(typeof(OutputViewModel), typeof(ViewModelBase))]
    internal class OutputOptionsContextConverter : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is OutputViewModel outputVM)
            {
                return outputVM.Options ?? outputVM as object;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
