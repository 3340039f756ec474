/*
 * Interfaces whose single method crashes in native code or in interop.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ICrashInNativeController
    {
        void DoCrashInNative();
    }

    public interface ICrashInInteropController
    {
        void DoCrashInInterop();
    }
}
