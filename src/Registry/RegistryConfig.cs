/*
 * Every typed getter and setter goes through Read or Write, which find the member's ConfigItem by
 * reflection, open the base key of its hive in the default registry view and then the subkey named
 * by the path's Description; the overloads only convert the value.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// Reads and writes the typed settings. Each enum member's ConfigItem names the value, its kind,
    /// its default (returned while the registry holds none), its hive and its key path, whose
    /// Description attribute is the subkey.
    /// </summary>
    public static class RegistryConfig
    {
        /// <summary>
        /// Any nonzero stored number reads as true, and a bool default converts to 1 or 0 before
        /// the test.
        /// </summary>
        public static bool GetValue(BoolItem item) => Convert.ToInt32(Read(item)) != 0;

        public static int GetValue(IntItem item) => Convert.ToInt32(Read(item));

        public static string GetValue(StringItem item) => Convert.ToString(Read(item));

        /// <summary>
        /// Booleans are stored as 1 or 0 so that the nonzero test in GetValue reads them back.
        /// </summary>
        public static void SetValue(BoolItem item, bool value) => Write(item, value ? 1 : 0);

        public static void SetValue(IntItem item, int value) => Write(item, value);

        public static void SetValue(StringItem item, string value) => Write(item, value);

        public static bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            using (var key = OpenBase(keyRoot).OpenSubKey(PathOf(keyPath)))
                return key != null;
        }

        private static object Read(Enum item)
        {
            var config = ConfigOf(item);
            // A missing subkey gives a null key and a missing value gives null, and both fall back
            // to the ConfigItem default.
            using (var key = OpenBase(config.Root).OpenSubKey(PathOf(config.Path)))
                return key?.GetValue(config.Item) ?? config.DefaultValue;
        }

        private static void Write(Enum item, object value)
        {
            var config = ConfigOf(item);
            // CreateSubKey opens the subkey or creates it with its parents, so a write works
            // before any value exists.
            using (var key = OpenBase(config.Root).CreateSubKey(PathOf(config.Path)))
                key.SetValue(config.Item, value, config.ValueType);
        }

        private static ConfigItem ConfigOf(Enum item) =>
            item.GetType().GetField(item.ToString()).GetCustomAttribute<ConfigItem>();

        private static string PathOf(RegistryKeyPath path) =>
            typeof(RegistryKeyPath).GetField(path.ToString()).GetCustomAttribute<DescriptionAttribute>().Description;

        private static RegistryKey OpenBase(RegistryKeyRoot root) =>
            RegistryKey.OpenBaseKey(root == RegistryKeyRoot.HKLM ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, RegistryView.Default);
    }
}
