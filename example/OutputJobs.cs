// Output plugin and accessories jobs: what the host calls on the output installer, the output
// manager, the output updater and the accessories panel.
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using AccessoryManager;
using Example.Host;
using Microsoft.CSharp;
using Unity;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework.Plugins;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;

namespace Example
{
    public static partial class Program
    {
        public const string SamplePluginId = "{5A3D6E1C-0B7F-4C55-9E61-7D2C1E0F4A11}";

        static void RegisterOutputHost(DependencyContainer c)
        {
            c.RegisterInstance<IOutputController>(new OutputControllerHost());
            c.RegisterInstance<IAccessoryManagerController>(new AccessoryManagerControllerHost());
            // Without WPF (Mono) no error dialog can load (it returns a WPF MessageBoxResult); the
            // jobs here install without UI, where it is not shown (a failed update does call it).
            if (Type.GetType("System.Windows.MessageBox, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") == null)
                c.Container.RegisterFactory<IErrorDialog>(_ => null);
        }

        /// <summary>
        /// Builds a small output plugin (one class deriving from ObsaDexPlugin with the metadata
        /// attributes, offering one output with a menu item before and one after the export) and
        /// zips it into DIR/sample-ID-VERSION.tscplugin (the id without braces).
        /// </summary>
        public static string MakePluginPackage(string dir, string pluginId = SamplePluginId, string version = "1.0.0.0",
            string architectureVersion = "2.0.0")
        {
            var source = $@"using System;
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
[assembly: System.Reflection.AssemblyVersion(""{version}"")]
[FeatureMetadata(""{architectureVersion}"")]
[PluginMetadata(""{pluginId}"")]
public class SamplePlugin : ObsaDexPlugin
{{
    protected override IEnumerable<IFeatureModule> CreateModules() {{ return new IFeatureModule[] {{ new SampleOutput(this) }}; }}
}}
public class SampleOutput : ObsaDexOutput
{{
    public SampleOutput(ObsaDexPlugin plugin) : base(plugin) {{ }}
    public override string Id {{ get {{ return ""{pluginId}""; }} }}
    public override string Name {{ get {{ return ""Sample output""; }} }}
    public override IEnumerable<FileFormat> SupportedFileFormats {{ get {{ return new[] {{ new FileFormat(FileFormatType.ImageFormat, "".png"", "".jpg"") }}; }} }}
    public override IEnumerable<OutputMenuItem> Menu {{ get {{ return new OutputMenuItem[] {{
        new ButtonOutputMenuItem {{ Text = ""Sign in first"", OutputTiming = MenuItemOutputTiming.BeforeExport, Callback = () => Console.WriteLine(""plugin: signed in"") }},
        new ButtonOutputMenuItem {{ Text = ""Send and copy the link"", OutputTiming = MenuItemOutputTiming.AfterExport, Callback = () => Console.WriteLine(""plugin: link copied"") }} }}; }} }}
}}";
            var work = Path.Combine(Path.GetTempPath(), "sample-plugin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.ComponentModel.Composition.dll",
                typeof(ObsaDexPlugin).Assembly.Location }, Path.Combine(work, PluginDllName(pluginId, version)));
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            if (result.Errors.HasErrors)
                throw new InvalidOperationException(string.Join("\n", result.Errors.Cast<CompilerError>()));
            Directory.CreateDirectory(dir);
            var package = Path.Combine(Path.GetFullPath(dir), $"sample-{pluginId.Trim('{', '}')}-{version}.tscplugin");
            File.Delete(package);
            ZipFile.CreateFromDirectory(work, package);
            Directory.Delete(work, true);
            return package;
        }

        /// <summary>One assembly name per plugin id and version, so that each loads on its own.</summary>
        public static string PluginDllName(string pluginId, string version) =>
            $"Plugin{new string(pluginId.Where(char.IsLetterOrDigit).Take(8).ToArray())}_{version.Replace('.', '_')}.dll";

