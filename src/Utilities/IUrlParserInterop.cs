/*
 * Splits a URL string into its scheme, host, path and a list of query parameters.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
    public interface IUrlParserInterop
    {
        string Scheme(string url);
        string Host(string url);
        string Path(string url);
        List<string> QueryParameters(string url);
    }
}
