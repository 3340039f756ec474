/*
 * Returns the selected tool theme's colors as an ObservableCollection.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace SnagitCommonDotNet.ToolThemes
{
    public interface IMinimalToolThemeUtils
    {
        ObservableCollection<Color> GetSelectedThemeColors();
    }
}
