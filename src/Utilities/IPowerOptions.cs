/*
 * Toggles whether the system may sleep: PreventSleep and AllowSleep.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IPowerOptions
    {
        void PreventSleep();
        void AllowSleep();
    }
}
