using AccessoryManager;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Contexts;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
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
            // Settings, feature switches and the shared services.
            container.RegisterSingleton<IRegistryConfig, RegistryConfigBridge>();
            var featureSwitch = new InteropManager();
            container.RegisterInstance<IFeatureSwitch>(featureSwitch);
            container.RegisterInstance(featureSwitch);
            var parentWindow = new ParentWindowWrapper();
            container.RegisterInstance<IParentWindowWrapper>(parentWindow);
            container.RegisterInstance<IParentWindowWrapperInterop>(parentWindow);
            container.RegisterSingleton<IFileAccessor, FileAccessor>();
            container.RegisterSingleton<IDirectory, DirectoryWrapper>();
            container.RegisterSingleton<IEnvironment, EnvironmentWrapper>();
            container.RegisterSingleton<IDateTime, DateTimeWrapper>();
            container.RegisterSingleton<ICultureRetriever, CultureRetriever>();
            container.RegisterSingleton<Redirect.IRedirect, RedirectLauncher>();
            container.RegisterSingleton<Utilities.IRedirect, RedirectLauncher>();
            container.RegisterType<IProgressBar, ProgressBar>();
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
                .RegisterType<IErrorDialog, ErrorDialog>()
                .RegisterType<ITaskbarManager, TaskbarManagerWrapper>()
                .RegisterSingleton<IOutputInstaller, OutputInstaller>()
                .RegisterSingleton<IOutputUpdater, OutputUpdater>()
                .RegisterSingleton<IOutputManager, OutputManager>()
                .RegisterSingleton<AccessoriesVm>();
            unity.RegisterFactory<IOutputInstallerInterop>(c => c.Resolve<IOutputInstaller>());
            unity.RegisterFactory<ISilentOutputInstaller>(c => (ISilentOutputInstaller)c.Resolve<IOutputInstaller>());
            unity.RegisterFactory<IOutputManagerInterop>(c => c.Resolve<IOutputManager>());
            unity.RegisterFactory<IAccessoryManagerInterop>(c => c.Resolve<AccessoriesVm>());
        }
    }
}
