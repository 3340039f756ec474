/*
 * Runs one bitmap through the FineReader engine and writes the recognised text to an RTF file,
 * returning a result code rather than throwing. Ocr loads the engine with EngineLoader, processes
 * a document and exports it, while ProgressHandler folds the engine's per-pass percentages into
 * one overall figure for the BackgroundWorker and passes its cancel request back. The worker is
 * kept in a field only during one call, so an instance runs one Ocr at a time.
 */
using System;
using System.ComponentModel;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.ABBYY
{
	public class AbbyyFreOcr : IOcrEngine
	{
		private const int ERR_FREN_OPERATION_CANCELED = -2147467260;
		private const int E_OUTOFMEMORY = -2147024882;
		private const int ERROR_HANDLE_DISK_FULL = -2147024857;
		private const int ERROR_DISK_FULL = -2147024784;
		private const int _freExpectedPasses = 3;

		private int _prevProgressPercentage;
		private int _freEnginePass;
		private BackgroundWorker _backgroundWorker;
		private readonly IFileAccessor _fileAccessor;

		public AbbyyFreOcr(IFileAccessor fileAccessor)
		{
			_fileAccessor = fileAccessor;
		}

		public OcrEngineResult Ocr(IntPtr hbitmap, int horizRes, int vertRes, string rtfOutputFilePath,
			BackgroundWorker backgroundWorker)
		{
			_backgroundWorker = backgroundWorker;
			_prevProgressPercentage = 0;
			// Reset on each call, since ProgressHandler counts passes from these.
			_freEnginePass = 0;

			try
			{
				using (var engineLoader = new EngineLoader())
				{
					var frDocument = engineLoader.Engine.CreateFRDocument();
					frDocument.OnProgress += ProgressHandler;
					try
					{
						frDocument.AddImageFromBitmap(hbitmap, horizRes, vertRes);
						frDocument.Process();
						OcrDocExportToFile(rtfOutputFilePath, frDocument, engineLoader.Engine.CreateRTFExportParams());
					}
					finally
					{
						frDocument.OnProgress -= ProgressHandler;
						frDocument.Close();
					}
				}

				return OcrEngineResult.Success;
			}
			catch (Exception ex)
			{
				// Every failure, including EngineLoader's FileNotFoundException, is mapped by its
				// HResult; codes not listed become UnknownError.
				return ResultFromException(ex);
			}
			finally
			{
				_backgroundWorker = null;
			}
		}

		/// <summary>
		/// Maps the engine's failure, by its HRESULT, onto the result the caller shows.
		/// </summary>
		public static OcrEngineResult ResultFromException(Exception ex)
		{
			switch (ex.HResult)
			{
				case ERR_FREN_OPERATION_CANCELED:
					return OcrEngineResult.Canceled;
				case E_OUTOFMEMORY:
					return OcrEngineResult.OutOfMemory;
				case ERROR_DISK_FULL:
				case ERROR_HANDLE_DISK_FULL:
					return OcrEngineResult.DiskFull;
				default:
					return OcrEngineResult.UnknownError;
			}
		}

		private void ProgressHandler(FREngine.FRDocument sender, int percentage, ref bool cancel)
		{
			// A drop back to 0 after a nonzero value marks the start of the next engine pass.
			if (percentage == 0 && _prevProgressPercentage != 0)
			{
				_prevProgressPercentage = 0;
				_freEnginePass++;
			}

			_prevProgressPercentage = percentage;

			// Each pass fills a third of the bar: pass index 1 at 50% gives (100 + 50) / 3 = 50.
			var progressPercent = (int) ((100.0 * _freEnginePass + percentage) / _freExpectedPasses);

			_backgroundWorker?.ReportProgress(progressPercent);
			if (_backgroundWorker != null && _backgroundWorker.CancellationPending)
			{
				// Cancel is polled on each progress event; setting it asks the engine to stop.
				cancel = true;
			}
		}

		private void OcrDocExportToFile(string filePath, FREngine.FRDocument frDocument,
			FREngine.RTFExportParams rtfExportParams)
		{
			_fileAccessor.DeleteIfExists(filePath);

			try
			{
				frDocument.Export(filePath, FREngine.FileExportFormatEnum.FEF_RTF, rtfExportParams);
			}
			catch (Exception)
			{
				// A failed export (write error, cancel) reaches Ocr, which maps it to a result.
				throw;
			}
		}
	}
}
