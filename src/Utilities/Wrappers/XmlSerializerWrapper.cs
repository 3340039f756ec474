using System.IO;
using System.Xml.Serialization;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    internal sealed class XmlSerializerWrapper<T> : IXmlSerializer<T>
    {
        private readonly XmlSerializer _serializer;

        public XmlSerializerWrapper()
        {
            // This constructor's serializers are cached by the runtime per type, unlike FromTypes,
            // so repeated wrapper instances avoid generating new assemblies.
            _serializer = new XmlSerializer(typeof(T));
        }

        public void Serialize(string filePath, bool append, T o)
        {
            // Hidden files cannot be opened for overwrite by StreamWriter, so the file is unhidden
            // for the write and rehidden on dispose.
            using (new FileUnhiderRehider(filePath))
            {
                using (var sw = new StreamWriter(filePath, append))
                {
                    _serializer?.Serialize(sw, o);
                }
            }
        }

        public T Deserialize(string filePath)
        {
            using (var sr = new StreamReader(filePath))
            {
                var o = _serializer?.Deserialize(sr);
                // A null or mistyped result yields default(T).
                return o is T t ? t : default(T);
            }
        }
    }
}
