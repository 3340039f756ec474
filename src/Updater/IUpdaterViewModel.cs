/*
 * Updater view model contract: manual and automatic asynchronous update checks, the latest
 * response, release notes and Dispose.
 */
using System.Threading.Tasks;
using TSCUpdater;

namespace SnagitCommonDotNet.Updater
{
    public interface IUpdaterViewModel
    {
        void ShowReleaseNotesDialog();
        Task MenuCheckForUpdatesAsync();
        Task AutoCheckForUpdatesAsync();
        UpdateResponse LatestUpdateResponse { get; }

        void Dispose();
    }
}
