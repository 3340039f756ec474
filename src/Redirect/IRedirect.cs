/*
 * Interfaces that turn named redirect targets into URIs, add query parameters, and launch or
 * resolve redirects by name.
 */
using System;

namespace SnagitCommonDotNet.Redirect
{
    public interface IRedirectUrl
    {
        Uri FromTarget(string target);
        /// <summary>
        /// Returns a Uri rather than changing sourceUri, since System.Uri is immutable.
        /// </summary>
        Uri AppendParameter(Uri sourceUri, string parameter, string value);
    }

    public interface IRedirect
    {
        bool LaunchRedirect(string redirect);
        bool LaunchHelpRedirect(string redirect);
        bool LaunchRedirectWithParameter(string targetName, string parameterName, string parameterValue);
        string ResolveRedirectToUrl(string redirect);
        string GetProductName();
    }
}
