/*
 * Signals an invalid plugin package; the installer catches it and abandons installation.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
    [Serializable]
    internal class InvalidPluginException : Exception
    {
        public InvalidPluginException()
        {
        }
    }
}
