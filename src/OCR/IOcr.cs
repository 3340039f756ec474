/*
 * Disposable contract that runs OCR asynchronously, with flags for previewing in the editor and
 * copying to the clipboard.
 */
using System;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.OCR
{
	public interface IOcr : IDisposable
	{
		Task DoOcr(bool previewInEditor, bool copyToClipboard);
	}
}
