using System.Windows;

namespace SnagitCommonDotNet.Updater
{
    public class ReleaseNotesDialogFactory : IReleaseNotesDialogFactory
    {
        public ReleaseNotesDialog CreateDialog(object dataContext, Window owner)
        {
            return new ReleaseNotesDialog { DataContext = dataContext, Owner = owner };
        }
    }
}
