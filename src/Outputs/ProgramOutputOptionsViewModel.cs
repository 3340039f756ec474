/*
 * Option view model for program outputs; adds nothing to the base.
 */
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    public class ProgramOutputOptionsViewModel : OutputOptionsViewModel
    {
    }
}
