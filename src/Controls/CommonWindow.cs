using System.Windows;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// Base of the library's windows: kept out of the task bar and centred on its owner.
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
