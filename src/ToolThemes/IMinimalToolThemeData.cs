/*
 * Minimal tool theme record: identity, name, version, colors, default and checked flags, plus an
 * IsValid check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.ToolThemes
{
    public interface IMinimalToolThemeData
    {
        Guid Id { get; set; }
        bool IsChecked { get; set; }
        bool IsDefault { get; set; }
        string Name { get; set; }
        List<Color> ThemeColors { get; set; }
        float Version { get; set; }

        bool IsValid();
    }
}
