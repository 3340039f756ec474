using System.Drawing;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper of <see cref="PrivateFontCollection"/>, used for unit testing.
    /// </summary>
    /// <seealso cref="PrivateFontCollectionWrapper"/>
    public interface IPrivateFontCollectionWrapper
    {
        /// <inheritdoc cref="PrivateFontCollection.AddFontFile"/>
        void AddFontFile(string filename);
        
        /// <inheritdoc cref="PrivateFontCollection.Families"/>
        FontFamily[] Families { get; }
    }
}
