/*
 * Declares the interop surface for a share history window: create it with a controller and an app
 * data directory, add share events with a bitmap handle, and save or load the history.
 */
using System;
using CodeGeneration;

namespace SnagitCommonDotNet
{
	[GenerateInteropInterface]
	public interface IShareHistoryInterop
	{
		void CreateShareHistoryWindow(IShareHistoryController pShareHistoryController, string appDataDir);

		void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap);

		void SaveShareHistory();

		void LoadShareHistory();
	}
}
