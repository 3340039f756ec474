/*
 * Four example jobs drive identity startup and sign-in, licence notices and the About dialog
 * through the shared container. Each call that can reach the library's UI runs inside StopsAtWpf,
 * and at one point its bool result decides whether the job goes on. RegisterIdentityHost registers
 * every host controller under its concrete type and under its interface on the same object, so a
 * job can resolve the concrete host and change it (as LimitedMode is changed) and the library sees
 * that change through the interface. IdentityControllerHost alone serves four interfaces, so the
 * trial, unlock and identity calls all reach one object.
 */
using System;
using System.IO;
using Example.Host;
using Identity.Product.Services.Interfaces;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Utilities;

namespace Example
{
    public static partial class Program
    {
        /// <summary>identity-startup [limited]: the host starts identity (the startup gate), as an unregistered trial.</summary>
        static void IdentityStartupJob(string[] args)
        {
            // LimitedMode is set before Startup runs, so the startup gate reads the limited
            // setting.
            if (args.Length > 1 && args[1] == "limited")
                Dependency.DependencyContainer.Resolve<AppUtilsControllerHost>().LimitedMode = true;
            var interop = Dependency.DependencyContainer.Resolve<IIdentityInterop>();
            StopsAtWpf(() => Console.WriteLine($"Startup: {interop.Startup()}"));
            var shared = Dependency.DependencyContainer.Resolve<SharedAppConfigControllerHost>();
            // RegistrationWindowShown can be null; "not set" is printed then, and the job prints
            // the flag only after Startup.
            Console.WriteLine($"registration window shown flag: {shared.RegistrationWindowShown?.ToString() ?? "not set"}");
        }

        /// <summary>identity-signin CODE: startup, sign-in through the SDK stand-in with the code the web flow returns, the account queries, sign-out, shutdown.</summary>
        static void IdentitySignInJob(string[] args)
        {
            var interop = Dependency.DependencyContainer.Resolve<IIdentityInterop>();
            StopsAtWpf(() =>
            {
                // The order matters: Startup first, then SignInAsync begins the sign-in, then
                // CompleteAuthentication finishes it with the code, which defaults to
                // "example-code".
                interop.Startup();
                interop.SignInAsync();
                interop.CompleteAuthentication(args.Length > 1 ? args[1] : "example-code");
            });
            // The account is printed before SignOut and Shutdown and again after them, so the two
            // lines show the change.
            PrintAccount(interop);
            // SignOut goes through IIdentityService rather than the interop, and its result is
            // printed as is.
            Console.WriteLine($"SignOut: {Dependency.DependencyContainer.Resolve<IIdentityService>().SignOut(false)}");
            interop.Shutdown();
            PrintAccount(interop);
        }

        /// <summary>subscription-notice TYPE EXPIRY URL [MAINTID]: the host pushes licence data; the notice shows in the allowed windows, once per window.</summary>
        static void SubscriptionNoticeJob(string[] args)
        {
            // Enum.Parse throws for a name that is not a LicenseType member and matches case; the
            // defaults are Retail, an expiry five days from today in yyyy-MM-dd form, a
            // maintenance URL and MaintID "M-1".
            var info = new SnagitLicenseInfo
            {
                LicenseType = (SnagitCommonDotNet.Licensing.LicenseType)Enum.Parse(typeof(SnagitCommonDotNet.Licensing.LicenseType), args.Length > 1 ? args[1] : "Retail"),
                ExpirationDate = args.Length > 2 ? args[2] : DateTime.Today.AddDays(5).ToString("yyyy-MM-dd"),
                MaintenanceWebViewUrl = args.Length > 3 ? args[3] : "https://www.vendor.example/maintenance",
                MaintID = args.Length > 4 ? args[4] : "M-1"
            };
            // The permitter check runs only when StopsAtWpf returns true for the licence refresh.
            if (StopsAtWpf(() => Dependency.DependencyContainer.Resolve<ILicensingInterop>().OnRefreshLicenseInfo(info)))
                Console.WriteLine($"permitter: show notice = {SubscriptionMessagePermitter.CanShowMessage(info)}");
        }

        /// <summary>about: the host sets up and shows the About dialog.</summary>
        static void AboutJob(string[] args)
        {
            StopsAtWpf(() =>
            {
                var about = Dependency.DependencyContainer.Resolve<IAboutDialog>();
                // CreateAboutDialog gets the host controller before ShowAboutDialog, so the dialog
                // is set up before it is shown.
                about.CreateAboutDialog(Dependency.DependencyContainer.Resolve<AboutDialogControllerHost>());
                about.ShowAboutDialog();
            });
        }

        static void PrintAccount(IIdentityInterop interop)
        {
            Console.WriteLine($"IsSignedIn={interop.IsSignedIn} HasAccount={interop.HasAccount} IsOffline={interop.IsOffline} " +
                              $"SignInActive={interop.SignInActive} AccessToken='{interop.AccessToken}' Email='{interop.UserEmail}'");
        }

        static void RegisterIdentityHost(DependencyContainer c)
        {
            var licensing = new LicensingWrapperControllerHost();
            // RegisterInstance returns the container, so one object can be registered under
            // several types in one chain.
            c.RegisterInstance(licensing).RegisterInstance<ILicensingWrapperController>(licensing);
            var appUtils = new AppUtilsControllerHost();
            c.RegisterInstance(appUtils).RegisterInstance<IAppUtilsController>(appUtils);
            var shared = new SharedAppConfigControllerHost();
            c.RegisterInstance(shared).RegisterInstance<ISharedAppConfigController>(shared);
            var identity = new IdentityControllerHost();
            c.RegisterInstance(identity).RegisterInstance<IIdentityController>(identity)
             .RegisterInstance<ITrialManager>(identity).RegisterInstance<IUnlocker>(identity);
            // The About controller is registered only under its concrete type, which AboutJob
            // resolves to pass to CreateAboutDialog.
            c.RegisterInstance(new AboutDialogControllerHost());
        }
    }
}
