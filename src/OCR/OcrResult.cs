using System;

namespace SnagitCommonDotNet.OCR
{
	/// <summary>
	/// IOcrResult contains the concept of "just show a specific view model" for testing
	/// </summary>
	class OcrResult : IOcrResult
	{
		private OcrResultVm ViewModel { get; set; }

		/// <summary>
		/// The path is handed to the view model, which reads the RTF itself.
		/// </summary>
		public OcrResult(string resultPath)
		{
			ViewModel = new OcrResultVm { OcrResultRtf = resultPath };
		}

		public void ShowOcrResult(IntPtr parentHandle)
		{
			try
			{
				// Errors while showing the dialog are swallowed, so the OCR completion flow does
				// not fail after the clipboard copy.
				ViewModel?.ShowDialog(parentHandle);
			}
			catch (Exception e)
			{
			}
		}
	}
}
