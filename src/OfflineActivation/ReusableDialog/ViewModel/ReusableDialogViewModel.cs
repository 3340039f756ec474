using SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel
{
	/// <summary>
	/// State of the reusable dialog: the footer buttons, the "don't show again" check box and the
	/// result that closes the window through DialogCloser.
	/// </summary>
	public class ReusableDialogViewModel : ViewModelBase
	{
		private bool _checkBoxChecked;
		private bool? _dialogResult;
		private ReusableDialogButtonType _buttonClicked;
		private RelayCommand<ReusableDialogButtonType> _buttonCommand;

		public string PrimaryButtonText { get; set; }
		public string SecondaryButtonText { get; set; }
		public string ThirdButtonText { get; set; }
		public bool ShouldShowFooter { get; set; } = true;
		public bool EnableEscapeKey { get; set; } = true;

		public bool CheckBoxChecked
		{
			get => _checkBoxChecked;
			set => SetProperty(ref _checkBoxChecked, value);
		}

		public ReusableDialogButtonType ButtonClicked
		{
			get => _buttonClicked;
			private set => SetProperty(ref _buttonClicked, value);
		}

		/// <summary>
		/// Bound to DialogCloser.DialogResult; setting it closes the dialog.
		/// </summary>
		public bool? DialogResult
		{
			get => _dialogResult;
			private set => SetProperty(ref _dialogResult, value);
		}

		/// <summary>
		/// Records which button closed the dialog; only the primary button counts as a confirmation.
		/// </summary>
		public RelayCommand<ReusableDialogButtonType> ButtonCommand => _buttonCommand ??= new RelayCommand<ReusableDialogButtonType>(button =>
		{
			ButtonClicked = button;
			DialogResult = button == ReusableDialogButtonType.PrimaryButton;
		});
	}
}
