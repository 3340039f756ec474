using System.Collections.ObjectModel;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// An observable list kept in most-recently-used order, newest first.
    /// </summary>
    public class ObservableMruList<T> : ObservableCollection<T>
    {
    }
}
