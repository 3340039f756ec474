using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet
{
    /// <summary>
    /// Registers the library's own implementations in the container that the host hands in.
    /// The host registers its own controllers beside them.
    /// </summary>
    public static class CompositionRoot
    {
        public static void Register(DependencyContainer container)
        {
        }
    }
}
