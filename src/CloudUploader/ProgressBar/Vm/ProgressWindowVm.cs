/*
 * View model for an upload progress window, holding a description, a progress range of 0 to 100 by
 * default and a current value, plus visibility flags for the uploading, completed and failed
 * messages and the OK and Cancel buttons. Callers switch its state with ShowUploadingNow,
 * ShowUploadCompleted or ShowErrorMessage and push progress into CurrentValue. Reaching the
 * maximum ends the uploading state, which decides whether an OK click raises OnCancel or
 * OnClosingWindow. Both buttons also set CancelOrOkButtonWasClicked.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.CloudUploader.ProgressBar.Vm
{
	public class ProgressWindowVm : ViewModelBase
	{
		#region Constructor
		// ============================================================================================================
		public ProgressWindowVm(bool isWebAsm = false)
		{
			Description = "";
			MinimumValue = 0;
			MaximumValue = 100;
			CurrentValue = 0;
			// Fixed at construction; it only chooses which resource string UploadProgressMessage
			// returns.
			_isWebAsm = isWebAsm;
		}
		#endregion Constructor

		#region Public Functions
		// ============================================================================================================
		public void ShowUploadCompleted(string msg)
		{
			// Leaves IsFailedMessageVisible as it is, so a failed message shown earlier stays
			// visible.
			Description = msg;
			IsUploadingMessageVisible = Visibility.Collapsed;
			IsCancelButtonVisible = Visibility.Collapsed;
			IsCompletedMessageVisible = Visibility.Visible;
			IsOkButtonVisible = Visibility.Visible;
		}
		public void ShowUploadingNow(string msg)
		{
			Description = msg;
			IsOkButtonVisible = Visibility.Collapsed;
			IsCancelButtonVisible = Visibility.Visible;
		}
		public void ShowErrorMessage(string msg)
		{
			Description = msg;
			IsUploadingMessageVisible = Visibility.Collapsed;
			IsCompletedMessageVisible = Visibility.Collapsed;
			IsCancelButtonVisible = Visibility.Collapsed;
			IsOkButtonVisible = Visibility.Visible;
			IsFailedMessageVisible = Visibility.Visible;
		}
		#endregion Public Functions

		#region Properties
		// ============================================================================================================
		public string Description
		{
			get { return _description; }
			set
			{
				// Like every setter here, equal values return early, so PropertyChanged fires only
				// on real changes.
				if (_description == value)
				{
					return;
				}

				_description = value;
				OnPropertyChanged("Description");
			}
		}

		public string UploadProgressMessage
		{
			// Raises no change notification, since _isWebAsm cannot change after construction.
			get { return _isWebAsm ? Resources.UploadProgressMessageWebAsm : Resources.UploadProgressMessage; }
		}

		public int MinimumValue
		{
			get { return _minimumValue; }
			set
			{
				if (_minimumValue == value)
				{
					return;
				}

				_minimumValue = value;
				OnPropertyChanged("MinimumValue");
			}
		}

		public int MaximumValue
		{
			get { return _maximumValue; }
			set
			{
				if (_maximumValue == value)
				{
					return;
				}

				_maximumValue = value;
				OnPropertyChanged("MaximumValue");
			}
		}

		public int CurrentValue
		{
			get { return _currentValue; }
			set
			{
				if (_currentValue == value)
				{
					return;
				}

				_currentValue = value;
				OnPropertyChanged("CurrentValue");

				// Compares against the maximum at the time of the set; with the default maximum of
				// 100, setting 100 clears _isUploading, and nothing sets it back to true.
				if (_currentValue >= _maximumValue)
				{
					_isUploading = false;
				}
			}
		}

		public bool IsUploading
		{
			get { return _isUploading; }
		}

		public bool CancelOrOkButtonWasClicked
		{
			get { return _cancelOrOkButtonWasClicked; }
		}

		public string Title
		{
			get { return Resources.UploadProgressWindowTitle; }
		}

		public Visibility IsUploadingMessageVisible
		{
			get
			{
				return _isUploadingMessageVisible;
			}
			set
			{
				if (_isUploadingMessageVisible == value)
				{
					return;
				}

				_isUploadingMessageVisible = value;
				OnPropertyChanged("IsUploadingMessageVisible");
			}
		}

		public Visibility IsCompletedMessageVisible
		{
			get
			{
				return _isCompletedMessageVisible;
			}
			set
			{
				if (_isCompletedMessageVisible == value)
				{
					return;
				}

				_isCompletedMessageVisible = value;
				OnPropertyChanged("IsCompletedMessageVisible");
			}
		}

		public Visibility IsFailedMessageVisible
		{
			get
			{
				return _isFailedMessageVisible;
			}
			set
			{
				if (_isFailedMessageVisible == value)
				{
					return;
				}

				_isFailedMessageVisible = value;
				OnPropertyChanged("IsFailedMessageVisible");
			}
		}

		public Visibility IsOkButtonVisible
		{
			get
			{
				return _isOkButtonVisible;
			}
			set
			{
				if (_isOkButtonVisible == value)
				{
					return;
				}

				_isOkButtonVisible = value;
				OnPropertyChanged("IsOkButtonVisible");
			}
		}

		/// <summary>
		/// The command is created on first access and then reused.
		/// </summary>
		public ICommand OkCommand => _okCommand ?? (_okCommand = new RelayCommand(OkClicked));
		#endregion Properties

		#region EventHandlers
		// ============================================================================================================
		public void OkClicked()
		{
			_cancelOrOkButtonWasClicked = true;

			// Before progress reaches the maximum, OK acts as a cancel; after that, it asks for
			// the window to close.
			if (IsUploading)
			{
				OnCancel?.Invoke(this, new EventArgs());
			}
			else
			{
				OnClosingWindow?.Invoke(this, new EventArgs());
			}
		}

		public Visibility IsCancelButtonVisible
		{
			get
			{
				return _isCancelButtonVisible;
			}
			set
			{
				if (_isCancelButtonVisible == value)
				{
					return;
				}

				_isCancelButtonVisible = value;
				OnPropertyChanged("IsCancelButtonVisible");
			}
		}

		public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelClicked));

		/// <summary>
		/// Unlike OkClicked, this always raises OnCancel, whatever the progress.
		/// </summary>
		public void CancelClicked()
		{
			_cancelOrOkButtonWasClicked = true;

			OnCancel?.Invoke(this, new EventArgs());
		}
		#endregion EventHandlers
		#region Variables
		// ============================================================================================================
		private string _description;
		private readonly bool _isWebAsm;
		/// <summary>
		/// Starts true, so the window counts as uploading until CurrentValue reaches the maximum.
		/// </summary>
		private bool _isUploading = true;
		private int _minimumValue;
		private int _maximumValue;
		private int _currentValue;
		private bool _cancelOrOkButtonWasClicked;

		/// <summary>
		/// No initializer, so it takes default(Visibility), which is Visible, while the other flags
		/// start Collapsed.
		/// </summary>
		private Visibility _isUploadingMessageVisible;
		private Visibility _isCompletedMessageVisible = Visibility.Collapsed;
		private Visibility _isFailedMessageVisible = Visibility.Collapsed;
		private Visibility _isOkButtonVisible = Visibility.Collapsed;
		private Visibility _isCancelButtonVisible = Visibility.Collapsed;

		private ICommand _okCommand;
		private ICommand _cancelCommand;
		#endregion Variables

		#region EventHandlers
		// ============================================================================================================
		public event EventHandler OnClosingWindow;
		/// <summary>
		/// Raised with null-conditional calls, so having no subscribers is allowed.
		/// </summary>
		public event EventHandler OnCancel;
		#endregion EventHandlers
	}
}
