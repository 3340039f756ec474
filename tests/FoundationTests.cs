/*
 * Checks that RegistryConfigBridge reads each item's default until the item is written, then reads
 * back and stores what was written. Also checks that the feature switch built by CompositionRoot
 * answers from the controller given to InteropManager. SavedSettings records the registry state
 * the first test touches and puts it back on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Example.Host;
using Microsoft.Win32;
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
            // The raw registry path is the Description on the SnagitVersion field, read the same
            // way SavedSettings reads it.
            var path = typeof(RegistryKeyPath).GetField(nameof(RegistryKeyPath.SnagitVersion)).GetCustomAttribute<DescriptionAttribute>().Description;
            // Snapshots the three values before they are deleted below; the using declaration
            // restores them when the method ends.
            using var saved = new SavedSettings(IntItem.QuickStylesHeight, BoolItem.CanvasSnappingEnabled, StringItem.NextScheduledUpdateDate);
            var registry = new RegistryConfigBridge();
            // OpenSubKey gives null for an absent key, so the first assert ties KeyExists to the
            // real registry, and key?. skips the deletes.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true))
            {
                Assert.Equal(key != null, registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU));
                foreach (var name in new[] { "QuickStylesHeight", "CanvasSnappingEnabled", "NextScheduledUpdateDate" })
                    key?.DeleteValue(name, false);
            }

            // With no values stored, each read falls back to the item's default.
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
            // Reads the registry directly: equality with a boxed int 120 shows that the value was
            // stored as an integer under that path.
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

            // The switch is resolved once, and enabling the feature on the host afterwards changes
            // its answer, so it consults the host on each call.
            Assert.False(featureSwitch.IsFeatureEnabled(SwitchedFeature.SUBSCRIPTION_FEATURE));
            host.Enabled.Add(SwitchedFeature.SUBSCRIPTION_FEATURE);
            Assert.True(featureSwitch.IsFeatureEnabled(SwitchedFeature.SUBSCRIPTION_FEATURE));
        }
    }

    /// <summary>
    /// Puts the settings back as they were, under each item's root: each item's value, or its absence, and
    /// the absence of the keys on its path that did not exist. Paths are spelled as RegistryConfig
    /// spells them (trailing backslash) and deleted deepest first: Mono's registry caches each key
    /// by its spelling and forgets only the key it deletes.
    /// </summary>
    internal sealed class SavedSettings : IDisposable
    {
        /// <summary>
        /// One entry per item whose whole path existed. A null Value means the value was absent and
        /// is deleted on dispose; otherwise it is written back with its recorded kind.
        /// </summary>
        private readonly List<(RegistryKey Root, string Path, string Name, object Value, RegistryValueKind Kind)> _values = new List<(RegistryKey, string, string, object, RegistryValueKind)>();
        /// <summary>
        /// Each absent prefix of an item's path; it is a set, so items on the same path add each
        /// key once.
        /// </summary>
        private readonly HashSet<(RegistryKey Root, string Path)> _missingKeys = new HashSet<(RegistryKey, string)>();

        public SavedSettings(params Enum[] items)
        {
            foreach (var item in items)
            {
                var config = item.GetType().GetField(item.ToString()).GetCustomAttribute<ConfigItem>();
                var root = config.Root == RegistryKeyRoot.HKLM ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;
                var path = typeof(RegistryKeyPath).GetField(config.Path.ToString()).GetCustomAttribute<DescriptionAttribute>().Description;
                // For A\B\ the prefixes tested are A\ and A\B\, each spelled with a trailing
                // backslash.
                var parts = path.TrimEnd('\\').Split('\\');
                var missing = Enumerable.Range(1, parts.Length).Select(n => (root, string.Join("\\", parts.Take(n)) + "\\")).Where(p => !Exists(p)).ToList();
                _missingKeys.UnionWith(missing);
                // The value is read only when every prefix exists; otherwise its key is removed on
                // dispose, and the value goes with it.
                if (missing.Count == 0)
                    using (var key = root.OpenSubKey(path))
                    {
                        // DoNotExpandEnvironmentNames keeps an expandable string as stored, so
                        // restoring it with its kind writes back the same text.
                        var value = key.GetValue(config.Item, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                        _values.Add((root, path, config.Item, value, value == null ? RegistryValueKind.Unknown : key.GetValueKind(config.Item)));
                    }
            }
        }

        private static bool Exists((RegistryKey Root, string Path) key)
        {
            using (var open = key.Root.OpenSubKey(key.Path))
                return open != null;
        }

        public void Dispose()
        {
            foreach (var v in _values)
                using (var key = v.Root.OpenSubKey(v.Path, true))
                {
                    if (v.Value == null)
                        key.DeleteValue(v.Name, false);
                    else
                        key.SetValue(v.Name, v.Value, v.Kind);
                }
            // Longest path first removes a child before its parent; false ignores a key that is
            // already gone with an earlier tree.
            foreach (var key in _missingKeys.OrderByDescending(k => k.Path.Length))
                key.Root.DeleteSubKeyTree(key.Path, false);
        }
    }
}
