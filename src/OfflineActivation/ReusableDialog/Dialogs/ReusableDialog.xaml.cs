using System;
using System.Windows;
using System.Windows.Input;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using WPFCommonControls.AttachedBehaviors;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.Dialogs
{
	/// <summary>
	///     Interaction logic for ReusableDialog.xaml
	/// </summary>
	public partial class ReusableDialog
	{
		/// <summary>
		/// The content's view model becomes this window's DataContext, so the footer bindings and
		/// ButtonClicked read the same object the content uses.
		/// </summary>
		public ReusableDialog(ReusableDialogContent content)
		{
			InitializeComponent();
			ReusableDialogContent.Content = content;
			ViewModel = content.ViewModel;
			KeyDown += CloseWindowOnEscape;
			Deactivated += CheckPopup;
			LocationChanged += CheckPopup;
			Closed += DialogClosed;
		}

		private void DialogClosed(object sender, EventArgs e)
		{
			Cleanup();
		}

		private void Cleanup()
		{
			// Dropping the content on close releases the view model and content tree held by this
			// window.
			Content = null;
		}

		/// <summary>
		///     The main static method to show this dialog
		/// </summary>
		/// <param name="content">ReusableDialogContent object that you want to show dialog around</param>
		/// <returns>The button that was clicked</returns>
		public static ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content)
		{
			var dialog = CreateReusableDialog(content, Application.Current.MainWindow);
			// ShowDialog returns a value whenever the window closes, so any close reports the view
			// model's ButtonClicked; None is returned only if no value comes back.
			return dialog.ShowDialog().HasValue ? dialog.ButtonClicked : ReusableDialogButtonType.None;
		}

		/// <summary>
		///     Sometimes the result of the dialog is desired and not just whether to show the tip again
		/// </summary>
		/// <example>
		///     if(DialogResult == true){
		///     // Do some processing
		///     }
		/// </example>
		public static bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar = false)
		{
			// A dialog closed without setting DialogResult yields null, which is treated as false.
			return CreateReusableDialog(content, owner, showInTaskbar).ShowDialog().GetValueOrDefault();
		}

		public static bool ShowModal(ReusableDialogContent content, bool showInTaskbar = false)
		{
			return ShowModal(content, Application.Current.MainWindow, showInTaskbar);
		}

		private static ReusableDialog CreateReusableDialog(ReusableDialogContent content, Window owner,
			bool showInTaskbar = false)
		{
			return new ReusableDialog(content)
				   {
					   Owner = owner,
					   ShowInTaskbar = showInTaskbar,
					   WindowStartupLocation = WindowStartupLocation.CenterOwner
				   };
		}

		/// <summary>
		///     The context for the dialog that the data will be bound to
		/// </summary>
		public ReusableDialogViewModel ViewModel
		{
			get => DataContext as ReusableDialogViewModel;
			set => DataContext = value;
		}

		private void CloseWindowOnEscape(object sender, KeyEventArgs e)
		{
			// Cancel the window with the Escape Key in certain cases
			if (ViewModel.EnableEscapeKey)
			{
				if (e.Key == Key.Escape)
				{
					e.Handled = true;
					DialogResult = false;
					Close();
				}
			}
		}

		private void CheckPopup(object sender, EventArgs e)
		{
			PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(false);
		}

		private ReusableDialogButtonType ButtonClicked => ViewModel.ButtonClicked;

		/// <summary>
		///     Sets the height for the window according to whether the footer shows
		/// </summary>
		public void SetHeightForContent(double contentHeight)
		{
			var viewModel = DataContext as ReusableDialogViewModel;

			// The 35 allows for chrome above the content and the 60 for the separator and button
			// row; for example, contentHeight = 200 with the footer shown gives 295.
			var windowHeight = contentHeight + 35;
			if (viewModel.ShouldShowFooter)
			{
				windowHeight += 60;
			}

			// SizeToContent must be turned off first, or WPF keeps sizing the window to its
			// content and ignores the explicit Height.
			SizeToContent = SizeToContent.Manual;
			Height = windowHeight;
		}
	}
}
