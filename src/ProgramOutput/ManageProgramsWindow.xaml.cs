using System.Windows;

namespace SnagitCommonDotNet.ProgramOutput
{
	/// <summary>
	/// Interaction logic for ManageProgramsWindow.xaml
	/// </summary>
	public partial class ManageProgramsWindow : Window
	{
		public ManageProgramsWindow()
		{
			// Creates ProgramListBox from the XAML; it stays null until this runs.
			InitializeComponent();
		}
	}
}
