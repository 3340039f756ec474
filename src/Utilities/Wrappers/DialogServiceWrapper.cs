using System;
using System.Windows;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Shows, activates and closes WPF windows for the callers of <see cref="IDialogService"/>.
    /// </summary>
    public class DialogServiceWrapper : IDialogService
    {
        public void AddClosedEvent(Window window, EventHandler e) => window.Closed += e;

        public void RemoveClosedEvent(Window window, EventHandler e) => window.Closed -= e;

        public void SetDataContext(Window window, object value) => window.DataContext = value;

        public bool Activate(Window window) => window.Activate();

        public void Close(Window window) => window.Close();

        public void Show(Window window) => window.Show();
    }
}
