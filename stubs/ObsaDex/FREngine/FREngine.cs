// Stands in for the managed interop types of the native OCR engine (FREngine.dll), which
// OCR/EngineLoader.cs loads with LoadLibraryEx. Declarations only: the native engine implements
// them and cannot be had here, so the OCR job is followed by reading up to these types.
using System;

namespace FREngine
{
	/// <summary>The engine object that the DLL's InitializeEngine hands out.</summary>
	public interface IEngine
	{
		FRDocument CreateFRDocument();
		RTFExportParams CreateRTFExportParams();
	}

	/// <summary>Raised as the engine works through a pass; setting cancel stops the operation.</summary>
	public delegate void FRDocumentProgressHandler(FRDocument sender, int percentage, ref bool cancel);

	/// <summary>A document of page images that the engine recognizes and exports.</summary>
	public interface FRDocument
	{
		event FRDocumentProgressHandler OnProgress;

		/// <summary>Adds the image of an HBITMAP with its resolution in dots per inch.</summary>
		void AddImageFromBitmap(IntPtr hbitmap, int horizRes, int vertRes);

		/// <summary>Analyzes and recognizes every page; a cancel from OnProgress ends it with an error.</summary>
		void Process();

		void Export(string filePath, FileExportFormatEnum format, object exportParams);

		void Close();
	}

	/// <summary>Settings of an RTF export; the defaults are used.</summary>
	public interface RTFExportParams
	{
	}

	public enum FileExportFormatEnum
	{
		FEF_RTF
	}
}
