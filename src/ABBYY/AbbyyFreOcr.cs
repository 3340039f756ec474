using System;
using System.ComponentModel;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.ABBYY
{
	public class AbbyyFreOcr : IOcrEngine
	{
		private const int ERR_FREN_OPERATION_CANCELED = -2147467260;
		private const int _freExpectedPasses = 3;

		private int _prevProgressPercentage;
		private int _freEnginePass;
		private BackgroundWorker _backgroundWorker;
		private readonly IFileAccessor _fileAccessor;

		public AbbyyFreOcr(IFileAccessor fileAccessor)
		{
			_fileAccessor = fileAccessor;
		}

		private void ProgressHandler(FREngine.FRDocument sender, int percentage, ref bool cancel)
		{
			// Each engine pass restarts at 0%, so a drop to 0 after a nonzero value is counted as
			// a new pass.
			if (percentage == 0 && _prevProgressPercentage != 0)
			{
				_prevProgressPercentage = 0;
				_freEnginePass++;
			}

			_prevProgressPercentage = percentage;

			// Passes are spread evenly over 0–100; for example, pass 1 at 50% gives (100 + 50) / 3
			// = 50.
			var progressPercent = (int) ((100.0 * _freEnginePass + percentage) / _freExpectedPasses);

			_backgroundWorker?.ReportProgress(progressPercent);
			if (_backgroundWorker != null && _backgroundWorker.CancellationPending)
			{
				// Setting cancel asks the engine to stop the current operation.
				cancel = true;
			}
		}

		private void OcrDocExportToFile(string filePath, FREngine.FRDocument frDocument,
			FREngine.RTFExportParams rtfExportParams)
		{
			// An older file at the path is removed before export so it cannot be mistaken for new
			// output.
			_fileAccessor.DeleteIfExists(filePath);

			try
			{
				frDocument.Export(filePath, FREngine.FileExportFormatEnum.FEF_RTF, rtfExportParams);
			}
			catch (Exception ex)
			{
				var hresult = ex.HResult;
			}
		}
	}
}
