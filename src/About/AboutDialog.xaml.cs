/*
 * Code-behind of the About window; it only loads the window's markup.
 */
using System.Windows;

namespace SnagitCommonDotNet.About
{
    public partial class AboutDialog : Window
    {
        public AboutDialog()
        {
            InitializeComponent();
        }
    }
}
