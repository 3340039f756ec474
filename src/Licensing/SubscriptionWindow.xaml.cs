/*
 * Window for the subscription view; its content comes from XAML loaded by InitializeComponent.
 */
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.Licensing
{
    public partial class SubscriptionWindow : CommonWindow
    {
        public SubscriptionWindow()
        {
            InitializeComponent();
        }
    }
}
