/*
 * Holds the bindable state of a toast notification: title, body, icon and several flags, plus two
 * commands. Setting ClipboardString also sets CanGetLink to whether the string is non-empty.
 * ViewOutputCommand either hands off to the controller or opens ClipboardString through the shell,
 * depending on FromOutput. GetLinkCommand copies ClipboardString to the clipboard.
 */
using System.Diagnostics;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Clipboard = System.Windows.Clipboard;

namespace SnagitCommonDotNet
{
	public class ToasterVm : ViewModelBase
	{
		private bool _isShowing;
		private string _title;
		private string _body;
		private BitmapSource _icon;
		private bool _canViewOutput;
		private string _clipboardString;
		private bool _canGetLink;
		private bool _fromOutput;

		

		public const double ToasterHeight = 100;
		public const double ToasterWidth = 400;

		private readonly IToasterController _controller;

		public bool IsShowing
		{
			get { return _isShowing; }
			set { SetProperty(ref _isShowing, value, "IsShowing"); }
		}

		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value, "Title"); }
		}

		public string Body
		{
			get { return _body; }
			set { SetProperty(ref _body, value, "Body"); }
		}

		public BitmapSource Icon
		{
			get { return _icon; }
			set { SetProperty(ref _icon, value, "Icon"); }
		}

		public bool CanViewOutput
		{
			get { return _canViewOutput; }
			set { SetProperty(ref _canViewOutput, value, "CanViewOutput");}
		}

		public string ClipboardString
		{
			get { return _clipboardString; }
			set
			{
				if (SetProperty(ref _clipboardString, value, "ClipboardString"))
				{
					// This runs only on a real change, and both null and empty turn CanGetLink
					// off.
					CanGetLink = !string.IsNullOrEmpty(ClipboardString);
				}
			}
		}

		public bool CanGetLink
		{
			get { return _canGetLink; }
			set { SetProperty(ref _canGetLink, value, "CanGetLink"); }
		}

		public bool FromOutput
		{
			get { return _fromOutput; }
			set { SetProperty(ref _fromOutput, value, "FromOutput"); }
		}


		public ToasterVm(IToasterController controller)
		{
			_controller = controller;
		}


		private RelayCommand _viewOutputCommand;
		/// <summary>
		/// Open the output attachment if there is one.
		/// </summary>
		public RelayCommand ViewOutputCommand
		{
			get
			{
				// CanExecute always returns true. The command is created on first access and then
				// reused.
				return _viewOutputCommand ?? (_viewOutputCommand = new RelayCommand(() => 
                {
                    if (FromOutput)
                    {
                        _controller.OnViewOutput();
                    }
                    else
                    {
                        // Process.Start with a single string goes through the shell, which opens
                        // the string with its default handler, such as a browser for a web link.
                        Process.Start(ClipboardString);
                    }
				            
				}, () => true));
			}
		}

		/// <summary>
		/// Get link to output so user can past it anywhere.
		/// </summary>
		private RelayCommand _getLinkCommand;
		public RelayCommand GetLinkCommand
		{
			get { return _getLinkCommand ?? (_getLinkCommand = new RelayCommand(() =>
			{
				// Copies ClipboardString as is; CanGetLink is what marks whether a string is set.
				Clipboard.SetText(ClipboardString);
			}, () => true)); }
		}
	}
}
