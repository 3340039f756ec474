using System.Windows.Controls;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Outputs.Options
{
	/// <summary>
	/// A view for a global options page for output settings. Will contain a list of plugins that users can select.
	/// Each plugin's properties will be shown in a {ContentPresenter} bound to the SelectedItem in the {ListBox}.
	/// </summary>
	public partial class OutputOptionsControl : UserControl
	{
		public OutputOptionsControl()
		{
			// DataContext is set before InitializeComponent so bindings resolve against the output
			// manager view model from the start.
			DataContext = DependencyContainer.Resolve<IOutputManager>().ViewModel;
			InitializeComponent();
		}
	}
}
