// Stand-in for the maker's WPFCommonControls library (not served by any registry): shows a WPF
// window modally, owned by another WPF window.
using System.Windows;

namespace WPFCommonControls.ExtensionMethods
{
    public static class OwnerWindowExtensions
    {
        public static bool? ShowDialog(this Window window, Window owner)
        {
            window.Owner = owner;
            return window.ShowDialog();
        }
    }
}