        /// <summary>Polls until the condition holds or ten seconds pass.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(50);
            return condition();
        }

        /// <summary>Installs the package without UI and waits until the install has finished.</summary>
        public static void InstallAndWait(IOutputInstaller installer, string package)
        {
            using (var done = new ManualResetEventSlim())
            {
                EventHandler handler = (s, e) => done.Set();
                installer.InstallationComplete += handler;
                installer.InstallOutput(package, false);
                done.Wait(TimeSpan.FromSeconds(20));
                installer.InstallationComplete -= handler;
            }
        }

        /// <summary>
        /// What the host does at start: loads the installed outputs. Returns when the manager, on
        /// its own thread, has sorted the list (moved its items) and told of it; an empty list has
        /// nothing to move.
        /// </summary>
        public static IOutputManager LoadOutputs()
        {
            var manager = Dependency.DependencyContainer.Resolve<IOutputManager>();
            var outputs = manager.ViewModel.Outputs;
            using (var sorted = new ManualResetEventSlim())
            {
                bool moved = false;
                NotifyCollectionChangedEventHandler move = (s, e) => moved |= e.Action == NotifyCollectionChangedAction.Move;
                PropertyChangedEventHandler notice = (s, e) => { if (moved || outputs.Count == 0) sorted.Set(); };
                outputs.CollectionChanged += move;
                manager.ViewModel.PropertyChanged += notice;
                manager.LoadInstalledOutputs();
                sorted.Wait(TimeSpan.FromSeconds(10));
                outputs.CollectionChanged -= move;
                manager.ViewModel.PropertyChanged -= notice;
            }
            return manager;
        }

        static void PrintOutputs(IOutputManager manager)
        {
            foreach (var o in manager.ViewModel.Outputs)
                Console.WriteLine($"{o.PluginId}  {o.Title}  version {o.CurrentVersion}  update {o.CurrentUpdateState} {o.LatestAvailableVersion}" +
                                  (o.IsPendingUninstall ? "  (pending uninstall)" : ""));
            Console.WriteLine($"{manager.ViewModel.Outputs.Count} output(s) in {Dependency.DependencyContainer.Resolve<ISnagitPaths>().OutputInstallDirectory}");
        }

        // output-make-plugin DIR [PLUGIN_ID] [VERSION] [ARCHITECTURE_VERSION]
        static void OutputMakePluginJob(string[] args)
        {
            Console.WriteLine(MakePluginPackage(args[1], args.Length > 2 ? args[2] : SamplePluginId,
                args.Length > 3 ? args[3] : "1.0.0.0", args.Length > 4 ? args[4] : "2.0.0"));
        }

        // output-install PACKAGE
        static void OutputInstallJob(string[] args)
        {
            var manager = LoadOutputs();
            var installer = Dependency.DependencyContainer.Resolve<IOutputInstaller>();
            var host = (OutputControllerHost)Dependency.DependencyContainer.Resolve<IOutputController>();
            int before = manager.ViewModel.Outputs.Count;
            InstallAndWait(installer, args[1]);
            // Without UI the installer reports only to the host: an installed output, or nothing.
            if (host.InstalledPluginIds.Count == 0)
                Console.WriteLine("installer: finished, no output installed (the package is missing, invalid or incompatible, " +
                                  "or replaces an installed output at the next start: output-pending)");
            else
                WaitFor(() => manager.ViewModel.Outputs.Count > before);
            PrintOutputs(manager);
        }

        // output-list
        static void OutputListJob(string[] args) => PrintOutputs(LoadOutputs());

        // output-pending: the start-up pass over pending deletes and installs
        static void OutputPendingJob(string[] args)
        {
            Dependency.DependencyContainer.Resolve<IOutputInstallerInterop>().DoPendingOutputOperations();
            PrintOutputs(LoadOutputs());
        }

        // output-defaults: the host's start (the installed outputs), then the packages in
        // DefaultOutputsDirectory installed once; prints the list
        static void OutputDefaultsJob(string[] args)
        {
            var paths = Dependency.DependencyContainer.Resolve<ISnagitPaths>();
            Console.WriteLine("default packages: " + paths.DefaultOutputsDirectory);
            var manager = LoadOutputs();
            var host = (OutputControllerHost)Dependency.DependencyContainer.Resolve<IOutputController>();
            // As on the host's UI thread: each install's resolve reports back on this thread, so the
            // manager adds the outputs one at a time.
            var uiThread = new UIThreadContext();
            SynchronizationContext.SetSynchronizationContext(uiThread);
            Dependency.DependencyContainer.Resolve<ISilentOutputInstaller>().InstallDefaultOutputs();
            uiThread.RunUntil(() => host.InstalledPluginIds.All(manager.IsValidPluginId));
            PrintOutputs(manager);
        }

        /// <summary>
        /// The host's UI thread where no WPF dispatcher runs (Mono): what is posted to it runs on the
        /// thread that calls RunUntil, one callback at a time.
        /// </summary>
        sealed class UIThreadContext : SynchronizationContext
        {
            readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state) => _posted.Add(() => d(state));

            /// <summary>Runs the posted callbacks until the condition holds or none comes for ten seconds.</summary>
            public void RunUntil(Func<bool> condition)
            {
                while (!condition() && _posted.TryTake(out var callback, TimeSpan.FromSeconds(10)))
                    callback();
            }
        }

        // output-uninstall PLUGIN_ID | --all
        static void OutputUninstallJob(string[] args)
        {
            var manager = LoadOutputs();
            var installer = Dependency.DependencyContainer.Resolve<ISilentOutputInstaller>();
            if (args[1] == "--all")
                installer.UninstallOutputs();
            else
                installer.UninstallOutput(args[1]);
            Console.WriteLine("uninstalled; an output that was loaded goes at the next start (output-pending)");
        }

        // output-updates: serves a manifest with a newer version of each installed plugin from this
        // machine, checks for updates and updates each output that has one
        static void OutputUpdatesJob(string[] args)
        {
            var manager = LoadOutputs();
            var updater = Dependency.DependencyContainer.Resolve<IOutputUpdater>();
            using (var server = new OutputServer())
            {
                var work = Path.Combine(Path.GetTempPath(), "output-updates");
                var entries = manager.ViewModel.Outputs.Where(o => o.CurrentVersion != null).Select(o =>
                {
                    var next = new Version(o.CurrentVersion.Major, o.CurrentVersion.Minor + 1, 0, 0).ToString();
                    var package = MakePluginPackage(work, o.PluginId, next);
                    return (o.PluginId, next, server.Add(Path.GetFileName(package), File.ReadAllBytes(package)));
                }).ToArray();
                ((OutputControllerHost)Dependency.DependencyContainer.Resolve<IOutputController>()).ManifestUrl = server.AddManifest(entries);
                updater.CheckForOutputUpdatesAsync(manager.ViewModel.Outputs).Wait();
                PrintOutputs(manager);
                foreach (var output in manager.ViewModel.Outputs.Where(o => o.CurrentUpdateState == UpdateState.Available).ToList())
                {
                    updater.UpdateOutputAsync(output).Wait();
                    WaitFor(() => output.CurrentUpdateState == UpdateState.PendingRestart);
                }
                PrintOutputs(manager);
            }
        }

        /// <summary>
        /// output-menu PLUGIN_ID: the host's share menu for an installed output, built by
        /// OutputMenuFactory with the host's output command (send the document to the output);
        /// prints the items (a separator as "-") and runs each.
        /// </summary>
        public static void OutputMenuJob(string[] args)
        {
            var output = LoadOutputs().GetOutputVmById(args[1]);
            if (output == null)
            {
                Console.WriteLine("no output installed with id " + args[1]);
                return;
            }
            var send = new RelayCommand<OutputViewModel>(o => Console.WriteLine("host: document sent to " + o.Title));
            var items = new OutputMenuFactory(output, send).GetOutputMenuViewModels().ToList();
            Console.WriteLine($"{output.Title} menu: " + string.Join(" | ", items.Select(i => i?.Text ?? "-")));
            foreach (var item in items.Where(i => i != null))
            {
                Console.WriteLine("run: " + item.Text);
                item.Command.Execute(item.CommandParameter);
            }
        }

        // accessories [SHARE_TYPE]: the host loads accessories and My Places; the panel answers which
        // support the share type (default VideoShareType), then an output runs with progress
        static void AccessoriesJob(string[] args)
        {
            var panel = Dependency.DependencyContainer.Resolve<IAccessoryManagerInterop>();
            var vm = (AccessoriesVm)panel;
            var host = (AccessoryManagerControllerHost)Dependency.DependencyContainer.Resolve<IAccessoryManagerController>();
            var shareType = args.Length > 1 ? (DocumentShareType)Enum.Parse(typeof(DocumentShareType), args[1]) : DocumentShareType.VideoShareType;
            panel.LoadAccessories(new List<AccessoryVm>
            {
                new AccessoryVm { Id = AccessoryGuids.FileGuid, Title = "File", ShareTypes = DocumentShareType.ImageAndVideoShareType },
                new AccessoryVm { Id = AccessoryGuids.PrintGuid, Title = "Print", ShareTypes = DocumentShareType.ImageShareType, HasMenu = true },
            });
            panel.LoadMyPlaces(new List<AccessoryVm> { new AccessoryVm { Id = "place-1", Title = "Shared folder", ShareTypes = DocumentShareType.ImageShareType } });
            foreach (var a in vm.Accessories.Concat(vm.MyPlaces).Append(AccessoryVm.None))
                Console.WriteLine($"{vm.GetNameById(a.Id)}: supports {shareType}: {vm.IdSupportsDocType(a.Id, shareType)}");
            panel.SetActiveAccessory(AccessoryGuids.FileGuid);
            vm.LoadAccessoryMenu(vm.GetAccessoryVmById(AccessoryGuids.PrintGuid));
            panel.UpdateAccessoryMenu(AccessoryGuids.PrintGuid, new List<AccessoryMenuItem> { new AccessoryMenuItem { Id = 1, Label = "Print preview" } });
            Console.WriteLine($"active {vm.ActiveAccessory?.Title}; Print menu: {string.Join(", ", vm.GetAccessoryVmById(AccessoryGuids.PrintGuid).Menu.Select(m => m.Label))}");
            StopsAtWpf(() =>
            {
                // CommandManager (WPF) is asked to requery here: under Mono the job stops at this point.
                panel.SetCurrentShareType(shareType);
                panel.StartOutputProgress(true, true);
                panel.ReportOutputProgress(40);
                Console.WriteLine($"progress {vm.OutputProgress}%");
                vm.CancelOutput();
                panel.FinishOutputProgress();
            });
            Console.WriteLine("host calls: " + string.Join(", ", host.Calls));
        }
    }
}
