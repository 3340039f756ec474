/*
 * Contract that supplies the file paths of example and clone media used by the quick video and
 * enhanced screenshots walkthroughs.
 */
namespace SnagitCommonDotNet.IUE.Interfaces
{
	public interface ICoachMarkConstants
	{
		string GetSpecialQuickVideoCaseExampleVideoPath();
		string GetSpecialQuickVideoCaseExampleVideoClonePath();
		string GetSpecialEnhancedScreenshotsCloneImagePath();
		string GetSpecialEnhancedScreenshotsExampleImagePath();
	}
}
