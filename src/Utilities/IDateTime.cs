using System;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// A wrapper around System.DateTime
    /// </summary>
    public interface IDateTime
    {
        DateTime Now { get; }
        DateTime Today { get; }
        DateTime MinValue { get; }
        /// <summary>
        /// Returns false when s cannot be parsed.
        /// </summary>
        bool TryParse(string s, out DateTime result);  // out doesn't work with Interop
    }
}
