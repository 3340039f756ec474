/*
 * Turns user-interface actions into side effects: a purchase goes to the licensing controller, and
 * every other action opens a named redirect target, one of them with an extra query parameter.
 * Both collaborators are resolved from the dependency container lazily, on first use, so
 * constructing the responder does not need them to be registered yet.
 */
using System;
using Identity.Product.UI.Interfaces;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Redirect;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IdentityIntegration
{
	public class IdentityActionResponder : IUserAction
	{
		/// <summary>
		/// Created in the constructor; Value resolves the redirect service on first access and
		/// reuses it for every later call.
		/// </summary>
		private Lazy<IRedirect> _lazyRedirect;
		private Lazy<ILicensingWrapperController> _lazyLicensingController;

		public IdentityActionResponder()
		{
			_lazyRedirect = new Lazy<IRedirect>(() => DependencyContainer.Resolve<IRedirect>());
			_lazyLicensingController = new Lazy<ILicensingWrapperController>(()=> DependencyContainer.Resolve<ILicensingWrapperController>());
		}

		public void Purchase()
		{
			_lazyLicensingController.Value.Buy();
		}

		public void ShowMyAccount()
		{
			_lazyRedirect.Value.LaunchRedirect(Redirects.IdentityMyAccount);
		}

		public void Subscribe()
		{
			_lazyRedirect.Value.LaunchRedirect(Redirects.SnagitNewsletter);
		}

		public void ContactUs()
		{
			_lazyRedirect.Value.LaunchRedirectWithParameter(Redirects.SnagitTrialEndSurvey, "fullversion", "24.0.0");
		}

		public void GiveFeedback()
		{
			_lazyRedirect.Value.LaunchRedirect(Redirects.SnagitFeedback);
		}

		public void LearnWhereToFindYourSoftwareKey()
		{
			_lazyRedirect.Value.LaunchRedirect(UI.Constants.RedirectConstants.LearnWhereToFindYourSoftwareKeyTarget);
		}

		public void Tutorial()
		{
			_lazyRedirect.Value.LaunchRedirect(UI.Constants.RedirectConstants.GetMoreOutOfYourTrialTutorialTarget);
		}
	}
}
