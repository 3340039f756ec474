/*
 * Loads the FineReader engine library from the assembly's folder, initialises an engine through
 * its exported entry points and tears it all down on Dispose. The constructor resolves
 * InitializeEngine, DeinitializeEngine and DllCanUnloadNow by name, wraps them as delegates and
 * calls the first to fill Engine. Dispose calls the second, forces collection so managed wrappers
 * over engine objects are released, and unloads the library only when the third allows it. Objects
 * taken from Engine must not be used after Dispose.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.OCR
{
	public class EngineLoader : IDisposable
	{
		#region Destructor/IDisposable Method(s)
		private FREngine.IEngine _freEngine;
		private IntPtr _freEngineDllHandle;

		// Delegates that will be loaded from the FRE dll for use
		private InitializeEngine _initializeEngineDelegate;
		private DeinitializeEngine _deinitializeFreEngineDelegate;
		private DllCanUnloadNow _freEngineDllCanUnloadNowDelegate;

		public EngineLoader()
		{
			var freEngineDirectory = AbbyyFreEngineFolder();
			string freEngineDllFilePath = Path.Combine(freEngineDirectory, "FREngine.dll");
			// LOAD_WITH_ALTERED_SEARCH_PATH makes the library's own dependencies resolve from its
			// folder rather than from the process's folder.
			_freEngineDllHandle = NativeMethods.LoadLibraryEx(freEngineDllFilePath, IntPtr.Zero, NativeConstants.LOAD_WITH_ALTERED_SEARCH_PATH);

			if (_freEngineDllHandle == IntPtr.Zero)
			{
				// A library that fails to load surfaces as FileNotFoundException, which
				// AbbyyFreOcr's catch maps to UnknownError.
				throw new FileNotFoundException();
			}

			try
			{
				var initializeEngineFuncPtr = NativeMethods.GetProcAddress(_freEngineDllHandle, "InitializeEngine");
				var deinitializeFreEngineFuncPtr = NativeMethods.GetProcAddress(_freEngineDllHandle, "DeinitializeEngine");
				var freEngineDllCanUnloadNowFuncPtr = NativeMethods.GetProcAddress(_freEngineDllHandle, "DllCanUnloadNow");

				// A missing export leaves a zero pointer, which makes
				// GetDelegateForFunctionPointer throw; the catch below then frees the library.
				_initializeEngineDelegate =
					(InitializeEngine)Marshal.GetDelegateForFunctionPointer(initializeEngineFuncPtr, typeof(InitializeEngine));
				_deinitializeFreEngineDelegate =
					(DeinitializeEngine)Marshal.GetDelegateForFunctionPointer(deinitializeFreEngineFuncPtr, typeof(DeinitializeEngine));
				_freEngineDllCanUnloadNowDelegate =
					(DllCanUnloadNow)Marshal.GetDelegateForFunctionPointer(freEngineDllCanUnloadNowFuncPtr, typeof(DllCanUnloadNow));

				var licensePath = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					@"ABBYY\SDK\12\Licenses\YOUR-LICENSE-SERIAL.ABBYY.LocalLicense");

				var result = _initializeEngineDelegate("YOUR_CUSTOMER_PROJECT_ID", licensePath, "YOUR_LICENSE_PASSWORD", "", "", false, ref _freEngine);
				// A failing HRESULT throws here and reaches the same catch.
				ThrowExceptionIfHresultIsBad(result);
			}
			catch (Exception exception)
			{
				// Dispose does nothing without an engine, so the library is freed here.
				NativeMethods.FreeLibrary(_freEngineDllHandle);
				_freEngineDllHandle = IntPtr.Zero;
				throw;
			}

		}

		private static string AbbyyFreEngineFolder()
		{
			// The assembly's folder, falling back to the working directory and then to a relative
			// current-folder path when either comes back empty.
			string root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			if (string.IsNullOrWhiteSpace(root))
			{
				root = Directory.GetCurrentDirectory();
			}

			if (string.IsNullOrWhiteSpace(root))
			{
				root = @".\";
			}

			return root;
		}

		~EngineLoader()
		{
			Dispose(false);
		}

		private static void ThrowExceptionIfHresultIsBad(int hresult)
		{
			Marshal.ThrowExceptionForHR(hresult);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// No engine means initialisation failed, and the constructor has already freed the
			// library.
			if (_freEngine == null)
			{
				return;
			}

			int hresult;

			if (disposing)
			{
				// Only an explicit Dispose clears the engine reference, which also makes any later
				// call return at the top.
				_freEngine = null;
			}

			hresult = _deinitializeFreEngineDelegate();

			// trigger the garbage collector so that we don't have any loose references to objects we are about to free!
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();

			// Zero (S_OK) means the library reports no live objects, so it is unloaded; otherwise
			// it stays loaded, but the handle is forgotten either way.
			if (_freEngineDllCanUnloadNowDelegate() == 0)
			{
				NativeMethods.FreeLibrary(_freEngineDllHandle);
			}

			_freEngineDllHandle = IntPtr.Zero;
			_deinitializeFreEngineDelegate = null;
			_freEngineDllCanUnloadNowDelegate = null;

			// The deinitialize result is checked last, after the handles are cleared, so a failure
			// still leaves the object torn down. The finalizer must not throw, so it skips the check.
			if (disposing)
			{
				ThrowExceptionIfHresultIsBad(hresult);
			}
		}

		#endregion Destructor/IDisposable Method(s)

		#region Private Methods

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		private delegate int InitializeEngine(string customerProjectId, string licensePath, string licensePassword,
			string frEngineDataFolder, string frEngineTempFolder, bool isSharedCpuCoresMode, ref FREngine.IEngine engine);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		private delegate int DeinitializeEngine();

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		private delegate int DllCanUnloadNow();

		#endregion Private Methods

		#region Properties

		public FREngine.IEngine Engine => _freEngine;

		#endregion Properties
	}
}
