/*
 * Security-critical contract that reports whether a given program executable exists.
 */
namespace SnagitCommonDotNet.ProgramOutput
{
   using System.Security;

   [SecurityCritical]
   public interface IProgramOutputManagerController
   {
      bool ProgramExists(string executable);
   }
}
