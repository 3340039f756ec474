/*
 * Contract for writing a T to a file path, with an append flag, and reading a T back from one.
 */
namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IXmlSerializer<T>
    {
        void Serialize(string filePath, bool append, T o);
        T Deserialize(string filePath);
    }
}
