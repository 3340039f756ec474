namespace SnagitCommonDotNet.Outputs.Resolver
{
   using System;
   using System.Collections.Generic;
   using System.Threading.Tasks;

   /// <summary>
   /// This public interface will be implemented by the code that uses the external resolver library
   /// to resolve features into outputs and imports.  The information resolved by these functions
   /// will be used to generate the output xml manifest which will be later packaged into a .tscplugin
   /// file and tested before being installed.
   /// </summary>
   public interface IFeatureResolver
   {
      /// <summary>
      /// Gets passed in a list of directories and will resolve the outputs and imports in each (assuming each directory
      /// is its own output.) and then it resolves all the imports (both ours and their child dependencies) to say they are
      /// part of the group 
      /// </summary>
      /// <param name="directories">List of directories to resolve MEF exports/imports in</param>
      /// <returns>A task the resolver can await.  Useful when waiting for the outputs and imports resolved events to be fired.</returns>
      Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories);

      /// <summary>
      /// Gets passed a directory and resolves the outputs and imports in that directory.
      /// </summary>
      /// <param name="directory">Directory to resolve MEF exports/imports in</param>
      /// <returns>A task the resolver can await.  Useful when waiting for the outputs and imports resolved events to be fired.</returns>
      Task ResolveFeaturesInDirectoryAsync(string directory);

      /// <summary>
      /// Event handler for when outputs are resolved in a given directory
      /// </summary>
      event EventHandler<OutputsResolvedEventArgs> OutputsResolved;

      /// <summary>
      /// Event handler for when impors are resolved in a given directory
      /// </summary>
      event EventHandler<ImportsResolvedEventArgs> ImportsResolved;
   }
}
