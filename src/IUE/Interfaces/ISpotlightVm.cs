/*
 * Contract for the spotlight window that highlights a walkthrough step. It registers markers,
 * positions itself for a path and step, follows its parent window through a handle, and can be
 * shown, cleared, closed or made topmost. Its events report clicks, the Enter and Escape keys,
 * parent changes and deactivation.
 */
using System;
using System.Windows;

namespace SnagitCommonDotNet.IUE.Interfaces
{
	public interface ISpotlightVm
	{
		event RoutedEventHandler SpotlightClicked;
		event RoutedEventHandler SpotlightEnterKey;
		event RoutedEventHandler SpotlightEscapeKey;
		event RoutedEventHandler SpotlightParentChanged;
		event EventHandler SpotlightDeactivated;

		void RegisterSpotlightMarker(CoachmarkSpotlightMarker spotlightMarker);
		void SpotlightForPathStep(OnboardingEnum path, int step);
		void ResizeSpotlightToParent();
		void ClearSpotlight();
		void ShowSpotlight(bool forceToShow = false);
		void MakeSpotlightTopmost();
		void MakeSpotlightNotTopmost();
		void ActivateSpotlightWindow();
		void CloseSpotlight();
		Window GetSpotlight();
		IntPtr ParentWindowHandle { get; set; }
		void ResetKeyDownHandler();
	}
}
