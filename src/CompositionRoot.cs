/*
 * Fills the host's container with the library's implementations, grouped by area: shared services,
 * grab text, the onboarding tour and updater, message boxes, then outputs and identity.
 * RegisterSingleton gives one object per container for a type, RegisterType builds a new one on
 * each resolve, and RegisterInstance stores an object made right here. Where one object must serve
 * several interfaces, it is either built here and registered under each one, or the interfaces are
 * mapped to a concrete type that is itself a singleton, or a factory resolves the singleton
 * interface. The order within Register matters where a registration is resolved at once, as the
 * message box factory's resources are.
 */
using System.Collections.Generic;
using AccessoryManager;
using Identity.Product.UI.Interfaces;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IUE;
using SnagitCommonDotNet.IUE.Coachmarks;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Contexts;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Updater;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using TSCUpdater;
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
            // One InteropManager is registered under IFeatureSwitch and under its own type, so the
            // host can resolve it by type to set its controller and the library's switch queries
            // reach the same object.
            var featureSwitch = new InteropManager();
            container.RegisterInstance<IFeatureSwitch>(featureSwitch);
            container.RegisterInstance(featureSwitch);
            // One ParentWindowWrapper serves both its interface and its interop interface, so what
            // the host sets through one is read through the other.
            var parentWindow = new ParentWindowWrapper();
            container.RegisterInstance<IParentWindowWrapper>(parentWindow);
            container.RegisterInstance<IParentWindowWrapperInterop>(parentWindow);
            container.RegisterSingleton<IFileAccessor, FileAccessor>();
            container.RegisterSingleton<IDirectory, DirectoryWrapper>();
            container.RegisterSingleton<IEnvironment, EnvironmentWrapper>();
            container.RegisterSingleton<IDateTime, DateTimeWrapper>();
            container.RegisterSingleton<ICultureRetriever, CultureRetriever>();
            // Two IRedirect interfaces from different namespaces are both mapped to
            // RedirectLauncher.
            container.RegisterSingleton<Redirect.IRedirect, RedirectLauncher>();
            container.RegisterSingleton<Utilities.IRedirect, RedirectLauncher>();
            // A new ProgressBar on each resolve, since each one holds the state of its own window.
            container.RegisterType<IProgressBar, ProgressBar>();

            // Grab text (OCR): one Ocr with its one worker; the engine and the host's image.
            container.RegisterSingleton<OCR.IOcr, OCR.Ocr>();
            // A new OCR engine and image helper on each resolve, while IOcr stays one object.
            container.RegisterType<OCR.IOcrEngine, ABBYY.AbbyyFreOcr>();
            container.RegisterType<RenderedImage.IImageHelper, RenderedImage.ImageHelper>();

            // Onboarding tour and updater: one manager, messenger and spotlight per
            // process, since popups, markers and the host's messages must reach the same ones.
            container.RegisterSingleton<CoachmarkInteropMessenger>();
            // The interfaces are mapped to the concrete types, whose singleton registrations
            // supply the one messenger and manager.
            container.RegisterType<ICoachmarkInteropMessenger, CoachmarkInteropMessenger>();
            container.RegisterSingleton<CoachmarkManager>();
            container.RegisterType<ICoachmarkManager, CoachmarkManager>();
            container.RegisterType<ICoachmarkManagerInterop, CoachmarkManager>();
            // Analytics and the onboarding window view model are built anew on each resolve.
            container.RegisterType<ICoachmarkAnalytics, CoachmarkAnalytics>();
            container.RegisterSingleton<ICoachMarkConstants, CoachMarkConstants>();
            container.RegisterSingleton<ISpotlightVm, SpotlightVm>();
            container.RegisterType<IOnboardingWindowVm, OnboardingWindowVm>();
            container.RegisterSingleton<ICommonMessageLogger, CommonMessageLogger>();
            container.RegisterType<IDialogService, DialogServiceWrapper>();
            container.RegisterType<ITask, TaskWrapper>();
            container.RegisterSingleton<IUpdater, UpdateClient>();
            container.RegisterType<IReleaseNotesDialogFactory, ReleaseNotesDialogFactory>();
            container.RegisterSingleton<IUpdaterViewModel, UpdaterViewModel>();

            // Message boxes (one factory, so its showing flag is shared) and the error dialog.
            container.RegisterSingleton<IDynamicResourcesWrapper, DynamicResourcesWrapper>();
            // IDynamicResourcesWrapper is resolved right away here, so it must be registered
            // before this line.
            var messageBoxes = new MessageBoxFactory(container.Resolve<IDynamicResourcesWrapper>());
            // The same factory serves both interfaces, so the showing flag that the interop side
            // sees is the one the library sets.
            container.RegisterInstance<IMessageBoxFactory>(messageBoxes);
            container.RegisterInstance<IMessageBoxFactoryInterop>(messageBoxes);
            container.RegisterSingleton<IErrorDialog, ErrorDialog>();
            RegisterOutputs(container);
            RegisterIdentity(container);
        }

        /// <summary>
        /// The output plugins (one feature store, resolver, installer, updater and
        /// manager for the whole program, each interface on the same instance) and the
        /// accessories panel.
        /// </summary>
        private static void RegisterOutputs(DependencyContainer container)
        {
            // The Unity container underneath is needed for RegisterFactory, which the wrapper does
            // not offer here.
            var unity = container.Container;
            container.RegisterSingleton<IFeatureProvider, FeatureProvider>()
                .RegisterType<IPluginContext, PluginContext>()
                .RegisterSingleton<IFeatureResolver, FeatureResolver>()
                .RegisterSingleton<ParentHandleProvider>()
                .RegisterType<IOutputDownloader, OutputDownloader>()
                .RegisterType<ISnagitPaths, SnagitPaths>()
                .RegisterType<ITaskbarManager, TaskbarManagerWrapper>()
                .RegisterSingleton<IOutputInstaller, OutputInstaller>()
                .RegisterSingleton<IOutputUpdater, OutputUpdater>()
                .RegisterSingleton<IOutputManager, OutputManager>()
                .RegisterSingleton<AccessoriesVm>();
            // These factories resolve the registered singleton each time, so each interop
            // interface gets the same installer, manager or panel view model as the main
            // interface.
            unity.RegisterFactory<IOutputInstallerInterop>(c => c.Resolve<IOutputInstaller>());
            // The cast throws InvalidCastException at resolve time if the registered installer
            // does not implement ISilentOutputInstaller.
            unity.RegisterFactory<ISilentOutputInstaller>(c => (ISilentOutputInstaller)c.Resolve<IOutputInstaller>());
            unity.RegisterFactory<IOutputManagerInterop>(c => c.Resolve<IOutputManager>());
            unity.RegisterFactory<IAccessoryManagerInterop>(c => c.Resolve<AccessoriesVm>());
        }

        /// <summary>
        /// Identity sign-in and startup gate, survey, subscription notice and About
        /// dialog; one model, service and listener for the whole program.
        /// </summary>
        private static void RegisterIdentity(DependencyContainer container)
        {
            container.RegisterSingleton<IServerEnvironmentManager, ServerEnvironmentManager>();
            container.RegisterSingleton<ISupportedLanguageProvider, SupportedLanguageProvider>();
            container.RegisterSingleton<IRedirectUrl, RedirectUrl>();
            container.RegisterSingleton<IIdentityModel, IdentityModel>();
            container.RegisterSingleton<IIdentityService, IdentityService>();
            container.RegisterSingleton<IIdentityInterop, IdentityInterop>();
            // IdentityStartup is built anew on each resolve; the model, service and interop it
            // works with stay single.
            container.RegisterType<IIdentityStartup, IdentityStartup>();
            container.RegisterSingleton<IIdentitySignInContext, IdentitySignInContext>();
            container.RegisterSingleton<IAccountListener, IdentityListener>();
            container.RegisterSingleton<IContentProvider, IdentityContentProvider>();
            container.RegisterSingleton<IUserAction, IdentityActionResponder>();
            container.RegisterSingleton<ISurveyLoader, SurveyLoader>();
            // Each closed generic serializer is a separate registration, one for survey answers
            // and one for maintenance cache data.
            container.RegisterSingleton<ISettingsSerializer<List<SurveyAnswer>>, JsonSettingsSerializer<List<SurveyAnswer>>>();
            container.RegisterSingleton<ILocalSettings, LocalSettings>();
            container.RegisterSingleton<IWebApi, WebApi>();
            container.RegisterSingleton<ISurveyPersistence, SurveyPersistence>();
            container.RegisterType<ISurveyWindowVm, SurveyWindowVm>();
            container.RegisterSingleton<ISettingsSerializer<List<MaintenanceCacheData>>, JsonSettingsSerializer<List<MaintenanceCacheData>>>();
            container.RegisterSingleton<IMaintenanceInfoCache, SubscriptionInfoCache>();
            container.RegisterSingleton<ISubscriptionViewModelFactory, SubscriptionViewModelFactory>();
            // SubscriptionExhibitor receives the licence refreshes that the host sends through
            // ILicensingInterop.
            container.RegisterSingleton<ILicensingInterop, SubscriptionExhibitor>();
            container.RegisterSingleton<IAboutDialog, DotNetAboutDialog>();
        }
    }
}
