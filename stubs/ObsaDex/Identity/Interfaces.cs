// Stand-in for the sign-in SDK (Identity.Product.*), which no registry serves: the callback
// interfaces the product implements and hands to the SDK. Called members only.
using System;

namespace Identity.Product.UI.Interfaces
{
    public interface IAccountListener
    {
        void OnSignInAuthenticated();
        void OnSignedIn();
        void OnSignedOut();
        void OnSignInCanceled();
        void OnSignInError(string message);
        void OnSignInRefused();
        void OnSurveysReceived();
        void OnScopeMismatch(bool clientMismatch, bool cachedMismatch);
        void OnStartedTrial();
    }

    public interface IUserAction
    {
        void Purchase();
        void ShowMyAccount();
        void Subscribe();
        void ContactUs();
        void GiveFeedback();
        void LearnWhereToFindYourSoftwareKey();
        void Tutorial();
    }

    public enum ContentType { Welcome, SignedInWelcome, ContinueTrial, EnterKey, Registration, Expired, TrialEnded }

    public enum AssistanceType { EnterSoftwareKey, DownloadPreviousVersion }

    public interface IContent
    {
    }

    public interface IContentProvider
    {
        IContent GetContent(ContentType contentType);
        Uri GetHelpLink(AssistanceType linkType);
        Uri GetSignInLink();
        Uri GetSignOutLink();
        Uri GetRedirectLink();
        Uri GetSignOutRedirectLink();
        Uri GetUpgradeCenterLink();
        Uri GetPreviousVersionDownloadLink();
    }
}

namespace Identity.Product.UI.Controls
{
    /// <summary>The SDK's sign-in control; the stand-in draws nothing.</summary>
    public class SignInControl
    {
        public static SignInControl GlobalSignInControl { get; } = new SignInControl();
    }
}

namespace Identity.Product.Services.Interfaces
{
    // Services the SDK calls or lets a product replace during testing; the stand-in calls none.
    public interface ITrialManager { }
    public interface IUnlocker { }
    public interface IWindowFactory { }
    public interface IServerAccess { }
    public interface IKeyConveyor { }
    public interface IBrowser { }
}
