/*
 * Holds the outputs list the UI binds to, together with the edit flag and the update-check
 * command, all filled in by OutputManager.
 */
using System.Collections.ObjectModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    ///     OutputsViewModel holds the list of outputs and their commands
    /// </summary>
    public class OutputsViewModel : ViewModelBase
    {
        /// <summary>
        /// Notifies the view that some property of this collection changed
        /// </summary>
        public void NotifyOutputsUpdated()
        {
            // The Outputs instance never changes, so this is raised after batch adds and the sort
            // to make bindings on the property itself re-evaluate.
            OnPropertyChanged(nameof(Outputs));
        }

        /// <summary>
        /// A collection of each output and all of it's settings controls
        /// </summary>
        public ObservableCollection<OutputViewModel> Outputs 
        {
            get;
        } = new ObservableCollection<OutputViewModel>();
        
        /// <summary>
        /// Flag for if we can edit output status
        /// </summary>
        public bool CanEditOutputs { get; set; }

        /// <summary>
        /// Command to be executed when we want to check for output updates
        /// </summary>
        public RelayCommand CheckForOutputUpdates { get; set; }
    }
}
