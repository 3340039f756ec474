namespace SnagitCommonDotNet.Utilities
{
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;

   /// <summary>
   /// Provides invocation methods to the old ActiveX based association dialog.
   /// </summary>
   [ComImport]
   [Guid("1f76a169-f994-40ac-8fc8-0959e8874710")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IApplicationAssociationRegistrationUI
   {
      /// <summary>
      /// Launches the advanced association dialog used to manually associate a program with certain file extensions.
      /// </summary>
      /// <param name="pszAppRegName">
      /// The name of the program, copy from SnagIt, as registered in ApplicationRegistrationInfo.ApplicationRegistrationName.
      /// </param>
      /// <returns>Not used.</returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int LaunchAdvancedAssociationUI([MarshalAs(UnmanagedType.LPWStr)]string pszAppRegName);
   }
}
