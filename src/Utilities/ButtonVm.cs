/*
 * Bindable description of a dialog button. It holds the caption, whether the button answers Enter
 * (IsDefault) or Escape (IsCancel), and the command and parameter to run on click. Each setter
 * goes through the base class's SetProperty.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities
{
	public class ButtonVm : ViewModelBase
	{
		private string _text;
		private bool _isDefault;
		private bool _isCancel;
		private ICommand _clickCommand;
		private object _commandParam;

		public string Text
		{
			get => _text;
			set => SetProperty(ref _text, value);
		}

		public bool IsDefault
		{
			get => _isDefault;
			set => SetProperty(ref _isDefault, value);
		}

		public bool IsCancel
		{
			get => _isCancel;
			set => SetProperty(ref _isCancel, value);
		}

		public ICommand ClickedCommand
		{
			get => _clickCommand;
			set => SetProperty(ref _clickCommand, value);
		}

		public object ClickedCommandParam
		{
			get => _commandParam;
			set => SetProperty(ref _commandParam, value);
		}
	}
}
