// Stands in for the native host program: it creates the container, calls the library's
// composition root, registers stand-ins for the controllers the host hands in, then runs the job
// named on the command line and prints what came back.
using System;
using System.Collections.Generic;
using System.IO;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet;

namespace Example
{
    public static partial class Program
    {
        static readonly Dictionary<string, Action<string[]>> Jobs = new Dictionary<string, Action<string[]>>
        {
            ["settings"] = Settings,
            ["feature-switch"] = FeatureSwitches,
            ["ocr"] = GrabText,
            ["onboarding-samples"] = OnboardingSamples,
            ["updater-check"] = UpdaterCheck,
            ["share-history"] = ShareHistory,
            ["message-box"] = MessageBox,
            ["contextual-message-box"] = ContextualMessageBox,
            ["ok-message-box"] = OkMessageBox,
            ["buttons-message-box"] = ButtonsMessageBox,
            ["error-dialog"] = ErrorDialog,
            ["information-dialog"] = InformationDialog,
            ["reusable-dialog"] = ReusableDialogJob,
            ["toaster"] = Toaster,
            ["cloud-upload"] = CloudUpload,
            ["output-make-plugin"] = OutputMakePluginJob,
            ["output-install"] = OutputInstallJob,
            ["output-list"] = OutputListJob,
            ["output-pending"] = OutputPendingJob,
            ["output-defaults"] = OutputDefaultsJob,
            ["output-uninstall"] = OutputUninstallJob,
            ["output-updates"] = OutputUpdatesJob,
            ["output-menu"] = OutputMenuJob,
            ["accessories"] = AccessoriesJob,
            ["identity-startup"] = IdentityStartupJob,
            ["identity-signin"] = IdentitySignInJob,
            ["subscription-notice"] = SubscriptionNoticeJob,
            ["about"] = AboutJob,
        };

        [STAThread] // the host's UI thread: WPF windows need a single-threaded apartment
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !Jobs.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: Example.exe JOB [ARGS...]; jobs: " + string.Join(", ", Jobs.Keys));
                return 1;
            }
            Start();
            Jobs[args[0]](args);
            return 0;
        }

        /// <summary>What the host does at start: container, composition root, its own controllers.</summary>
        public static void Start()
        {
            var container = new DependencyContainer();
            Dependency.DependencyContainer = container;
            CompositionRoot.Register(container);
            RegisterHostControllers(container);
        }

        /// <summary>Runs the call; under Mono, where WPF is missing, says where it stopped and returns true.</summary>
        static bool StopsAtWpf(Action call)
        {
            try
            {
                call();
                return false;
            }
            catch (Exception e)
            {
                for (var inner = e; inner != null; inner = inner.InnerException)
                {
                    if (inner is TypeLoadException || inner is FileNotFoundException && inner.Message.Contains("Presentation"))
                    {
                        Console.WriteLine("stops at the WPF boundary (no PresentationCore/PresentationFramework here)");
                        return true;
                    }
                }
                throw;
            }
        }

        static void RegisterHostControllers(DependencyContainer container)
        {
            RegisterFoundationHost(container);
            RegisterOcrHost(container);
            RegisterTourUpdaterHost(container);
            RegisterCommonUiHost(container);
            RegisterOutputHost(container);
            RegisterIdentityHost(container);
        }
    }
}
