/*
 * Contracts for the share history: opening its window, recording a shared document with its
 * destination, link and bitmap handle, refreshing the view, and choosing a sort key.
 */
using System;

namespace SnagitCommonDotNet.ShareHistory
{
   public interface IShareHistory
   {
      void OpenShareHistoryWindow();

      void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap);
   }

   public interface IShareHistoryInterop
   {
      void Refresh();
   }

   public enum SortingType
   {
      Date,
      Name,
      Destination
   }
}
