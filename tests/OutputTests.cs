/*
 * Drives output plugins end to end through the dependency container as the host starts them. The
 * constructor starts the host, swaps in TempPaths so every install, pending and default folder
 * lives under one GUID-named root, and then resolves the controller host and the manager. Tests
 * build plugin packages with Program helpers, install them through the installer and wait, then
 * check the files on disk and the manager's answers. Checks that depend on the manager catching up
 * are wrapped in Program.WaitFor. Nested types supply the paths, a plugin that only has a menu,
 * and a command that logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AccessoryManager;
using Example;
using Example.Host;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    /// <summary>
    /// Output plugins and the accessories panel, through the container as the host starts it; the
    /// output folders are a temporary directory.
    /// </summary>
    public class OutputTests : IDisposable
    {
        /// <summary>
        /// A second plugin id, different from the sample's, for tests that need two outputs.
        /// </summary>
        private const string OtherId = "{0F1E2D3C-4B5A-4697-8877-665544332211}";
        private readonly TempPaths _paths = new TempPaths();
        private readonly DependencyContainer _container;
        private readonly OutputControllerHost _host;
        private readonly IOutputManager _manager;

        public OutputTests()
        {
            Program.Start();
            _container = Dependency.DependencyContainer;
            // Registered before the controller and manager are resolved, so both use the temporary
            // folders. Moving this line after those resolutions would point them at the real
            // folders.
            _container.RegisterInstance<ISnagitPaths>(_paths);
            // The cast gives access to InstalledPluginIds, and it fails if the container maps
            // IOutputController to another type.
            _host = (OutputControllerHost)Get<IOutputController>();
            _manager = Get<IOutputManager>(); // creates the install folder, as at the host's start
        }

        /// <summary>
        /// A recursive delete of Root removes every folder and package the test created.
        /// </summary>
        public void Dispose() => Directory.Delete(_paths.Root, true);

        private T Get<T>() => _container.Resolve<T>();

        private string Installed(string id = Program.SamplePluginId) => Path.Combine(_paths.OutputInstallDirectory, id);

        /// <summary>
        /// Installs that replace a loaded output are staged here until pending operations run.
        /// </summary>
        private string PendingInstall => Path.Combine(_paths.OutputInstallDirectory, "PendingInstall");

        /// <summary>
        /// Each package is built in its own subfolder of Root. Architecture "2.0.0" is accepted,
        /// and "1.0.0" is refused in the wrong-version test.
        /// </summary>
        private string Package(string subfolder, string id = Program.SamplePluginId, string version = "1.0.0.0", string architecture = "2.0.0") =>
            Program.MakePluginPackage(Path.Combine(_paths.Root, subfolder), id, version, architecture);

        [Fact]
        public void Install_GoodPackage_MovesItInPlace_AndTheManagerAnswersForItsOutput()
        {
            // After the install, the DLL sits in a folder named by the plugin id, and the manager
            // reports its title, extensions, document types and version.
            Program.InstallAndWait(Get<IOutputInstaller>(), Package("p"));

            Assert.True(File.Exists(Path.Combine(Installed(), Program.PluginDllName(Program.SamplePluginId, "1.0.0.0"))));
            Assert.Equal(new[] { Program.SamplePluginId }, _host.InstalledPluginIds);
            // The manager learns of the install after InstallAndWait returns, so the check waits
            // for it.
            Assert.True(Program.WaitFor(() => _manager.IsValidPluginId(Program.SamplePluginId)));
            Assert.Equal("Sample output", _manager.GetOutputTitleById(Program.SamplePluginId));
            Assert.Equal(new[] { ".png", ".jpg" }, _manager.GetSupportedImageExtensions(Program.SamplePluginId).Values);
            Assert.True(_manager.IdSupportsDocType(Program.SamplePluginId, DocumentShareType.ImageShareType));
            Assert.False(_manager.IdSupportsDocType(Program.SamplePluginId, DocumentShareType.VideoShareType));
            Assert.Equal(new Version(1, 0, 0, 0), _manager.GetOutputVmById(Program.SamplePluginId).CurrentVersion);
        }

        [Fact]
        public void Install_WrongFeatureVersionOrExtension_InstallsNothing()
        {
            var installer = Get<IOutputInstaller>();
            // The old-architecture package is refused.
            Program.InstallAndWait(installer, Package("old", architecture: "1.0.0"));
            var zip = Path.ChangeExtension(Package("zip"), ".zip");
            // ChangeExtension turns the ".zip" path back into the package's ".tscplugin" path, and
            // File.Move renames the package to a ".zip".
            File.Move(Path.ChangeExtension(zip, ".tscplugin"), zip);
            installer.InstallOutput(zip, false);
            // The queue is served in order, so a queued zip would be installed before this one.
            Program.InstallAndWait(installer, Package("other", OtherId));

            // Only the last package installed, so both earlier requests were rejected rather than
            // left waiting.
            Assert.Equal(new[] { OtherId }, _host.InstalledPluginIds);
            Assert.False(Directory.Exists(Installed()));
        }

        [Fact]
        public void InstallOverAnInstalledOutput_WaitsForTheNextStart_WhenPendingOperationsSwapIt()
        {
            var installer = Get<IOutputInstaller>();
            Program.InstallAndWait(installer, Package("v1"));
            // Installing version 2 over version 1 cannot replace files in place. It marks the
            // installed folder with pending.delete and stages the new files with pending.install.
            Program.InstallAndWait(installer, Package("v2", version: "2.0.0.0"));

            Assert.True(File.Exists(Path.Combine(Installed(), "pending.delete")));
            Assert.True(File.Exists(Path.Combine(PendingInstall, Program.SamplePluginId, "pending.install")));

            // Running the pending operations leaves only the version 2 DLL installed and removes
            // the staging folder.
            installer.DoPendingOutputOperations();

            Assert.Equal(new[] { Program.PluginDllName(Program.SamplePluginId, "2.0.0.0") }, Directory.GetFiles(Installed()).Select(Path.GetFileName));
            Assert.False(Directory.Exists(PendingInstall));
        }

        [Fact]
        public void Uninstall_ALoadedOutputGoesAtTheNextStart_AndAllOutputsAtOnce()
        {
            var installer = Get<ISilentOutputInstaller>();
            Program.InstallAndWait(Get<IOutputInstaller>(), Package("p"));
            Assert.True(Program.WaitFor(() => _manager.IsValidPluginId(Program.SamplePluginId)));

            // The output is loaded, so uninstalling it only drops a pending.delete marker; the
            // folder goes when pending operations run.
            installer.UninstallOutput(Program.SamplePluginId);
            Assert.True(File.Exists(Path.Combine(Installed(), "pending.delete")));
            Get<IOutputInstallerInterop>().DoPendingOutputOperations();
            Assert.False(Directory.Exists(Installed()));

            // Removes the whole Outputs root, which holds both the previous and current install
            // folders.
            installer.UninstallOutputs();
            Assert.False(Directory.Exists(_paths.OutputInstallRootDirectory));
        }

        [Fact]
        public void DefaultOutputs_AreInstalledOnce_ThenTheSettingGuardsThem()
        {
            // Restores the flag after the test, since it is set to false here and set to true by
            // the install.
            using var saved = new SavedSettings(BoolItem.DefaultOutputsInstalled);
            var registry = Get<IRegistryConfig>();
            registry.SetValue(BoolItem.DefaultOutputsInstalled, false);
            // Without arguments, the package uses the sample plugin id.
            Program.MakePluginPackage(_paths.DefaultOutputsDirectory);

            Get<ISilentOutputInstaller>().InstallDefaultOutputs();
            Assert.True(Directory.Exists(Installed()));
            Assert.True(registry.GetValue(BoolItem.DefaultOutputsInstalled));

            // A second default package added after the flag is set is ignored by the next
            // InstallDefaultOutputs call.
            Program.MakePluginPackage(_paths.DefaultOutputsDirectory, OtherId, "3.0.0.0");
            Get<ISilentOutputInstaller>().InstallDefaultOutputs();
            Assert.False(Directory.Exists(Installed(OtherId)));
        }

        [Fact]
        public async Task UpdateCheck_MarksEachOutputFromTheServedManifest_ThenUpdatesOneSilently()
        {
            var installer = Get<IOutputInstaller>();
            Program.InstallAndWait(installer, Package("p"));
            Program.InstallAndWait(installer, Package("o", OtherId));
            // Both outputs must be listed before the update check, which works on that list.
            Assert.True(Program.WaitFor(() => _manager.ViewModel.Outputs.Count == 2));
            var updater = Get<IOutputUpdater>();
            using (var server = new OutputServer())
            {
                var newer = server.Add("new.tscplugin", File.ReadAllBytes(Package("new", version: "1.1.0.0")));
                _host.ManifestUrl = server.AddManifest((Program.SamplePluginId, "1.1.0.0", newer),
                    (OtherId, "not a version", newer), (OtherId, "1.0.0.0", newer));

                await updater.CheckForOutputUpdatesAsync(_manager.ViewModel.Outputs);

                var sample = _manager.GetOutputVmById(Program.SamplePluginId);
                Assert.Equal(UpdateState.Available, sample.CurrentUpdateState);
                Assert.Equal(new Version(1, 1, 0, 0), sample.LatestAvailableVersion);
                Assert.Equal(UpdateState.UpToDate, _manager.GetOutputVmById(OtherId).CurrentUpdateState);

                // The sample output is loaded, so the update is staged under PendingInstall and
                // its state becomes PendingRestart instead of replacing the files.
                await updater.UpdateOutputAsync(sample);
                Assert.True(Program.WaitFor(() => sample.CurrentUpdateState == UpdateState.PendingRestart));
                Assert.True(File.Exists(Path.Combine(PendingInstall, Program.SamplePluginId, Program.PluginDllName(Program.SamplePluginId, "1.1.0.0"))));
            }
        }

        [Fact]
        public void BuiltInOutputs_AreOrderedAndKeepTheirRegistryOptions()
        {
            using var saved = new SavedSettings(BoolItem.EmailOutputOptionsUseHtml, BoolItem.EmailOutputOptionEmbedImages, BoolItem.ClipboardOutputOptionPreventTransparency);
            // The built-in ids are loaded in this order but are expected to be listed as 25235,
            // 25231, 25234, so the list order is not the load order.
            foreach (var id in new[] { "25234", "25231", "25235" })
            {
                // Loading can throw one of these two exceptions where the native icon call is
                // missing. They are swallowed, and all three outputs are still expected in the
                // list.
                try { _manager.LoadBuiltInOutput(id, id, "", IntPtr.Zero, DocumentShareType.ImageShareType); }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) { } // no user32 DestroyIcon under Mono
            }
            _manager.LoadInstalledOutputs();
            Assert.True(Program.WaitFor(() => _manager.ViewModel.Outputs.Select(o => o.OutputId).SequenceEqual(new[] { "25235", "25231", "25234" })));

            var email = (EmailOptionsViewModel)_manager.GetOutputVmById("25231").Options;
            var clipboard = (ClipboardOptionsViewModel)_manager.GetOutputVmById("25234").Options;
            email.PasteAsHTML = true;
            email.EmbedImagesInEmail = false;
            clipboard.PreventClipboardTransparency = true;
            // Commit writes the options, the next lines change them only in memory, and Refresh
            // reads the committed values back. The asserts therefore see the values set before the
            // commit.
            _manager.CommitRegistryOutputOptions();
            email.PasteAsHTML = clipboard.PreventClipboardTransparency = false;
            email.EmbedImagesInEmail = true;
            _manager.RefreshRegistryOutputOptions();

            Assert.True(email.PasteAsHTML);
            Assert.False(email.EmbedImagesInEmail);
            Assert.True(clipboard.PreventClipboardTransparency);
            // Output 25235 is expected to have no options view model.
            Assert.False(_manager.GetOutputVmById("25235").HasOptions);
        }

        [Fact]
        public void OutputMenu_RunsTheOutputAroundEachButtonsCallbackByItsTiming()
        {
            var log = new List<string>();
            var output = new OutputViewModel(new MenuPlugin(log).Output);
            var outputCommand = new LogCommand(log);

            // The second menu entry is a plain OutputMenuItem, and the factory yields null for it.
            var items = new OutputMenuFactory(output, outputCommand).GetOutputMenuViewModels().ToList();

            Assert.Null(items[1]);
            // Select is lazy, so each Clear and Execute happens while Assert.Equal enumerates, one
            // item at a time and in order.
            var runs = items.Where(i => i != null).Select(i =>
            {
                log.Clear();
                i.Command.Execute(i.CommandParameter);
                return i.Text + ":" + string.Join(",", log);
            });
            // BeforeExport runs only the callback. AfterExport runs the output command and then
            // the callback. Synchronous runs the callback and then the output command.
            Assert.Equal(new[] { "before:callback", "after:output,callback", "sync:callback,output" }, runs);
        }

        [Fact]
        public void OutputMenuJob_PrintsTheInstalledPluginsMenu_AndRunsEachItemAtItsTiming()
        {
            Program.InstallAndWait(Get<IOutputInstaller>(), Package("p"));
            Assert.True(Program.WaitFor(() => _manager.IsValidPluginId(Program.SamplePluginId)));
            var console = Console.Out;
            var printed = new StringWriter();
            // Console output is captured for comparison, and the finally block restores it even
            // when the job throws.
            Console.SetOut(printed);
            try { Program.OutputMenuJob(new[] { "output-menu", Program.SamplePluginId }); }
            finally { Console.SetOut(console); }

            // The first line lists the menu, and then each item's run line is followed by what the
            // host and plugin log for it.
            Assert.Equal(new[] { "Sample output menu: Sign in first | Send and copy the link", "run: Sign in first", "plugin: signed in",
                "run: Send and copy the link", "host: document sent to Sample output", "plugin: link copied" },
                printed.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void Accessories_SupportADocTypeByTheirShareTypes_AndCallTheHostOnlyWhenAllowed()
        {
            var vm = Get<AccessoriesVm>();
            var host = (AccessoryManagerControllerHost)Get<IAccessoryManagerController>();
            ((IAccessoryManagerInterop)vm).LoadAccessories(new List<AccessoryVm> { new AccessoryVm { Id = "a", ShareTypes = DocumentShareType.ImageAndVideoShareType } });
            vm.LoadMyPlaces(new List<AccessoryVm> { new AccessoryVm { Id = "p", ShareTypes = DocumentShareType.ImageShareType, HasMenu = true } });

            Assert.True(vm.IdSupportsDocType("a", DocumentShareType.VideoShareType));
            Assert.True(vm.IdSupportsDocType("p", DocumentShareType.ImageShareType));
            // An image-only accessory does not support the combined image-and-video type, and an
            // unknown id supports nothing.
            Assert.False(vm.IdSupportsDocType("p", DocumentShareType.ImageAndVideoShareType));
            Assert.False(vm.IdSupportsDocType("x", DocumentShareType.ImageShareType));
            // The None accessory accepts even the multi-file type.
            Assert.True(vm.IdSupportsDocType(AccessoryVm.None.Id, DocumentShareType.MultiFileShareType));

            // Only "p", which has a menu, reaches the host. Of the two cancels, only one is
            // recorded, and the progress report leaves OutputProgress at 0.
            vm.LoadAccessoryMenu(vm.GetAccessoryVmById("a"));
            vm.LoadAccessoryMenu(vm.GetAccessoryVmById("p"));
            vm.CanCancelOutput = true;
            vm.CancelOutput();
            vm.SetActiveAccessory("a");
            vm.CancelOutput();
            vm.ReportOutputProgress(40);

            Assert.Equal(new[] { "LoadAccessoryMenu p", "CancelOutput" }, host.Calls);
            Assert.Equal(0, vm.OutputProgress);
        }

        /// <summary>
        /// Several paths collapse onto Root, and the previous and current install folders sit side
        /// by side under Outputs, so removing Outputs removes both.
        /// </summary>
        private sealed class TempPaths : ISnagitPaths
        {
            public string Root { get; } = Path.Combine(Path.GetTempPath(), "output-tests-" + Guid.NewGuid().ToString("N"));
            public string UserSettingsDirectory => Root;
            public string AppDataRoamingSnagitDirectory => Root;
            public string OutputInstallRootDirectory => Path.Combine(Root, "Outputs");
            public string PreviousOutputInstallDirectory => Path.Combine(OutputInstallRootDirectory, "18");
            public string OutputInstallDirectory => Path.Combine(OutputInstallRootDirectory, "19");
            public string LegacyOutputInstallDirectory => Root;
            public string DefaultOutputsDirectory => Path.Combine(Root, "Default");
            public string PresetsXmlFilePath => Path.Combine(Root, "Presets.xml");
        }

        /// <summary>
        /// The metadata id equals MenuOutput.Id.
        /// </summary>
        [PluginMetadata("{menu}")]
        private sealed class MenuPlugin : ObsaDexPlugin
        {
            public MenuPlugin(List<string> log) => Output = new MenuOutput(this, log);
            public MenuOutput Output { get; }
            protected override IEnumerable<IFeatureModule> CreateModules() => new[] { Output };
        }

        private sealed class MenuOutput : ObsaDexOutput
        {
            private readonly List<string> _log;
            public MenuOutput(ObsaDexPlugin plugin, List<string> log) : base(plugin) => _log = log;
            public override string Id => "{menu}";
            public override string Name => "Menu output";
            /// <summary>
            /// The plain OutputMenuItem between the buttons is the entry the factory turns into
            /// null.
            /// </summary>
            public override IEnumerable<OutputMenuItem> Menu => new[]
            {
                Button("before", MenuItemOutputTiming.BeforeExport), new OutputMenuItem(),
                Button("after", MenuItemOutputTiming.AfterExport), Button("sync", MenuItemOutputTiming.Synchronous)
            };
            /// <summary>
            /// Every button logs the same "callback", so only the order of entries in the log tells
            /// the timings apart.
            /// </summary>
            private OutputMenuItem Button(string text, MenuItemOutputTiming timing) =>
                new ButtonOutputMenuItem { Text = text, OutputTiming = timing, Callback = () => _log.Add("callback") };
        }

        /// <summary>
        /// Logs "output" for each run of the output. CanExecute is always true, so
        /// CanExecuteChanged never needs to fire and ignores its handlers.
        /// </summary>
        private sealed class LogCommand : ICommand
        {
            private readonly List<string> _log;
            public LogCommand(List<string> log) => _log = log;
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => true;
            public void Execute(object parameter) => _log.Add("output");
        }
    }
}
