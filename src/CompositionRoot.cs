using ObsaDex.DependencyInjection;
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

            // Grab text (OCR): one Ocr with its one worker; the engine and the host's image.
            container.RegisterSingleton<OCR.IOcr, OCR.Ocr>();
            container.RegisterType<OCR.IOcrEngine, ABBYY.AbbyyFreOcr>();
            container.RegisterType<RenderedImage.IImageHelper, RenderedImage.ImageHelper>();
        }
    }
}
