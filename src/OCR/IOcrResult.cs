/*
 * Shows an OCR result, given the handle of a parent window.
 */
using System;

namespace SnagitCommonDotNet.OCR
{
	public interface IOcrResult
	{
		void ShowOcrResult(IntPtr parentHandle);
	}
}
