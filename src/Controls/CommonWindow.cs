using System.Windows;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// Base of the library's windows: shown in the task bar only when no owner is set, and
    /// centred on its owner.
    /// </summary>
    public class CommonWindow : Window
    {
        public CommonWindow()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
