/*
 * Supplies the identity window with its content and links. GetContent builds headline, body and
 * image blocks for each content type from resource strings and the current user profile, and
 * caches them in a dictionary shared by all instances. The other methods build sign-in, sign-out,
 * redirect and help URIs from the server host picked at construction, the application type and
 * redirect targets.
 */
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Utilities;
using static SnagitCommonDotNetRes.Resources;
using System;
using System.Collections.Generic;
using CommonManagedRes;
using System.Collections.Specialized;
using System.Web;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.IdentityIntegration
{
	internal class IdentityContentProvider : IContentProvider
	{
		private readonly IIdentityModel _dataModel;
		private readonly IRedirectUrl _redirectUrl;
		/// <summary>
		/// Host name for the chosen server environment; it is set once, in the constructor.
		/// </summary>
		private readonly string _serverHost;
		private readonly ApplicationType _applicationType;
		/// <summary>
		/// Static, so the first GetContent call on any instance fills it, and later calls on any
		/// instance only refresh selected entries.
		/// </summary>
		private static Dictionary<ContentType, ContentData> _contentDictionary;

		private const string DevServerHostName = "login.dev.vendor.example";
		private const string StageServerHostName = "login.stage.vendor.example";
		private const string LiveServerHostName = "login.vendor.example";

		public IdentityContentProvider(IIdentityModel dataModel, IRedirectUrl redirectUrl, IDotNetAppUtils application, IServerEnvironmentManager serverEnvironmentManager)
		{
			_dataModel = dataModel;
			_redirectUrl = redirectUrl;
			_applicationType = application.ApplicationType();
			var serverEnvironments = new Dictionary<ServerEnvironment, string>
			{
				{ServerEnvironment.Dev, DevServerHostName},
				{ServerEnvironment.Stage, StageServerHostName},
				{ServerEnvironment.Live, LiveServerHostName}
			};

			var environment = serverEnvironmentManager.GetServerEnvironment();
			// An environment missing from the map, such as any value other than Dev, Stage or
			// Live, falls back to the live host, so _serverHost always holds one of the three
			// names.
			var env = serverEnvironments.ContainsKey(environment) ? environment : ServerEnvironment.Live;
			_serverHost = serverEnvironments[env];
		}

		public IContent GetContent(ContentType contentType)
		{
			// A null UserData is replaced by an empty profile, so the builders below get default
			// values.
			var userProfile = _dataModel.UserData ?? new UserProfile();

			// Built only on the first call. The Welcome, EnterKey, Expired and TrialEnded entries
			// keep the values computed then, so Expired reflects TrialIsExtended as it was at that
			// moment.
			if (_contentDictionary == null)
			{
				_contentDictionary = new Dictionary<ContentType, ContentData>
				{
					{ContentType.Welcome, WelcomeContentData()},
					{ContentType.SignedInWelcome, SignedInWelcomeContentData(userProfile.User.DisplayName, userProfile.User.ProfilePictureUrl)},
					{ContentType.ContinueTrial, ContinueTrialContentData(userProfile.TrialDaysLeft)},
					{ContentType.EnterKey, EnterKeyContentData()},
					{ContentType.Registration, RegistrationContentData(userProfile.License?.KeyType == License.KeyTypeEnum.MultiUse, userProfile.IsSignedIn)},
					{ContentType.Expired, ExpiredContentData(userProfile.TrialIsExtended)},
					{ContentType.TrialEnded, TrialEndedContentData()},
				};
			}

			// The signed-in welcome is rebuilt only when it is requested and both name and picture
			// are present; otherwise the cached entry is returned.
			if (contentType == ContentType.SignedInWelcome && userProfile.User.DisplayName != null && userProfile.User.ProfilePictureUrl != null)
			{
				_contentDictionary[ContentType.SignedInWelcome] = SignedInWelcomeContentData(userProfile.User.DisplayName, userProfile.User.ProfilePictureUrl);
			}

			// Registration is rebuilt on every call whatever type is asked for, but only when the
			// key is multi-use or the user is signed in; otherwise the cached entry stays, even
			// one built for a signed-in user.
			if (userProfile.License?.KeyType == License.KeyTypeEnum.MultiUse || userProfile.IsSignedIn)
			{
				_contentDictionary[ContentType.Registration] = RegistrationContentData(userProfile.License?.KeyType == License.KeyTypeEnum.MultiUse, userProfile.IsSignedIn);
			}

			// The trial countdown is refreshed only for a positive day count; at zero the last
			// built headline stays.
			if (contentType == ContentType.ContinueTrial && userProfile.TrialDaysLeft > 0)
			{
				_contentDictionary[ContentType.ContinueTrial] = ContinueTrialContentData(userProfile.TrialDaysLeft);
			}

			// An unknown content type yields null rather than throwing.
			return !_contentDictionary.ContainsKey(contentType) ? null: _contentDictionary[contentType];
		}

		public Uri GetHelpLink(AssistanceType linkType)
		{
			// Only the two listed assistance types map to redirect targets; any other type falls
			// back to a fixed home page address.
			return linkType switch
			{
				AssistanceType.EnterSoftwareKey => _redirectUrl.FromTarget(Redirects.SnagitKeyHelp),
				AssistanceType.DownloadPreviousVersion => _redirectUrl.FromTarget(Redirects.SnagitUninstallHelp),
				_ => new Uri("https://www.vendor.example/"),
			};
		}

		public Uri GetSignInLink()
		{
			var uriBuilder = new UriBuilder
			{
				Scheme = "https",
				Host = string.IsNullOrWhiteSpace(_serverHost) ? LiveServerHostName : _serverHost,
				Path = "authorize"
			};

			// Parsing an empty query gives an empty writable collection whose ToString URL-encodes
			// the values, so the audience value is escaped when it is assigned back to Query.
			NameValueCollection parameters = HttpUtility.ParseQueryString(uriBuilder.Query);
			parameters["response_type"] = "code";
			parameters["code_challenge_method"] = "S256";
			parameters["audience"] = "https://apis.vendor.example";

			uriBuilder.Query = parameters.ToString();
			return uriBuilder.Uri;
		}

		public Uri GetSignOutLink()
		{
			return new UriBuilder
			{
				Scheme = "https",
				Host = string.IsNullOrWhiteSpace(_serverHost) ? LiveServerHostName : _serverHost,
				Path = "v2/logout"
			}.Uri;
		}

		public Uri GetRedirectLink()
		{
			// Any application type other than Capture, including Common, gets the editor
			// identifier.
			var appId = _applicationType == ApplicationType.Capture ? "com.vendor.snagitcapture" : "com.vendor.snagiteditor";
			// The identifier plus the "24" suffix forms a custom-scheme URI, which the
			// sign-in-complete redirect receives as its launchurl parameter.
			var redirectLink = appId + "24://authenticate/";
			var uri = _redirectUrl.FromTarget(Redirects.IdentitySignInComplete);
			return _redirectUrl.AppendParameter(uri, "launchurl", redirectLink);
		}

		public Uri GetSignOutRedirectLink()
		{
			var appId = _applicationType == ApplicationType.Capture ? "com.vendor.snagitcapture" : "com.vendor.snagiteditor";

			// Produces a URI with the same custom scheme as GetRedirectLink and the host logout,
			// with no path or query.
			return new UriBuilder
						{
							Scheme = appId + "24",
							Host = "logout"
						}.Uri;
		}

		public Uri GetUpgradeCenterLink()
		{
			return _redirectUrl.FromTarget(Redirects.SnagitPurchaseUpgrade);
		}

		public Uri GetPreviousVersionDownloadLink()
		{
			return _redirectUrl.FromTarget(Redirects.SnagitOldVersion);
		}

		/// <summary>
		/// Converts a resource string with a printf-style placeholder into a .NET format string and
		/// fills the placeholder with the absolute URL of the redirect target.
		/// </summary>
		private string GetBodyText(string format, string redirectName)
		{
			// An empty or whitespace format yields an empty string; a missing redirect name
			// returns the format unchanged, placeholders included.
			if (string.IsNullOrWhiteSpace(format))
			{
				return string.Empty;
			}
			if (string.IsNullOrWhiteSpace(redirectName))
			{
				return format;
			}

			const string argumentRegEx = "%1!s!";
			const string newLineRegEx = "\\n";
			const string newLine = "\n";
			const string argumentReplacement = "{0}";

			// Example: a format reading Visit %1!s! followed by a literal backslash and n becomes
			// Visit {0} followed by a real line break.
			var stringPrep = format.Replace(argumentRegEx, argumentReplacement).Replace(newLineRegEx, newLine);

			// If the target cannot be resolved, the placeholder is filled with an empty string.
			var url = _redirectUrl.FromTarget(redirectName)?.AbsoluteUri ?? string.Empty;

			return string.Format(stringPrep, url);
		}

		private ContentData WelcomeContentData()
		{
			return new ContentData
			{
				BodyText = IdentityContent_Body_Welcome_SaaS ?? string.Empty,
				Headline = IdentityContent_Headline_Welcome_SaaS ?? string.Empty,
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityWelcome.png", BitmapCreateOptions.DelayCreation),
				ImageAboveHeadline = true,
			};
		}

		private ContentData SignedInWelcomeContentData(string displayName, string profileUrl)
		{
			return new ContentData
			{
				BodyText = string.Format(IdentityProductSDK.GetStartedTrialLabel ?? string.Empty, "Snagit"),
				Headline = string.Format(IdentityContent_Headline_SignedInWelcome, displayName),
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(profileUrl, BitmapCreateOptions.None),
				ImageAboveHeadline = true,
			};
		}

		private ContentData ContinueTrialContentData(int trialDaysLeft)
		{
			return new ContentData
			{
				BodyText = string.Format(IdentityProductSDK.ToGetMoreOutTrialLabel, "Snagit"),
				Headline = string.Format(IdentityProductSDK.YourTrialExpiresDaysLabel ?? string.Empty, trialDaysLeft),
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityTrialOver.png", BitmapCreateOptions.DelayCreation),
				ImageAboveHeadline = true,
			};
		}

		private ContentData EnterKeyContentData()
		{
			return new ContentData
			{
				BodyText = IdentityProductSDK.LearnWhereFindKeyLabel,
				Headline = IdentityProductSDK.EnterSoftwareKeyLabel_SaaS ?? string.Empty,
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityWelcome.png", BitmapCreateOptions.DelayCreation),
				ImageAboveHeadline = true,
			};
		}

		private ContentData RegistrationContentData(bool multiUserKey, bool signedIn)
		{
			// A multi-use key takes priority over signed-in state; when both are false the generic
			// registration content is used.
			if (multiUserKey)
			{
				return new ContentData
				{
					BodyText = GetBodyText(IdentityContent_Body_RegistrationMulti, Redirects.SnagitHelp),
					Headline = IdentityContent_Headline_RegistrationMulti ?? string.Empty,
					Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityRegistrationMulti.png", BitmapCreateOptions.DelayCreation),
					ImageAboveHeadline = true,
				};
			}

			if (signedIn)
			{
				return new ContentData
				{
					BodyText = GetBodyText(IdentityContent_Body_RegistrationAuto, Redirects.IdentityAbout),
					Headline = IdentityContent_Headline_RegistrationAuto ?? string.Empty,
					Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityRegistrationAuto.png", BitmapCreateOptions.DelayCreation),
					ImageAboveHeadline = true,
				};
			}

			return new ContentData
			{
				BodyText = GetBodyText(IdentityContent_Body_Registration, Redirects.IdentityAbout),
				Headline = IdentityContent_Headline_Registration ?? string.Empty,
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityRegistration.png", BitmapCreateOptions.DelayCreation),
				ImageAboveHeadline = true,
			};
		}

		private static ContentData ExpiredContentData(bool extendedTrial)
		{
			// An extended trial selects the second expired variant; otherwise the first is used.
			if (extendedTrial)
			{
				return new ContentData
				{
					BodyText = IdentityContent_Body_Expired2 ?? string.Empty,
					Headline = IdentityContent_Headline_Expired2 ?? string.Empty,
					Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityExpired2.png", BitmapCreateOptions.DelayCreation),
					ImageAboveHeadline = true,
				};
			}

			return new ContentData
			{
				BodyText = IdentityContent_Body_Expired1 ?? string.Empty,
				Headline = IdentityContent_Headline_Expired1 ?? string.Empty,
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityExpired1.png", BitmapCreateOptions.DelayCreation),
				ImageAboveHeadline = true,
			};
		}

		private ContentData TrialEndedContentData()
		{
			return new ContentData
			{
				BodyText = string.Format(IdentityProductSDK.PurchaseProductToContinueOrExploreLabel ?? string.Empty, "Snagit"),
				Headline = IdentityProductSDK.YourTrialHasExpiredLabel ?? string.Empty,
				Image = BitmapImageUtils.CreateBitmapImageFromUriWithOption(@"pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentityTrialOver.png", BitmapCreateOptions.DelayCreation),
				ImageAboveHeadline = true,
			};
		}
	}
}
