using System;

namespace SnagitCommonDotNet.Updater
{
    /// <summary>
    /// The version of the running product, as the updater compares release versions against it.
    /// </summary>
    public static class SnagitVersionConstants
    {
        public static readonly Version CurrVersionAsVersion = new Version(24, 0, 0);
    }
}
