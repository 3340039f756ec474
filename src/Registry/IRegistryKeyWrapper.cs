/*
 * Reads and writes registry values through an interface. Every call names its own hive, registry
 * view and key path, so no open key is kept between calls.
 */
using Microsoft.Win32;
using System;

namespace SnagitCommonDotNet.Registry
{
    public interface IRegistryKeyWrapper
    {
        Object GetValue(RegistryHive hive, RegistryView view, string path, string name, Object defaultValue);
        void SetValue(RegistryHive hive, RegistryView view, string path, string name, Object value, RegistryValueKind kind);
        bool KeyExists(RegistryHive hive, RegistryView view, string path);
        string[] GetSubKeyNames(RegistryHive hive, RegistryView view, string path);
    }
}
