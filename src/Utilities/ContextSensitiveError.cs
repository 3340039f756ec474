/*
 * Errors that IErrorDialog shows together with a context data string.
 */
namespace SnagitCommonDotNet.Utilities
{
   public enum ContextSensitiveError
   {
      PluginNotSigned,
      PluginOutputError,
   }
}
