/*
 * Defines the onboarding dialog window, whose XAML binds to the view model passed to the
 * constructor; that view model creates, shows and closes it.
 */
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IUE
{
    /// <summary>
    /// Interaction logic for OnboardingWindow.xaml
    /// </summary>
    [IgnoreWindowForParenting]
    public partial class OnboardingWindow : CommonWindow
    {
        public OnboardingWindow(OnboardingWindowVm viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
