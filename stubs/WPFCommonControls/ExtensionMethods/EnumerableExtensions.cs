// Stand-in for the maker's WPFCommonControls library (not served by any registry): collection
// helpers the code calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFCommonControls.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) =>
            new ObservableCollection<T>(source);
    }
}
