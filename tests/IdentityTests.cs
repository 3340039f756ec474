/*
 * Runs the identity start-up and sign-in paths as the example host wires them. Each test starts
 * the host afresh, registers the plain model and the recording Windows object in
 * Dependency.DependencyContainer, and resolves the licensing, shared-config and identity hosts,
 * whose properties set licence and capture state. Tests then call IIdentityInterop or related
 * services. They check three records: the identity host's Calls, the entries in Windows.Shown, and
 * the model's sign-in type.
 */
using System;
using System.Collections.Generic;
using Example.Host;
using Identity.Product.Services.Model;
using ObsaDex.DependencyInjection;
using Identity.Product.UI.Interfaces;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    /// <summary>
    /// The identity jobs as the host joins them (example's Start), with the product's model data
    /// kept in a plain model: the real one builds the WPF product icon, which Mono cannot load.
    /// </summary>
    public class IdentityTests
    {
        internal class PlainModel : IIdentityModel
        {
            /// <summary>
            /// Each instance adds a new GUID to ProfileCacheFolders, so no two models share a cache
            /// folder name.
            /// </summary>
            public PlainModel() => ProductData.ProfileCacheFolders.Add(Guid.NewGuid().ToString());
            public ProductData ProductData { get; set; } = new ProductData();
            public UserProfile UserData { get; set; } = new UserProfile();
            public SignInType ActiveSignInType { get; set; }
            public bool SignInRefused { get; set; }
            public bool SnagitIsClosing { get; set; }
            /// <summary>
            /// Both do nothing, so UserData and ProductData stay as the test sets them.
            /// </summary>
            public void Populate() { }
            public void RefreshUserData() { }
        }

        /// <summary>The message boxes and onboarding windows the gate opens, recorded instead of shown.</summary>
        private class Windows : IMessageBoxFactory, IIdentitySignInContext
        {
            public readonly List<string> Shown = new List<string>();

            /// <summary>
            /// Records the type's name and returns an empty result; the asserts compare these
            /// strings.
            /// </summary>
            public ShowMessageResult ShowMessageBox(MessageBoxType type, bool dontShowAgain = false) { Shown.Add(type.ToString()); return new ShowMessageResult(); }
            /// <summary>
            /// Records Type(data), for example PassiveLicenseInvalidTrialRemaining(4) for four days
            /// left.
            /// </summary>
            public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType type, string data) { Shown.Add($"{type}({data})"); return new ShowMessageResult(); }
            /// <summary>
            /// The overloads the tests never expect throw, so reaching one fails the test.
            /// </summary>
            public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType type, List<string> data) => throw new NotSupportedException();
            public void ShowOkMessageBox(string message, string title, CustomMessageBoxIconType iconType) => throw new NotSupportedException();
            public bool GetIsMessageBoxShowing() => false;
            public void SetIsMessageBoxShowing(bool isMessageBoxShowing) { }
            public ShowMessageResult ShowMessageBox(MessageBoxType type, EventHandler<CustomMessageBoxEventArgs> handler, bool dontShowAgain = false) => throw new NotSupportedException();
            public uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showCheckBox, out bool isChecked) => throw new NotSupportedException();

            public bool ShowOnboardingWindowsIfNeeded(bool isRegistered) { Shown.Add("Onboarding"); return true; }
            public bool IsSurveyInProgress() => false;
            public void OnSignedIn() => Shown.Add("SignInContext.OnSignedIn");
        }

        private readonly PlainModel _model = new PlainModel();
        private readonly Windows _windows = new Windows();
        /// <summary>
        /// Resolved after Start; tests set licence, capture and limited-mode state on these hosts
        /// and read back Calls and RegistrationWindowShown.
        /// </summary>
        private readonly LicensingWrapperControllerHost _licensing;
        private readonly SharedAppConfigControllerHost _shared;
        private readonly IdentityControllerHost _identity;

        public IdentityTests()
        {
            // xUnit builds a new instance per test, so Start runs before every test and fills the
            // container before this test's instances are registered.
            Example.Program.Start();
            var c = Dependency.DependencyContainer;
            c.RegisterInstance<IIdentityModel>(_model);
            c.RegisterInstance<IMessageBoxFactory>(_windows);
            c.RegisterInstance<IIdentitySignInContext>(_windows);
            _licensing = c.Resolve<LicensingWrapperControllerHost>();
            _shared = c.Resolve<SharedAppConfigControllerHost>();
            _identity = c.Resolve<IdentityControllerHost>();
        }

        /// <summary>
        /// Resolves the interop on each call, so one test can run Startup again after changing the
        /// licence data.
        /// </summary>
        private bool Startup() => Dependency.DependencyContainer.Resolve<IIdentityInterop>().Startup();

        [Fact]
        public void Startup_UnregisteredNewUser_ShowsTrialWelcome()
        {
            // With no licence data set, Startup passes through the trial welcome and opens no
            // message box or onboarding window.
            Assert.True(Startup());
            Assert.Contains("OnInitialized", _identity.Calls);
            Assert.Contains("OnTrialWelcome", _identity.Calls);
            Assert.Equal(SignInType.Welcome, _model.ActiveSignInType);
            Assert.True(_shared.RegistrationWindowShown);
            Assert.Empty(_windows.Shown);
        }

        [Fact]
        public void Startup_LimitedMode_LeavesIdentityAlone()
        {
            // LimitedMode makes Startup succeed without touching identity or the registration
            // window.
            Dependency.DependencyContainer.Resolve<AppUtilsControllerHost>().LimitedMode = true;

            Assert.True(Startup());
            Assert.Empty(_identity.Calls);
            Assert.False(_shared.RegistrationWindowShown);
        }

        [Fact]
        public void Startup_PassiveLicence_RegisteredPasses_ExpiredStops_RemainingWarns()
        {
            _licensing.PassiveLicensing = true;
            _licensing.TrialInfo = new SnagitCommonDotNet.Licensing.SnagitTrialInfo { IsRegistered = true };
            Assert.True(Startup());
            Assert.Empty(_windows.Shown);

            // The same instance goes on: an expired passive licence stops start-up with one
            // message.
            _licensing.TrialInfo = new SnagitCommonDotNet.Licensing.SnagitTrialInfo { IsExpired = true };
            Assert.False(Startup());
            Assert.Equal(new[] { "PassiveLicenseInvalidTrialExpired" }, _windows.Shown);

            // Cleared so that only the next message is compared.
            _windows.Shown.Clear();
            _licensing.TrialInfo = new SnagitCommonDotNet.Licensing.SnagitTrialInfo { DaysToExpiration = 4 };
            Assert.True(Startup());
            Assert.Equal(new[] { "PassiveLicenseInvalidTrialRemaining(4)" }, _windows.Shown);
        }

        [Fact]
        public void Startup_TrialNotStarted_StopsWhenUserCloses_WithoutTrialWelcome()
        {
            // One capture, with the trial not started and the app closing, makes Startup return
            // false before any welcome.
            _shared.Captures = 1;
            _model.SnagitIsClosing = true;

            Assert.False(Startup());
            Assert.DoesNotContain("OnTrialWelcome", _identity.Calls);
            Assert.Empty(_windows.Shown);
        }

        [Fact]
        public void Startup_TrialExpired_MarksRegistrationShown()
        {
            _shared.Captures = 1;
            _licensing.TrialInfo = new SnagitCommonDotNet.Licensing.SnagitTrialInfo { IsTrialStarted = true, IsExpired = true };

            // An expired started trial still lets start-up go on, but records the registration
            // window as shown.
            Assert.True(Startup());
            Assert.True(_shared.RegistrationWindowShown);
        }

        [Fact]
        public void Startup_Registered_RunsOnboardingOnly()
        {
            _licensing.TrialInfo = new SnagitCommonDotNet.Licensing.SnagitTrialInfo { IsRegistered = true };

            Assert.True(Startup());
            Assert.Equal(new[] { "Onboarding" }, _windows.Shown);
            // RegistrationWindowShown is a nullable bool: null here means it was never set, where
            // other tests see true or false.
            Assert.Null(_shared.RegistrationWindowShown);
        }

        [Fact]
        public void SignIn_CompleteAuthentication_SignsInThroughListener_ThenSignOutAndShutdown()
        {
            var interop = Dependency.DependencyContainer.Resolve<IIdentityInterop>();
            // Set before sign-in; UserEmail later reports this address from the model.
            _model.UserData.User.EmailAddress = "user@example.org";
            _model.UserData.User.DisplayName = "User";
            _licensing.TrialInfo = new SnagitCommonDotNet.Licensing.SnagitTrialInfo { IsRegistered = true };
            interop.Startup();
            Assert.False(interop.IsSignedIn);

            // CompleteAuthentication with the code finishes the sign-in, and here the access token
            // equals that code, code-1.
            interop.SignInAsync();
            interop.CompleteAuthentication("code-1");

            Assert.True(interop.IsSignedIn);
            Assert.True(interop.HasAccount);
            Assert.Equal("code-1", interop.AccessToken);
            Assert.Equal("user@example.org", interop.UserEmail);
            Assert.False(interop.SignInActive);
            Assert.Contains("OnSignedIn(User, refresh=False)", _identity.Calls);
            Assert.Contains("SignInContext.OnSignedIn", _windows.Shown);

            // After sign-out, Shutdown and a profile refresh, the access token is the empty string
            // rather than null.
            Assert.True(Dependency.DependencyContainer.Resolve<IIdentityService>().SignOut(false));
            interop.Shutdown();
            interop.RefreshUserProfile();
            Assert.False(interop.IsSignedIn);
            Assert.Equal(string.Empty, interop.AccessToken);
            Assert.Contains("OnSignedOut", _identity.Calls);
        }

        [Fact]
        public void RetrySignIn_ReopensOnlyTheWelcome()
        {
            var interop = Dependency.DependencyContainer.Resolve<IIdentityInterop>();
            interop.Startup();
            // Cleared after Startup so that only the retry's calls are compared.
            _identity.Calls.Clear();
            // With Async active the retry calls nothing; with Welcome it reopens only the trial
            // welcome.
            _model.ActiveSignInType = SignInType.Async;
            interop.RetrySignIn();
            Assert.Empty(_identity.Calls);

            _model.ActiveSignInType = SignInType.Welcome;
            interop.RetrySignIn();
            Assert.Equal(new[] { "OnTrialWelcome" }, _identity.Calls);
        }

        [Fact]
        public void ContentProvider_LinksFollowEnvironmentAndRunningApp()
        {
            // Sets the Stage environment before resolving the provider. The sign-in link then uses
            // the stage login host and the S256 challenge method, with the audience
            // percent-encoded in lowercase (: as %3a, / as %2f).
            Dependency.DependencyContainer.Resolve<IServerEnvironmentManager>().SetServerEnvironment(ServerEnvironment.Stage);
            var content = Dependency.DependencyContainer.Resolve<IContentProvider>();

            Assert.Equal("https://login.stage.vendor.example/authorize?response_type=code&code_challenge_method=S256&audience=https%3a%2f%2fapis.vendor.example",
                content.GetSignInLink().AbsoluteUri);
            // The redirect carries the app's own scheme percent-encoded inside its query, while
            // the sign-out redirect ends with that scheme unencoded.
            var redirect = content.GetRedirectLink().Query;
            Assert.Contains("target=IdentitySignInComplete", redirect);
            Assert.Contains("capture24%3a%2f%2fauthenticate%2f", redirect);
            Assert.EndsWith("capture24://logout/", content.GetSignOutRedirectLink().AbsoluteUri);
        }

        [Fact]
        public void IdentityCheck_PreferenceOrUnregistered_AndBetaMustAllow()
        {
            var appUtils = new AppUtilsControllerHost();
            // With beta off and a null registry config, only false is allowed; the container's
            // registry config also allows true.
            Assert.True(new IdentityCheck(appUtils, null).IsAllowed(false));
            Assert.False(new IdentityCheck(appUtils, null).IsAllowed(true));
            Assert.True(new IdentityCheck(appUtils, Dependency.DependencyContainer.Resolve<IRegistryConfig>()).IsAllowed(true));

            // With BetaActive set, false is refused until IdentityInBeta is set too.
            appUtils.BetaActive = true;
            Assert.False(new IdentityCheck(appUtils, null).IsAllowed(false));
            appUtils.IdentityInBeta = true;
            Assert.True(new IdentityCheck(appUtils, null).IsAllowed(false));
        }
    }
}
