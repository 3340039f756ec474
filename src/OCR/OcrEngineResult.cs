/*
 * Outcome of an OCR engine run: success, cancellation, or one of several failures.
 */
namespace SnagitCommonDotNet.OCR
{
	public enum OcrEngineResult
	{
		Success,
		OutOfMemory,
		DiskFull,
		Canceled,
		UnknownError
	} ;
}
