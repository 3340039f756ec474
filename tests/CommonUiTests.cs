using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    /// <summary>
    /// Message boxes below the window (the dialogs, the share history and the toaster hold WPF
    /// types and are followed by reading under Mono).
    /// </summary>
    public class CommonUiTests
    {
        [Fact]
        public void MessageBoxFactory_IsOneInstanceBehindBothInterfaces_SoTheShowingFlagIsShared()
        {
            var container = new DependencyContainer();
            CompositionRoot.Register(container);

            container.Resolve<IMessageBoxFactoryInterop>().SetIsMessageBoxShowing(true);

            Assert.True(container.Resolve<IMessageBoxFactory>().GetIsMessageBoxShowing());
        }
    }
}
