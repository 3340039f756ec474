/*
 * Launches a plain redirect or a help redirect, each returning a bool.
 */
namespace SnagitCommonDotNet.Utilities
{
   public interface IRedirect
   {
      bool LaunchRedirect(string redirect);
      bool LaunchHelpRedirect(string redirect);
   }
}
