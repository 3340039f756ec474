/*
 * Code-behind for the share-history window: it binds the view to a given ShareHistoryVm and turns
 * column-header clicks into sort changes on that model.
 */
using System.Windows;
using ObsaDex.DependencyInjection;
using WPFCommonControls;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using IDataObject = System.Windows.IDataObject;
using Application = System.Windows.Application;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using MenuItem = System.Windows.Controls.MenuItem;
using Screen = System.Windows.Forms.Screen;

namespace SnagitCommonDotNet
{
    /// <summary>
    /// Interaction logic for ShareHistoryWindow.xaml
    /// </summary>
    public partial class ShareHistoryWindow : Window
    {
        /// <summary>
        /// The model is not created here. DotNetShareHistory passes the same instance to every
        /// window it opens, so the list and its sort order carry over when the window is reopened.
        /// </summary>
        public ShareHistoryWindow( ShareHistoryVm model)
        {
            InitializeComponent();
            DataContext = model;
        }

        /// <summary>
        /// A column header's Tag names its sorting type; clicking the current column again flips
        /// the direction (see ShareHistoryVm.CurrentSortingType).
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            // Header clicks arrive as routed events, so OriginalSource is tested. Only a
            // GridViewColumnHeader whose Tag holds a SortingType changes the sort; any other click
            // is ignored.
            if ((e.OriginalSource as System.Windows.Controls.GridViewColumnHeader)?.Tag is SortingType sortingType)
            {
                ((ShareHistoryVm)DataContext).CurrentSortingType = sortingType;
            }
        }
    }
}
