using System.ComponentModel;
using System.Reflection;
using Example.Host;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;
using Xunit;

// The tests share the static container and the registry, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SnagitCommonDotNet.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void Settings_DefaultUntilWritten_ThenRoundTrip()
        {
            var path = typeof(RegistryKeyPath).GetField(nameof(RegistryKeyPath.SnagitVersion)).GetCustomAttribute<DescriptionAttribute>().Description;
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(path, false);
            var registry = new RegistryConfigBridge();

            Assert.False(registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU));
            Assert.Equal(253, registry.GetValue(IntItem.QuickStylesHeight));
            Assert.True(registry.GetValue(BoolItem.CanvasSnappingEnabled));
            Assert.Equal("", registry.GetValue(StringItem.NextScheduledUpdateDate));

            registry.SetValue(IntItem.QuickStylesHeight, 120);
            registry.SetValue(BoolItem.CanvasSnappingEnabled, false);
            registry.SetValue(StringItem.NextScheduledUpdateDate, "2027-01-01");

            Assert.True(registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU));
            Assert.Equal(120, registry.GetValue(IntItem.QuickStylesHeight));
            Assert.False(registry.GetValue(BoolItem.CanvasSnappingEnabled));
            Assert.Equal("2027-01-01", registry.GetValue(StringItem.NextScheduledUpdateDate));
            Assert.Equal(120, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path).GetValue("QuickStylesHeight"));
        }

        [Fact]
        public void FeatureSwitch_AnswersFromTheHostController()
        {
            var container = new DependencyContainer();
            CompositionRoot.Register(container);
            var host = new FeatureSwitchControllerHost();
            container.Resolve<InteropManager>().SetFsController(host);
            var featureSwitch = container.Resolve<IFeatureSwitch>();

            Assert.False(featureSwitch.IsFeatureEnabled(SwitchedFeature.SUBSCRIPTION_FEATURE));
            host.Enabled.Add(SwitchedFeature.SUBSCRIPTION_FEATURE);
            Assert.True(featureSwitch.IsFeatureEnabled(SwitchedFeature.SUBSCRIPTION_FEATURE));
        }
    }
}
