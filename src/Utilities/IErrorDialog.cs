/*
 * Shows error dialogs for a GenericError, or for a ContextSensitiveError with data, and returns
 * the MessageBoxResult.
 */
namespace SnagitCommonDotNet.Utilities
{
   using System.Windows;

   public interface IErrorDialog
   {
      MessageBoxResult Show(GenericError errorType);
      MessageBoxResult Show(ContextSensitiveError errorType, string data);
   }
}
