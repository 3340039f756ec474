using System.Drawing;
using System.Drawing.Text;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public class PrivateFontCollectionWrapper : IPrivateFontCollectionWrapper
    {
        private readonly PrivateFontCollection _collection = new PrivateFontCollection();

        public void AddFontFile(string filename) => _collection.AddFontFile(filename);

        public FontFamily[] Families => _collection.Families;
    }
}
