using System;
using System.Threading;
using System.Windows.Threading;
using Example.Host;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.RenderedImage;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// ocr [PREVIEW=true] [COPY=true] [selection]: the host asks for the text of its active
        /// document (or of its selection). The engine is native and the dialog is WPF, so under Mono
        /// the call stops at the first of them and the job prints where.
        /// </summary>
        static void GrabText(string[] args)
        {
            var previewInEditor = args.Length < 2 || bool.Parse(args[1]);
            var copyToClipboard = args.Length < 3 || bool.Parse(args[2]);
            Dependency.DependencyContainer.Resolve<ImageControllerHost>().HasSelection = args.Length > 3 && args[3] == "selection";
            if (!StopsAtWpf(() => GrabTextInApplication(previewInEditor, copyToClipboard)))
                Console.WriteLine("DoOcr: done");
            Console.WriteLine("tracked: " + string.Join(", ", Dependency.DependencyContainer.Resolve<TrackerbirdControllerHost>().Events));
        }

        /// <summary>
        /// As in the host's process: a WPF application whose dispatcher runs the worker's progress
        /// and completion. DoOcr returns when the progress window closes; the completion (clipboard,
        /// result dialog or message box) follows on the dispatcher.
        /// </summary>
        static void GrabTextInApplication(bool previewInEditor, bool copyToClipboard)
        {
            var application = new System.Windows.Application { ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown };
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(application.Dispatcher));
            Dependency.DependencyContainer.Resolve<IOcr>().DoOcr(previewInEditor, copyToClipboard).Wait();
            UIMessageProcessor.ProcessUIMessages(1000);
        }

        static void RegisterOcrHost(DependencyContainer container)
        {
            var image = new ImageControllerHost();
            container.RegisterInstance(image);
            container.RegisterInstance<IImageController>(image);
            var trackerbird = new TrackerbirdControllerHost();
            container.RegisterInstance(trackerbird);
            container.RegisterInstance<ITrackerbirdController>(trackerbird);
        }
    }
}
