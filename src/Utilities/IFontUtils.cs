using SnagitCommonDotNet.Controls;
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
    public interface IFontUtils
    {
        /// <summary>
        /// Looked up by family name.
        /// </summary>
        bool IsFontInstalled(string fontName);

        // update IReadOnlyCollection as font data receives updates
        void UpdateFontFamilies();

        /// <summary>
        /// Most recently used families come first.
        /// </summary>
        ObservableMruList<string> RecentFontFamilies { get; }
        IReadOnlyCollection<string> AvailableFontFamilies { get; }

        /// <summary>
        /// Creates a <see cref="FontFamily"/>. Use this function instead of creating a FontFamily
        /// directly because it takes custom fonts into account.
        /// </summary>
        /// <param name="fontFamily">Font family name, as displayed like with FontFamily.Source. Never
        /// use FontFamily.FamilyNames[0].Value, because that might give you a translated font name.</param>
        FontFamily CreateFontFamily(string fontFamily);

        /// <summary>
        /// Symbol fonts map characters to glyphs, not letters, so text shown in them may not be
        /// readable.
        /// </summary>
        bool IsSymbolFont(FontFamily fontFamily);
    }
}
