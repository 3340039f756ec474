using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Example.Host;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.IUE;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Updater;
using SnagitCommonDotNet.Utilities;
using TSCUpdater;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// onboarding-samples [EnhancedScreenshots|QuickVideo]: lays down the sample files as the
        /// installer does, then hands the tour on to the editor through the messenger, which copies
        /// the sample into the onboarding folder and registers it with the editor.
        /// </summary>
        static void OnboardingSamples(string[] args)
        {
            var mode = args.Length > 1 ? (OnboardingEnum)Enum.Parse(typeof(OnboardingEnum), args[1]) : OnboardingEnum.EnhancedScreenshots;
            var constants = Dependency.DependencyContainer.Resolve<ICoachMarkConstants>();
            var clone = mode == OnboardingEnum.QuickVideo
                ? constants.GetSpecialQuickVideoCaseExampleVideoClonePath()
                : constants.GetSpecialEnhancedScreenshotsCloneImagePath();
            foreach (var sample in new[] { constants.GetSpecialEnhancedScreenshotsExampleImagePath(), constants.GetSpecialQuickVideoCaseExampleVideoPath() })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sample));
                if (!File.Exists(sample))
                    File.WriteAllText(sample, "sample");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(clone));
            Console.WriteLine($"sample clone: {clone}");
            StopsAtWpf(() =>
            {
                Dependency.DependencyContainer.Resolve<ICoachmarkInteropMessenger>().SendContinueWorkflow(mode);
                Console.WriteLine($"clone present: {File.Exists(clone)}");
            });
        }

        /// <summary>
        /// updater-check [menu|auto] [NEXT_VERSION]: starts the stand-in update server offering
        /// NEXT_VERSION (default 24.1.0), points the update client at it and runs the check.
        /// </summary>
        static void UpdaterCheck(string[] args)
        {
            var next = new Version(args.Length > 2 ? args[2] : "24.1.0");
            using (var server = new UpdateServerStandIn(next, new byte[64 * 1024]))
            {
                Environment.SetEnvironmentVariable(UpdateClient.ServerOverrideVariable, server.BaseAddress);
                Console.WriteLine($"update server: {server.BaseAddress} offers {next}");
                StopsAtWpf(() =>
                {
                    var vm = Dependency.DependencyContainer.Resolve<IUpdaterViewModel>();
                    // As in the host's UI thread: the view model's awaits resume on its dispatcher.
                    SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
                    var updater = Dependency.DependencyContainer.Resolve<IUpdater>();
                    var downloaded = new TaskCompletionSource<bool>();
                    updater.DownloadCompleted += (s, e) => downloaded.TrySetResult(true);
                    updater.DownloadError += (s, e) => downloaded.TrySetResult(false);
                    // The host's message loop: the view model calls back on this thread's dispatcher.
                    var check = args.Length > 1 && args[1] == "auto" ? vm.AutoCheckForUpdatesAsync() : vm.MenuCheckForUpdatesAsync();
                    PumpUntil(check);
                    if (check.IsFaulted)
                    {
                        Console.WriteLine($"check failed: {check.Exception.InnerException}");
                        return;
                    }
                    Console.WriteLine($"next version: {vm.LatestUpdateResponse?.NextVersion?.ToString() ?? "none (up to date)"}");
                    if (vm.LatestUpdateResponse?.DownloadURL != null)
                    {
                        PumpUntil(Task.WhenAny(downloaded.Task, Task.Delay(TimeSpan.FromSeconds(30))));
                        Console.WriteLine($"downloaded: {downloaded.Task.Status == TaskStatus.RanToCompletion && downloaded.Task.Result}");
                    }
                });
            }
        }

        static void PumpUntil(Task task)
        {
            var frame = new DispatcherFrame();
            task.ContinueWith(_ => frame.Continue = false);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>The host's IPC controller, application setup and process controller.</summary>
        static void RegisterTourUpdaterHost(DependencyContainer c)
        {
            c.RegisterInstance<IIPCNotifyController>(new IPCNotifyControllerHost());
            c.RegisterInstance<IDotNetAppUtils>(new DotNetAppUtilsHost());
            c.RegisterInstance<ISnagitProcessController>(new SnagitProcessControllerHost());
        }
    }
}
