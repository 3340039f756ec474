using System.Windows;

namespace SnagitCommonDotNet.ProgramOutput
{
	/// <summary>
	/// Interaction logic for SelectProgramOutputWindow.xaml
	/// </summary>
	public partial class SelectProgramOutputWindow : Window
	{
		public SelectProgramOutputWindow()
		{
			// Must run first; ProgramListBox stays null until the XAML loads.
			InitializeComponent();
		}
	}
}
