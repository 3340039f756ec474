using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SnagitCommonDotNet.Outputs
{
    internal static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Orders the collection in place by the key (stable), moving items rather than replacing
        /// the collection so that bindings keep it.
        /// </summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector)
        {
            var sorted = collection.OrderBy(keySelector).ToList();
            for (int i = 0; i < sorted.Count; i++)
                collection.Move(collection.IndexOf(sorted[i]), i);
        }
    }
}
