/*
 * Exposes the static RegistryConfig through the IRegistryConfig interface, so code can read and
 * write typed bool, int and string settings and test whether a key exists through an instance.
 * Each member passes its arguments straight through and returns the static result unchanged.
 */
namespace SnagitCommonDotNet.Registry
{
    public class RegistryConfigBridge : IRegistryConfig
    {
        public bool GetValue(BoolItem item)
        {
            return RegistryConfig.GetValue(item);
        }

        public int GetValue(IntItem item)
        {
            return RegistryConfig.GetValue(item);
        }

        public string GetValue(StringItem item)
        {
            return RegistryConfig.GetValue(item);
        }

        public void SetValue(BoolItem item, bool value)
        {
            RegistryConfig.SetValue(item, value);
        }

        public void SetValue(IntItem item, int value)
        {
            RegistryConfig.SetValue(item, value);
        }

        public void SetValue(StringItem item, string value)
        {
            RegistryConfig.SetValue(item, value);
        }

        public bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            return RegistryConfig.KeyExists(keyPath, keyRoot);
        }
    }
}
