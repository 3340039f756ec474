using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// How far a running output has got, in percent, for the progress dialog.
    /// </summary>
    public class SharingStateViewModel : ViewModelBase
    {
        private double _progress;
        public double Progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value); }
        }
    }
}
