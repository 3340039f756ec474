/*
 * Contracts for a progress window and the object told when it is canceled: Show takes that
 * controller, and later calls update the percent, title, message, cancel button and indeterminate
 * state.
 */
using System;

namespace SnagitCommonDotNet.Progress
{
    public interface IProgressBarController
    {
        void ProgressCanceled();
    }

    public interface IProgressBar
    {
        /// <summary>
        /// Every parameter after modal is optional, and the percent starts at 0 unless one is
        /// given.
        /// </summary>
        void Show(IProgressBarController controller, string title, bool modal, string message = "",
            bool bigText = false, bool cancelButton = true, bool indeterminate = false, bool closeOnCancel = true,
            bool cancelOnClose = true, int progressPercent = 0);
        void CloseProgressWindow();
        bool UpdateProgressPercent(int newValue, bool autoHide = true, bool force = false);
        void SetProgressTitle(string newTitle);
        void SetMessageText(string newMessageText);
        void SetCancel(bool cancelButton);
        void SetIndeterminate(bool indeterminate);
        bool IsProgressCanceled();
    }
}
