/*
 * Reports whether any windows are open or a modal window is active.
 */
namespace SnagitCommonDotNet.Utilities
{
   public interface IWindowUtil
   {
      bool AreWindowsOpen();
      bool IsModalWindowActive();
   }
}
