/*
 * Names the application kinds Common, Capture and Editor, with Common at 0.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum ApplicationType
    {
        Common = 0,
        Capture,
        Editor
    }
}
