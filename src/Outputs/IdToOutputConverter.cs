/*
 * Converts between an output ID string and its OutputViewModel for WPF bindings. Each call looks
 * the model up through the IOutputManager resolved from the dependency container.
 */
using System;
using System.Windows.Data;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Outputs
{
    [ValueConversion(typeof(string), typeof(OutputViewModel))]
    public class IdToOutputConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string id = (string)value;
            return DependencyContainer.Resolve<IOutputManager>().GetOutputVmById(id);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var outputVm = (OutputViewModel)value;
            // A null selection maps back to the ID of the OutputViewModel.None placeholder, which
            // GetOutputVmById turns back into None.
            if (outputVm == null)
                return OutputViewModel.None.OutputId;

            return outputVm.OutputId;
        }
    }
}
