using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Example.Host;
using ObsaDex.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.Dialogs;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace Example
{
    public static partial class Program
    {
        /// <summary>share-history DIR [DOCUMENT DESTINATION LINK]: records one share event in
        /// DIR/ShareHistory.xml, loads the history back and opens the history window; the host's
        /// message loop runs until the modeless window closes.</summary>
        static void ShareHistory(string[] args) => StopsAtWpf(() =>
        {
            var application = new Application();
            var history = new DotNetShareHistory();
            history.CreateShareHistoryWindow(Dependency.DependencyContainer.Resolve<IShareHistoryController>(), args[1]);
            using (var image = new Bitmap(160, 120))
            {
                history.AddShareEvent(Arg(args, 2, "Capture.png"), Arg(args, 3, "Clipboard"), Arg(args, 4, "http://localhost/capture"), image.GetHbitmap());
            }
            history.LoadShareHistory();
            history.OpenShareHistoryWindow();
            application.Run();
        });

        /// <summary>message-box TYPE [check]: shows a MessageBoxType, optionally with the
        /// don't-show-again box, and prints the answer.</summary>
        static void MessageBox(string[] args) => StopsAtWpf(() =>
        {
            var factory = Dependency.DependencyContainer.Resolve<IMessageBoxFactoryInterop>();
            var result = factory.ShowMessageBox((MessageBoxType)Enum.Parse(typeof(MessageBoxType), args[1]), Arg(args, 2, "") == "check");
            Console.WriteLine($"{result.MessageBoxResponse} DontShowAgain={result.DontShowAgain}");
        });

        /// <summary>contextual-message-box TYPE DATA...: shows a ContextualMessageBoxType filled
        /// with DATA and prints the answer.</summary>
        static void ContextualMessageBox(string[] args) => StopsAtWpf(() =>
        {
            var factory = Dependency.DependencyContainer.Resolve<IMessageBoxFactoryInterop>();
            var result = factory.ShowContextualMessageBox((ContextualMessageBoxType)Enum.Parse(typeof(ContextualMessageBoxType), args[1]), args.Skip(2).ToList());
            Console.WriteLine($"{result.MessageBoxResponse} DontShowAgain={result.DontShowAgain}");
        });

        /// <summary>ok-message-box MESSAGE [TITLE [ICON]]: the plain OK box.</summary>
        static void OkMessageBox(string[] args) => StopsAtWpf(() =>
        {
            var factory = Dependency.DependencyContainer.Resolve<IMessageBoxFactoryInterop>();
            factory.ShowOkMessageBox(args[1], Arg(args, 2, null), (CustomMessageBoxIconType)Enum.Parse(typeof(CustomMessageBoxIconType), Arg(args, 3, "Information")));
            Console.WriteLine("closed");
        });

        /// <summary>buttons-message-box MESSAGE TITLE BUTTON...: the box with the caller's buttons
        /// (ids 1, 2, ...; the last answers Escape) and the check box; prints the clicked id.</summary>
        static void ButtonsMessageBox(string[] args) => StopsAtWpf(() =>
        {
            var factory = Dependency.DependencyContainer.Resolve<IMessageBoxFactory>();
            var buttons = args.Skip(3).Select((text, i) => new ButtonInfo { Text = text, Id = (uint)i + 1, IsDefault = i == 0, IsCancel = i == args.Length - 4 }).ToList();
            var id = factory.ShowMessageBox(args[1], args[2], buttons, true, out var dontShowAgain);
            Console.WriteLine($"button {id} DontShowAgain={dontShowAgain}");
        });

        /// <summary>error-dialog ERROR [DATA]: a GenericError, or a ContextSensitiveError with DATA.</summary>
        static void ErrorDialog(string[] args) => StopsAtWpf(() =>
        {
            var dialog = Dependency.DependencyContainer.Resolve<IErrorDialog>();
            var answer = Enum.TryParse(args[1], out GenericError generic)
                ? dialog.Show(generic)
                : dialog.Show((ContextSensitiveError)Enum.Parse(typeof(ContextSensitiveError), args[1]), Arg(args, 2, ""));
            Console.WriteLine(answer);
        });

        /// <summary>information-dialog TITLE BODY: the information dialog, owned by no window.</summary>
        static void InformationDialog(string[] args) => StopsAtWpf(() =>
        {
            new InformationDialog(args[1], args[2]).ShowInfoDialog(IntPtr.Zero);
        });

        /// <summary>toaster LINK [output]: the notification's view command (through the host for an
        /// output, else the link opens) and its copy-link command; prints what the clipboard holds.</summary>
        static void Toaster(string[] args) => StopsAtWpf(() =>
        {
            var toaster = Dependency.DependencyContainer.Resolve<ToasterVm>();
            toaster.ClipboardString = args[1];
            toaster.FromOutput = Arg(args, 2, "") == "output";
            toaster.ViewOutputCommand.Execute(null);
            toaster.GetLinkCommand.Execute(null);
            Console.WriteLine("clipboard: " + Clipboard.GetText());
        });

        /// <summary>reusable-dialog TEXT [PRIMARY [SECONDARY [THIRD]]]: offline activation's dialog
        /// around TEXT with the given button texts; prints the button clicked.</summary>
        static void ReusableDialogJob(string[] args) => StopsAtWpf(() =>
        {
            new Application(); // ShowReusableDialog owns the dialog by its main window (none here)
            var content = new ReusableDialogContent
            {
                Content = new TextBlock { Text = args[1], Margin = new Thickness(16) },
                ViewModel = new ReusableDialogViewModel { PrimaryButtonText = Arg(args, 2, "OK"), SecondaryButtonText = Arg(args, 3, "Cancel"), ThirdButtonText = Arg(args, 4, "Later") },
            };
            Console.WriteLine(ReusableDialog.ShowReusableDialog(content));
        });

        static string Arg(string[] args, int index, string fallback) => args.Length > index ? args[index] : fallback;

        /// <summary>The host's share-history and toaster controllers.</summary>
        static void RegisterCommonUiHost(DependencyContainer container)
        {
            container.RegisterInstance<IShareHistoryController>(new ShareHistoryControllerHost());
            container.RegisterInstance<IToasterController>(new ToasterControllerHost());
        }
    }
}
