/*
 * Builds a ReleaseNotesDialog from a data context and an owner window.
 */
using System.Windows;

namespace SnagitCommonDotNet.Updater
{
    public interface IReleaseNotesDialogFactory
    {
        ReleaseNotesDialog CreateDialog(object dataContext, Window owner);
    }
}
