/*
 * Signals an incompatible plugin package; the installer catches it and abandons installation.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
    [Serializable]
    internal class IncompatiblePluginException : Exception
    {
        public IncompatiblePluginException()
        {
        }
    }
}
