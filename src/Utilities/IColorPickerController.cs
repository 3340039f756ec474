/*
 * HSL holds three double components as public fields. IDotNetAppUtils prepares the application,
 * its UI culture, its themes and the color picker, and reports which application type this process
 * is.
 */
using System.Windows;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Utilities
{
   /// <summary>
   /// Mutable value type with public fields, so each copy changes independently of the others.
   /// </summary>
   public struct HSL
   {
      public double H;
      public double S;
      public double L;
   }

   public interface IDotNetAppUtils
   {
      void EnsureApplication();
      void SetUICulture(string languageCode);
      void LoadThemes(int themeNum);
      void InitializeColorPicker(ColorPickerMode defaultMode);
      void ReloadColorPickerMyColors();
      /// <summary>
      /// Which application this process is: capture, editor or neither.
      /// </summary>
      ApplicationType ApplicationType();
   }
}
