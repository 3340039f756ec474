/*
 * Contract for checking and applying output updates through IOutputUpdateInfo records, which carry
 * each output's versions and update state.
 */
namespace SnagitCommonDotNet.Outputs.Updater
{
   using System.Collections.Generic;
   using System.Threading.Tasks;

   public interface IOutputUpdater
   {
      Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs);

      Task UpdateOutputAsync(IOutputUpdateInfo output);

      bool CanUpdateOutputs();
   }
}
