/*
 * Declares the types shared between the accessory manager and the code behind its interop
 * attributes: a flags enum of shareable document kinds, an interface marked as a controller for
 * menu, cancel, refresh and options requests, and an interface marked for interop that loads
 * accessories and places, updates menus and drives output progress.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using CodeGeneration;
using ObsaDex.Win32;

namespace AccessoryManager
{
	[Flags]
	[GenerateInteropDataObject]
	public enum DocumentShareType
	{
		NoShareType = 0,
		ImageShareType = (1 << 0),
		VideoShareType = (1 << 1),
		/// <summary>
		/// Equals 3, the OR of the image and video bits, so a flag test for either of those bits
		/// also matches this value.
		/// </summary>
		ImageAndVideoShareType = (1 << 0) | (1 << 1),
		/// <summary>
		/// Animated images and multiple files take their own bits, 4 and 8, apart from the image
		/// and video bits.
		/// </summary>
		AnimatedImageShareType = (1 << 2),
		MultiFileShareType = (1 << 3)
	};

	[SecurityCritical]
	[GenerateInteropController]
	public interface IAccessoryManagerController
	{
		void LoadAccessoryMenu(string id);

		void CancelOutput();

		void RefreshMyPlaces();

		void ShowOptions(string id);
	}

	[GenerateInteropInterface]
	public interface IAccessoryManagerInterop
	{
		void SetCurrentShareType(DocumentShareType documentShareType);

		void LoadAccessories(List<AccessoryVm> accessories);

		void LoadMyPlaces(List<AccessoryVm> myPlaces);

		void UpdateAccessoryMenu(string accessoryId, List<AccessoryMenuItem> menuItems);

		void SetOutputAsyncState(bool isAsync);

		void StartOutputProgress(bool bIsContinuous, bool bCanCancel);

		void ReportOutputProgress(int progress);

		void FinishOutputProgress();

		void ShowFinishPreset(bool bShow);

		void SetActiveAccessory(string id);
	}
}
