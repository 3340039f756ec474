namespace SnagitCommonDotNet.Utilities
{
   /// <summary>
   /// Unset is first, so a default-initialised field means no mode was chosen.
   /// </summary>
   public enum ColorPickerMode
   {
      Unset,
      Classic,
      MyColors,
      CustomColors,
      ThemeSettingColor,  // use to set the color only for the current tool, and don't do anything else with it
      ThemeSelectingColor, // single-click in the gallery (actually uses the ThemeSettingColor) but also adds this color to MyColors (if it fits)
   }
}
