using System;
using System.Linq;
using System.Reflection;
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

        [Theory]
        [InlineData(typeof(MessageBoxType))]
        [InlineData(typeof(ContextualMessageBoxType))]
        public void EveryMessageBoxType_NamesTextsThatExistInTheResources(Type enumType)
        {
            var missing = enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .SelectMany(field =>
                {
                    var description = field.GetCustomAttribute<MessageBoxDescriptionAttribute>();
                    return description == null
                        ? new[] { field.Name + ": no description" }
                        : description.Keys
                            .Where(key => SnagitCommonDotNetRes.Resources.ResourceManager.GetString(key) == null)
                            .Select(key => field.Name + ": " + key);
                })
                .ToList();

            Assert.Empty(missing);
        }
    }
}
