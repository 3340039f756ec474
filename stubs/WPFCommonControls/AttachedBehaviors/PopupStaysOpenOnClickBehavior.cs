// Stand-in for the maker's WPFCommonControls library (not served by any registry): the behavior
// that keeps its popups open while their owner window is clicked. Nothing in this library attaches
// it to a popup, so there are no popups to close.
namespace WPFCommonControls.AttachedBehaviors
{
    public static class PopupStaysOpenOnClickBehavior
    {
        public static void ClosePopupsIfNecessary(bool force)
        {
        }
    }
}
