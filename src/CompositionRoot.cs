using System.Collections.Generic;
using Identity.Product.UI.Interfaces;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Outputs.Contexts;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;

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

            // Identity sign-in, startup gate, survey, subscription notice and About dialog (issue 5).
            container.RegisterSingleton<IServerEnvironmentManager, ServerEnvironmentManager>();
            container.RegisterSingleton<ISupportedLanguageProvider, SupportedLanguageProvider>();
            container.RegisterSingleton<IRedirectUrl, RedirectUrl>();
            container.RegisterSingleton<IIdentityModel, IdentityModel>();
            container.RegisterSingleton<IIdentityService, IdentityService>();
            container.RegisterSingleton<IIdentityInterop, IdentityInterop>();
            container.RegisterType<IIdentityStartup, IdentityStartup>();
            container.RegisterSingleton<IIdentitySignInContext, IdentitySignInContext>();
            container.RegisterSingleton<IAccountListener, IdentityListener>();
            container.RegisterSingleton<IContentProvider, IdentityContentProvider>();
            container.RegisterSingleton<IUserAction, IdentityActionResponder>();
            container.RegisterSingleton<IPluginSignInContext, PluginSignInContext>();
            container.RegisterSingleton<ISurveyLoader, SurveyLoader>();
            container.RegisterSingleton<ISettingsSerializer<List<SurveyAnswer>>, JsonSettingsSerializer<List<SurveyAnswer>>>();
            container.RegisterSingleton<ILocalSettings, LocalSettings>();
            container.RegisterSingleton<IWebApi, WebApi>();
            container.RegisterSingleton<ISurveyPersistence, SurveyPersistence>();
            container.RegisterType<ISurveyWindowVm, SurveyWindowVm>();
            container.RegisterSingleton<ISettingsSerializer<List<MaintenanceCacheData>>, JsonSettingsSerializer<List<MaintenanceCacheData>>>();
            container.RegisterSingleton<IMaintenanceInfoCache, SubscriptionInfoCache>();
            container.RegisterSingleton<ISubscriptionViewModelFactory, SubscriptionViewModelFactory>();
            container.RegisterSingleton<ILicensingInterop, SubscriptionExhibitor>();
            container.RegisterSingleton<IAboutDialog, DotNetAboutDialog>();
        }
    }
}
