namespace SnagitCommonDotNet.Outputs.Updater
{
   using System;

   /// <summary>
   /// Lifecycle of a single output update; None means no newer version is known.
   /// </summary>
   public enum UpdateState
   {
      None,
      UpToDate,
      Available,
      InProgress,
      /// <summary>
      /// The update has been applied but only takes effect after the app restarts.
      /// </summary>
      PendingRestart
   }
   /// <summary>
   /// Interface for requesting data about an output that will be updated
   /// </summary>
   public interface IOutputUpdateInfo
   {
      /// <summary>
      /// Identifies the output when its update is checked and downloaded.
      /// </summary>
      string PluginId { get; }
      Version CurrentVersion { get; }
      /// <summary>
      /// Settable so the updater can record what it found; compare it with CurrentVersion to decide
      /// whether an update exists.
      /// </summary>
      Version LatestAvailableVersion { get; set; }
      UpdateState CurrentUpdateState { get; set; }
   }
}
