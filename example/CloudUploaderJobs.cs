using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using ObsaDex.CloudServices.StandIn;
using SnagitCommonDotNet.CloudUploader;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// cloud-upload FILE [PROJECTID SCENEID]: starts the cloud stand-in server and points
        /// OBSADEX_CLOUD_URL at it (unless that already points somewhere), then uploads FILE to the cloud library, or to
        /// the web app's scene when a scene id is given, showing the progress window. WebAppUploader
        /// holds a WPF window, so under Mono this stops where the class is loaded.
        /// </summary>
        static void CloudUpload(string[] args)
        {
            using (var server = new CloudStandInServer())
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("OBSADEX_CLOUD_URL")))
                    Environment.SetEnvironmentVariable("OBSADEX_CLOUD_URL", server.BaseUrl);
                Console.WriteLine("cloud services at " + Environment.GetEnvironmentVariable("OBSADEX_CLOUD_URL"));
                // The window needs an STA thread whose dispatcher runs the upload's follow-up work.
                var thread = new Thread(() =>
                {
                    StopsAtWpf(() => UploadWithWindow(args));
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
        }

        static void UploadWithWindow(string[] args)
        {
            var uploader = new WebAppUploader(
                new UploadConfig { SourceFile = args[1], TargetFilename = Path.GetFileName(args[1]) },
                new Token { AccessToken = "example-access-token", TokenType = "Bearer", CreationTime = DateTime.UtcNow, ExpiresIn = 3600 });
            var frame = new DispatcherFrame();
            var completed = new UploadCompletedCallback();
            completed.SetOnUploadCompleteCallback(() => Console.WriteLine($"uploaded: id {uploader.GetUploadedContentId}, {uploader.GetUploadedContentUrl}"));
            var cancelled = new UploadCancelledCallback();
            cancelled.SetOnUploadCancelCallback(() => { Console.WriteLine("upload cancelled"); frame.Continue = false; });
            var closing = new UploadWindowClosingCallback();
            closing.SetUploadWindowClosingCallback(() => frame.Continue = false);
            var progress = new UploadProgressChangedCallback();
            progress.SetOnUploadProgressChangedCallback((name, percent) => Console.WriteLine($"{name}: {percent}%"));
            uploader.SetUploadCompletedCallback(completed);
            uploader.SetUploadCancelledCallback(cancelled);
            uploader.SetProgressWindowClosedCallback(closing);
            uploader.SetUploadProgressChangedCallback(progress);

            uploader.UploadToWebApp(new WebAppConfig
            {
                ProjectId = args.Length > 2 ? args[2] : null,
                SceneId = args.Length > 3 ? args[3] : null,
                Metadata = new Dictionary<string, string> { ["source"] = "example" },
            });
            Dispatcher.PushFrame(frame);
        }
    }
}
