/*
 * Empty common base for output option view models, deriving from ViewModelBase.
 */
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    public class OutputOptionsViewModel : ViewModelBase
    {
    }
}
