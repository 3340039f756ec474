/*
 * Bridges share-history calls to one ShareHistoryVm and at most one open ShareHistoryWindow.
 * CreateShareHistoryWindow has to run before the other methods because it builds the view model
 * they all use, and that constructor already loads and sorts the saved history. The most recently
 * constructed object is kept in a static field and returned by Instance. The window is created on
 * first open, shown again on later opens, and forgotten when it closes.
 */
using System;
using System.Windows;
using WPFCommonControls.Utilities;

namespace SnagitCommonDotNet
{
    public class DotNetShareHistory : IShareHistoryInterop, ShareHistory.IShareHistory
    {
        private static DotNetShareHistory _instance;
        private ShareHistoryVm _model;
        private ShareHistoryWindow _window;

        public static DotNetShareHistory Instance()
        {
            return _instance;
        }

        public DotNetShareHistory()
        {
            _instance = this;
        }

        public void CreateShareHistoryWindow(IShareHistoryController pShareHistoryController, string appDataDir)
        {
            _model = new ShareHistoryVm(pShareHistoryController, appDataDir);
         }

        public void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap)
        {
            // Each new event is added, the whole list is re-sorted by the current column, and the
            // list is written to disk at once, so the file is updated after every share.
            var shareEvent = new ShareEvent(documentName, destinationName, destinationLink, BitmapUtils.ConvertHBitmamToBitmap(documentHBitmap));
            _model.ShareEvents.Add(shareEvent);
            _model.SortShareHistory();
            _model.SaveShareHistory();
        }
       
        public void SaveShareHistory()
        {
            _model.SaveShareHistory();
        }

        public void LoadShareHistory()
        {
            _model.LoadShareHistory();
            _model.SortShareHistory();
        }

        public void OpenShareHistoryWindow()
        {
            if (_window != null)
            {
                _window.Visibility = Visibility.Visible;
                _window.Activate();
                return;
            }
            _window = new ShareHistoryWindow(_model);
            _window.Closed += OnShareHistoryWindowClosed;
            _window.Show();
        }

        private void OnShareHistoryWindowClosed(object sender, EventArgs eventArgs)
        {
            _window.Closed -= OnShareHistoryWindowClosed;
            // Clearing the field makes the next open build a fresh window on the same model.
            _window = null;
        }
    }
}
