using SnagitCommonDotNet.Utilities.MessageBoxes;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// The general gate for messages the product raises on its own: none while a message box is
    /// already showing.
    /// </summary>
    public static class UserMessagePermitter
    {
        public static bool CanShowMessage()
        {
            var messageBoxFactory = Dependency.DependencyContainer?.Resolve<IMessageBoxFactory>();
            return !(messageBoxFactory?.GetIsMessageBoxShowing() ?? false);
        }
    }
}
