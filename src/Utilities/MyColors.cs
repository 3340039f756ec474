namespace SnagitCommonDotNet.Utilities
{
   /// <summary>
   /// The user's saved colors of the color picker.
   /// </summary>
   public class MyColors
   {
   }
}
