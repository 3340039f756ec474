using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	/// <summary>
	/// Used to store public const for Coach Mark walkthroughs
	/// </summary>
	public class CoachMarkConstants : ICoachMarkConstants
	{
		/// <summary>
		/// Example Video File from where clone is made - for special case Quick Video Workflow
		/// </summary>
		private string _specialQuickVideoCaseExampleVideoPath = string.Empty;

		/// <summary>
		/// Clone for example video file - Special case Quick Video Workflow
		/// </summary>
		private string _specialQuickVideoCaseExampleVideoClonePath = string.Empty;

		/// <summary>
		/// Clone for example picture file - Special case enhanced screenshots workflow
		/// </summary>
		private string _specialEnhancedScreenshotsCloneImagePath = string.Empty;

		/// <summary>
		/// Example Picture File from where clone is made - for special case enhanced screenshots
		/// </summary>
		private string _specialEnhancedScreenshotsExampleImagePath = string.Empty;

		/// <summary>
		/// Base path for Snagit 24 AppData
		/// </summary>
		private readonly string _baseAppDataDir;
		
		/// <summary>
		/// Base Root for Snagit 24 directory
		/// </summary>
		private readonly string _baseDir;

		/// <summary>
		/// Get path for quick video example video
		/// </summary>
		/// <returns>path for quick video example video</returns>
		public string GetSpecialQuickVideoCaseExampleVideoPath()
		{
			// An empty string means "not yet computed". Each path is built once per instance and
			// then reused.
			if (_specialQuickVideoCaseExampleVideoPath != string.Empty)
				return _specialQuickVideoCaseExampleVideoPath;

			// Depends on _baseDir, so the bundled sample is looked up under the folder for the UI
			// culture that was active at construction.
			_specialQuickVideoCaseExampleVideoPath = Path.Combine(_baseDir, "HTML_Content", "tutorials", "content", "record_your_screen_and_webcam", "record-screen-webcam.mp4"); //not worried about OneDrive here because this is used to seed the AppData directory with a clone
			return _specialQuickVideoCaseExampleVideoPath;
		}

		/// <summary>
		/// Get path for clone of quick video example video
		/// </summary>
		/// <returns>path for clone of quick video example video</returns>
		public string GetSpecialQuickVideoCaseExampleVideoClonePath()
		{
			if (_specialQuickVideoCaseExampleVideoClonePath != string.Empty)
				return _specialQuickVideoCaseExampleVideoClonePath;

			// The clone sits in the per-user Onboarding folder, which is the place tours open it
			// from.
			_specialQuickVideoCaseExampleVideoClonePath = Path.Combine(_baseAppDataDir, Resources.OnboardingVideoExample);
			return _specialQuickVideoCaseExampleVideoClonePath;
		}

		/// <summary>
		/// Get path for clone of enhanced screenshot example image
		/// </summary>
		/// <returns>path for clone of enhanced screenshot example image</returns>
		public string GetSpecialEnhancedScreenshotsCloneImagePath()
		{
			if (_specialEnhancedScreenshotsCloneImagePath != string.Empty)
				return _specialEnhancedScreenshotsCloneImagePath;

			_specialEnhancedScreenshotsCloneImagePath = Path.Combine(_baseAppDataDir, Resources.OnboardingScreenshotExample);
			return _specialEnhancedScreenshotsCloneImagePath;
		}

		/// <summary>
		/// Get path for enhanced screenshot example image
		/// </summary>
		/// <returns>path for enhanced screenshot example image</returns>
		public string GetSpecialEnhancedScreenshotsExampleImagePath()
		{
			if (_specialEnhancedScreenshotsExampleImagePath != string.Empty)
				return _specialEnhancedScreenshotsExampleImagePath;

			_specialEnhancedScreenshotsExampleImagePath = Path.Combine(_baseDir, "ScreenshotExample.snagx"); //not worried about OneDrive here because this is used to seed the AppData directory with a clone
			return _specialEnhancedScreenshotsExampleImagePath;
		}

		/// <summary>
		/// The data folder comes from the registry setting when it is non-empty, otherwise from
		/// LocalApplicationData. Either way it gets the "24\Onboarding" suffix.
		/// </summary>
		public CoachMarkConstants(IRegistryConfig registry, IEnvironment environment)
		{
			// Each versions onboarding stuff will follow this AppData pattern.  
			_baseAppDataDir = registry?.GetValue(StringItem.UserSettingsPath);
			if (string.IsNullOrEmpty(_baseAppDataDir))
			{
				// Path.Combine throws if environment is null here, because the first argument
				// would then be null.
				_baseAppDataDir = Path.Combine(environment?.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex", "Snagit");
			}
			_baseAppDataDir = Path.Combine(_baseAppDataDir, "24", "Onboarding");
			
			// The culture is read once, so a later UI-culture change does not move the sample
			// lookup folder.
			_baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Thread.CurrentThread.CurrentUICulture.Name);
		}
	}
}
