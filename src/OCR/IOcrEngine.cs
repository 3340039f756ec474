/*
 * Runs OCR on a bitmap handle at given resolutions, writing RTF to a file path and taking a
 * BackgroundWorker.
 */
using System.ComponentModel;

namespace SnagitCommonDotNet.OCR
{
	public interface IOcrEngine
	{
		OcrEngineResult Ocr(System.IntPtr hbitmap, int horizRes, int vertRes, string rtfOutputFilePath,
			BackgroundWorker backgroundWorker);
	}
}
