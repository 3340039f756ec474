using System;

namespace SnagitCommonDotNet.OCR
{
	public interface IOcrResult
	{
		void ShowOcrResult(System.IntPtr intPtr);
	}
}
