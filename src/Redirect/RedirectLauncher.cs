/*
 * Every launch goes through Launch, which passes the address from IRedirectUrl to Process.Start
 * and reports whether that call threw. Help targets also check the AllowOnlineHelp registry item
 * first.
 */
using System;
using System.Diagnostics;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Redirect
{
    /// <summary>
    /// Opens redirect targets in the default browser. The URL of a target comes from the redirect
    /// URL builder; help targets open only while online help is allowed.
    /// </summary>
    public class RedirectLauncher : IRedirect, Utilities.IRedirect
    {
        private readonly IRedirectUrl _redirectUrl;
        private readonly IRegistryConfig _registry;

        public RedirectLauncher(IRedirectUrl redirectUrl, IRegistryConfig registry)
        {
            _redirectUrl = redirectUrl;
            _registry = registry;
        }

        public bool LaunchRedirect(string redirect) => Launch(_redirectUrl.FromTarget(redirect));

        /// <summary>
        /// When AllowOnlineHelp reads false, the &amp;&amp; stops there: no URL is built and false
        /// is returned.
        /// </summary>
        public bool LaunchHelpRedirect(string redirect) => _registry.GetValue(BoolItem.AllowOnlineHelp) && LaunchRedirect(redirect);

        /// <summary>
        /// FromTarget has already added target, lang and ver, so a parameterName equal to one of
        /// those replaces that value.
        /// </summary>
        public bool LaunchRedirectWithParameter(string targetName, string parameterName, string parameterValue) =>
            Launch(_redirectUrl.AppendParameter(_redirectUrl.FromTarget(targetName), parameterName, parameterValue));

        /// <summary>
        /// Returns the address LaunchRedirect would open, without opening it.
        /// </summary>
        public string ResolveRedirectToUrl(string redirect) => _redirectUrl.FromTarget(redirect).ToString();

        public string GetProductName() => Resources.EditorProductName;

        private static bool Launch(Uri uri)
        {
            try
            {
                Process.Start(uri.ToString());
                return true;
            }
            catch (Exception)
            {
                // Any exception from Process.Start comes back as false, so callers must check the
                // result.
                return false;
            }
        }
    }
}
