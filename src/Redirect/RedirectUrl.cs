using System;
using System.Web;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Redirect
{
    /// <summary>
    /// Builds the address of a redirect target on the redirect service of the current server
    /// environment, in the user's language and for this product version.
    /// </summary>
    public class RedirectUrl : IRedirectUrl
    {
        private readonly ISupportedLanguageProvider _languageProvider;
        private readonly IServerEnvironmentManager _environmentManager;

        public RedirectUrl(ISupportedLanguageProvider languageProvider, IServerEnvironmentManager environmentManager)
        {
            _languageProvider = languageProvider;
            _environmentManager = environmentManager;
        }

        public Uri FromTarget(string target)
        {
            var host = _environmentManager.GetServerEnvironment() switch
            {
                ServerEnvironment.Dev => "redirect.dev.vendor.example",
                ServerEnvironment.Stage => "redirect.stage.vendor.example",
                _ => "redirect.vendor.example"
            };
            var uri = new UriBuilder("https", host) { Path = "redirect" }.Uri;
            uri = AppendParameter(uri, "target", target);
            uri = AppendParameter(uri, "lang", _languageProvider.GetSupportedLanguage());
            return AppendParameter(uri, "ver", ProductVersionInfo.MarketingVersionString);
        }

        /// <summary>
        /// Adds or replaces one query parameter, URL-encoding its value.
        /// </summary>
        public Uri AppendParameter(Uri sourceUri, string parameter, string value)
        {
            var builder = new UriBuilder(sourceUri);
            var query = HttpUtility.ParseQueryString(builder.Query);
            query[parameter] = value;
            builder.Query = query.ToString();
            return builder.Uri;
        }
    }
}
