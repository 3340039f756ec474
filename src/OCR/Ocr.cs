/*
 * Drives OCR of the active image or selection from the UI: it takes a bitmap, runs the engine on a
 * BackgroundWorker, shows a cancellable progress bar and then copies or displays the text. DoOcr
 * first waits out any earlier run, then hands the bitmap, resolution, a unique temp RTF path and
 * the output options to BackgroundWorkerDoWork, which owns and frees the bitmap. Progress and
 * completion come back through the worker's events and are marshalled to the WPF dispatcher, where
 * the completion handler reads the RTF, acts on it and deletes the file. One worker is reused for
 * every run, and Dispose ends its use.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.RenderedImage;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;
using Application = System.Windows.Application;

namespace SnagitCommonDotNet.OCR
{
	public class Ocr : IOcr, IDisposable
	{
		#region Constructor(s)

		public Ocr(IParentWindowWrapper parentWindowWrapper, IProgressBar progressBar, IOcrEngine ocrEngine,
			IImageHelper imageHelper, ITrackerbirdController trackerbird, IMessageBoxFactory messageBoxFactory,
			IFileAccessor fileAccessor)
		{
			DebugWriteLine($"{nameof(Ocr)}()");

			_parentWindowWrapper = parentWindowWrapper;
			_progressBar = progressBar;
			_ocrEngine = ocrEngine;
			_imageHelper = imageHelper;
			_trackerbird = trackerbird;
			_messageBoxFactory = messageBoxFactory;
			_fileAccessor = fileAccessor;

			// Handlers are attached once for the worker's life and removed in Dispose.
			_backgroundWorker.DoWork += BackgroundWorkerDoWork;
			_backgroundWorker.ProgressChanged += BackgroundWorkerProgressChanged;
			_backgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
		}

		#endregion Constructor(s)

		#region Public Method(s)

		public async Task DoOcr(bool previewInEditor, bool copyToClipboard)
		{
			// RunWorkerAsync throws while the worker is busy, so any earlier run must finish
			// first.
			await CancelExistingBackgroundWorker();

			// get image to ocr
			var hbitmap = _imageHelper.GetActiveDocOrSelectionAsBitmap();

			// A zero handle means no image could be prepared, so nothing is started and nothing
			// needs freeing.
			if (hbitmap.ToInt64() == 0)
			{
				_messageBoxFactory.ShowMessageBox(MessageBoxType.OcrFailedToPrepareDocument, false);
				return;
			}

			_trackerbird.TrackEventUnderGroup(TrackerGroup.Editor, _imageHelper.DocumentHasSelection()
				? TrackerEvent.OcrSelection
				: TrackerEvent.OcrWholeImage);

			var compositeResolution = _imageHelper.GetActiveDocHorizVertResolution();

			var backgroundWorkerDoWorkArgs = new BackgroundWorkerDoWorkArgs
			                                 {
				                                 hbitmap = hbitmap,
												 horizRes = HorizResFromCompositeRes(compositeResolution),
				                                 vertRes = VertResFromCompositeRes(compositeResolution),
												 rtfFilePath = Path.Combine(Path.GetTempPath(), $"SnagitOcr_{Guid.NewGuid()}.rtf"),
												 previewInEditor = previewInEditor,
				                                 copyToClipboard = copyToClipboard
			                                 };

			_backgroundWorker.WorkerReportsProgress = true;
			_backgroundWorker.WorkerSupportsCancellation = true;
			_backgroundWorker.RunWorkerAsync(backgroundWorkerDoWorkArgs);

			// Any result dialog left from a previous run is closed, so only the new result is
			// shown.
			var ocrResultDialog = Application.Current.Windows.OfType<OcrResultDialog>().FirstOrDefault();
			ocrResultDialog?.Close();

			// The progress bar's cancel button calls CancelAsync, which AbbyyFreOcr's progress
			// handler polls through CancellationPending.
			_progressBar.Show(new ProgressBarController(_backgroundWorker.CancelAsync), Resources.OcrProgressText, true, "", false,
				true, false, true, true, 0);
		}

		private async Task CancelExistingBackgroundWorker()
		{
			// Need to wait for BackgroundWorker cancelation to finish before trying to DoWork again
			while (_backgroundWorker.IsBusy)
			{
				// Awaiting instead of blocking keeps the UI thread free to process the worker's
				// completion, which must happen before IsBusy clears; the outer loop rechecks
				// after each cancel.
				_backgroundWorker.CancelAsync();
				while (_backgroundWorker.CancellationPending)
				{
					await Task.Delay(100);
				}

				await Task.Delay(100);
			}
		}

		/// <summary>
		/// Runs on a pool thread. It starts from an UnknownError result, so a skipped or failed run
		/// never reports success.
		/// </summary>
		private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			DebugWriteLine($"{nameof(BackgroundWorkerDoWork)}()");

			var backgroundWorkerRunWorkerCompletedArgs = new BackgroundWorkerRunWorkerCompletedArgs
			                                             {
				                                             ocrEngineResult = OcrEngineResult.UnknownError,
				                                             rtfFilePath = null,
															 previewInEditor = false,
				                                             copyToClipboard = false
			                                             };

			var hbitmap = ((BackgroundWorkerDoWorkArgs) e.Argument).hbitmap;

			try
			{
				if (hbitmap.ToInt64() != 0)
				{
					var horizRes = ((BackgroundWorkerDoWorkArgs) e.Argument).horizRes;
					var vertRes = ((BackgroundWorkerDoWorkArgs) e.Argument).vertRes;

					// Things seem impossible to cancel out of if we cancel when the engine has taken control of the thread
					backgroundWorkerRunWorkerCompletedArgs.ocrEngineResult = _ocrEngine.Ocr(hbitmap, horizRes, vertRes,
						((BackgroundWorkerDoWorkArgs) e.Argument).rtfFilePath, _backgroundWorker);
					// The path and options are copied only once Ocr has returned; after an
					// exception the completion handler never reads them.
					backgroundWorkerRunWorkerCompletedArgs.rtfFilePath = ((BackgroundWorkerDoWorkArgs) e.Argument).rtfFilePath;
					backgroundWorkerRunWorkerCompletedArgs.previewInEditor = ((BackgroundWorkerDoWorkArgs) e.Argument).previewInEditor;
					backgroundWorkerRunWorkerCompletedArgs.copyToClipboard = ((BackgroundWorkerDoWorkArgs) e.Argument).copyToClipboard;
				}
			}
			catch (Exception ex)
			{
				// The worker reports this as e.Error, which the completion handler turns into
				// UnknownError.
				throw new OcrException("Internal OCR exception", ex);
			}
			finally
			{
				// The worker owns the bitmap from RunWorkerAsync on, so it is freed here whatever
				// the outcome.
				_imageHelper.DeleteBitmap(hbitmap);
				// A cancel requested at any point marks the run cancelled, even when the engine
				// had already finished.
				e.Cancel = _backgroundWorker.CancellationPending;
				e.Result = backgroundWorkerRunWorkerCompletedArgs;

				if (backgroundWorkerRunWorkerCompletedArgs.ocrEngineResult != OcrEngineResult.Success || e.Cancel)
				{
					// The temp RTF is kept only on a success that was not cancelled; the completion
					// handler deletes it after use.
					_fileAccessor.DeleteIfExists(((BackgroundWorkerDoWorkArgs)e.Argument).rtfFilePath);
				}
			}
		}

		private void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			UpdateProgressBarPercent(e.ProgressPercentage);
		}

		private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Invoke runs the body on the WPF dispatcher thread, which the WinForms RichTextBox
			// and the dialogs below need.
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				OcrEngineResult result;
				// Error and Cancelled are checked before e.Result is read, because reading Result
				// throws when either is set.
				if (e.Error != null)
				{
					DebugWriteLine($"{nameof(BackgroundWorkerRunWorkerCompleted)}: {e.Error.Message} ({e.Error.InnerException?.Message})");
					result = OcrEngineResult.UnknownError;
				}
				else if (e.Cancelled)
				{
					result = OcrEngineResult.Canceled;
					DebugWriteLine($"{nameof(BackgroundWorkerRunWorkerCompleted)}: Canceled");
				}
				else
				{
					result = ((BackgroundWorkerRunWorkerCompletedArgs)e.Result).ocrEngineResult;
					DebugWriteLine($"{nameof(BackgroundWorkerRunWorkerCompleted)}: {result}");
				}

				UpdateProgressBarPercent(100);

				switch (result)
				{
					case OcrEngineResult.Success:
						// Reached only through the last branch above, where Result can be read.
						var rtfFilePath = ((BackgroundWorkerRunWorkerCompletedArgs)e.Result).rtfFilePath;
						// Null when the file can't be read or isn't valid RTF; empty text is
						// treated the same and shows the grab-text failure.
						var richTextBox = GetRtbFromRtf(rtfFilePath);

						if (richTextBox != null && richTextBox.TextLength > 0)
						{
							var copyToClipboard = ((BackgroundWorkerRunWorkerCompletedArgs)e.Result).copyToClipboard;
							var previewInEditor = ((BackgroundWorkerRunWorkerCompletedArgs) e.Result).previewInEditor;

							if (copyToClipboard)
							{
								richTextBox.SelectAll();
								richTextBox.Copy();
							}

							// The result is shown unless the user asked only to copy: copy=false
							// always shows it, and copy=true with preview=false copies without
							// showing.
							if (previewInEditor || !copyToClipboard)
							{
								IOcrResult ocrResult = new OcrResult(rtfFilePath);
								ocrResult.ShowOcrResult(_parentWindowWrapper.Handle);
							}
						}
						else
						{
							_messageBoxFactory.ShowMessageBox(MessageBoxType.OcrFailedToGrabText, false);
						}
						richTextBox?.Dispose();
						// The temp file is removed after every successful run, whether or not text
						// was found.
						_fileAccessor.DeleteIfExists(rtfFilePath);
						break;
					case OcrEngineResult.OutOfMemory:
						_messageBoxFactory.ShowMessageBox(MessageBoxType.OcrOutOfMemory, false);
						break;
					case OcrEngineResult.DiskFull:
						_messageBoxFactory.ShowMessageBox(MessageBoxType.OcrOutOfDiskSpace, false);
						break;
					case OcrEngineResult.Canceled:
						break;
					default:
						_messageBoxFactory.ShowMessageBox(MessageBoxType.OcrUnknownError, false);
						break;
				}
			}));
		}

		private RichTextBox GetRtbFromRtf(string path)
		{
			RichTextBox richTextBox = null;

			try
			{
				// Any read or parse failure leaves null, which the caller reports as no text.
				richTextBox = new RichTextBox { Rtf = System.IO.File.ReadAllText(path) };
			}
			// ReSharper disable once EmptyGeneralCatchClause
			catch (Exception)
			{
			}

			return richTextBox;
		}

		private void UpdateProgressBarPercent(int percent)
		{
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				if (SynchronizationContext.Current == null)
				{
					DebugWriteLine("Aha! https://stackoverflow.com/a/8058044/40422, tell j.rivera you saw this, thanks!");
					return;
				}

				// Repeated percentages are skipped, and updates stop once the user has cancelled
				// the bar.
				if (_progressBar.IsProgressCanceled() || percent == _lastProgressPercent)
				{
					return;
				}

				_progressBar.UpdateProgressPercent(percent, true, false);
				_lastProgressPercent = percent;
			}));
		}

		#endregion Public Method(s)

		#region Destructor/IDisposable Methods

		public void Dispose()
		{
			DebugWriteLine($"{nameof(Dispose)}: disposing {nameof(_backgroundWorker)}");
			_backgroundWorker.DoWork -= BackgroundWorkerDoWork;
			_backgroundWorker.ProgressChanged -= BackgroundWorkerProgressChanged;
			_backgroundWorker.RunWorkerCompleted -= BackgroundWorkerRunWorkerCompleted;

			_backgroundWorker.Dispose();
			_backgroundWorker = null;
		}

		#endregion Destructor/IDisposable Methods

		#region Private Method(s)

		/// <summary>
		/// The horizontal resolution is the high 16 bits and the vertical the low 16: 0x00600060
		/// gives 96 and 96.
		/// </summary>
		private static int HorizResFromCompositeRes(int compositeRes)
		{
			return compositeRes >> 16;
		}

		private static int VertResFromCompositeRes(int compositeRes)
		{
			return compositeRes & 0xFFFF;
		}

		private static void DebugWriteLine(string msg)
		{
		}

		#endregion Private Method(s)

		#region Private Class(es)

		/// <summary>
		/// Adapts the progress bar's cancel callback to an Action; here that Action is the worker's
		/// CancelAsync.
		/// </summary>
		private class ProgressBarController : IProgressBarController
		{
			private readonly Action _canceler;

			public ProgressBarController(Action canceler)
			{
				_canceler = canceler;
			}

			public void ProgressCanceled()
			{
				DebugWriteLine("Canceling");
				_canceler.Invoke();
			}
		}

		#endregion Private Class(es)

		#region Private Struct(s)

		private struct BackgroundWorkerDoWorkArgs
		{
			public IntPtr hbitmap;
			public string rtfFilePath;
			public int horizRes;
			public int vertRes;
			public bool previewInEditor;
			public bool copyToClipboard;
		}

		/// <summary>
		/// Handed back through e.Result; rtfFilePath stays null unless the engine ran.
		/// </summary>
		private struct BackgroundWorkerRunWorkerCompletedArgs
		{
			public OcrEngineResult ocrEngineResult;
			public string rtfFilePath;
			public bool previewInEditor;
			public bool copyToClipboard;
		}

		#endregion Private Struct(s)

		BackgroundWorker _backgroundWorker = new BackgroundWorker();
		/// <summary>
		/// int.MinValue never matches a real percentage, so the first update of each Ocr instance
		/// always reaches the bar.
		/// </summary>
		private int _lastProgressPercent = int.MinValue;
		private readonly IParentWindowWrapper _parentWindowWrapper;
		private readonly IOcrEngine _ocrEngine;
		private readonly ITrackerbirdController _trackerbird;
		private readonly IMessageBoxFactory _messageBoxFactory;
		private readonly IProgressBar _progressBar;
		private readonly IImageHelper _imageHelper;
		private readonly IFileAccessor _fileAccessor;
	}
}
