using AccessoryManager;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Contexts;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Utilities;
using Unity;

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
            RegisterOutputs(container);
        }

        /// <summary>
        /// Issue 4: the output plugins (one feature store, resolver, installer, updater and
        /// manager for the whole program, each interface on the same instance) and the
        /// accessories panel.
        /// </summary>
        private static void RegisterOutputs(DependencyContainer container)
        {
            var unity = container.Container;
            container.RegisterSingleton<IFeatureProvider, FeatureProvider>()
                .RegisterType<IPluginContext, PluginContext>()
                .RegisterSingleton<IFeatureResolver, FeatureResolver>()
                .RegisterSingleton<ParentHandleProvider>()
                .RegisterType<IOutputDownloader, OutputDownloader>()
                .RegisterType<ISnagitPaths, SnagitPaths>()
                .RegisterSingleton<IOutputInstaller, OutputInstaller>()
                .RegisterSingleton<IOutputUpdater, OutputUpdater>()
                .RegisterSingleton<IOutputManager, OutputManager>()
                .RegisterSingleton<IAccessoryManagerInterop, AccessoriesVm>();
            unity.RegisterFactory<IOutputInstallerInterop>(c => c.Resolve<IOutputInstaller>());
            unity.RegisterFactory<ISilentOutputInstaller>(c => (ISilentOutputInstaller)c.Resolve<IOutputInstaller>());
            unity.RegisterFactory<IOutputManagerInterop>(c => c.Resolve<IOutputManager>());
            unity.RegisterFactory<AccessoriesVm>(c => (AccessoriesVm)c.Resolve<IAccessoryManagerInterop>());
        }
    }
}
