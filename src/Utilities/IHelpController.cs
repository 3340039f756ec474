/*
 * Declares the help actions a controller provides: opening help by numeric id, which returns a
 * bool, launching tutorials, per-page editor options help and two learn-more actions, marked for
 * generated interop.
 */
using CodeGeneration;

namespace SnagitCommonDotNet.Utilities
{
	[GenerateInteropController]
	public interface IHelpController
	{
		bool OpenHelp(int helpID);

		void HelpTutorialScrollCapture();
		void HelpTutorialGif();
		void HelpTutorialPanoramicCapture();
		void HelpTutorialFirstCapture();
		void HelpTutorialMarkup();
		void HelpTutorialShare();
		void HelpTutorialPreset();
		void HelpTutorialTheme();
		void HelpTutorialCustomizeToolbar();

		void OnShowEditorOptionsGeneralHelp();
		void OnShowEditorOptionsEditorHelp();
		void OnShowEditorOptionsOutputsHelp();
		void OnShowEditorOptionsLibraryHelp();
		void OnShowEditorOptionsAdvancedHelp();

		void OnTUDIMoreInfo();

		void InProductNotificationsLearnMore();
	}
}
