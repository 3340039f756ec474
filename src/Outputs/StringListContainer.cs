/*
 * Wraps a string list for callers such as GetSupportedImageExtensions; Values starts out null.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.Outputs
{
    public class StringListContainer
    {
        public List<string> Values { get; set; }
    }
}
