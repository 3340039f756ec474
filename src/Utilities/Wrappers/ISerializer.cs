namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper for serializing objects to and from files, used for unit testing
    /// </summary>
    /// <typeparam name="T">The type of object to serialize</typeparam>
    public interface ISerializer<T>
    {
        /// <summary>
        /// Serializes the given object to a file
        /// </summary>
        /// <param name="filePath">The path of the file to write</param>
        /// <param name="append">Whether to append to the file</param>
        /// <param name="o">The object to serialize</param>
        /// <returns>Returns true when the object was serialized</returns>
        bool Serialize(string filePath, bool append, T o);

        /// <summary>
        /// Deserializes an object from a file
        /// </summary>
        /// <param name="filePath">The path of the file to read</param>
        /// <returns>Returns the deserialized object</returns>
        T Deserialize(string filePath);

        /// <summary>
        /// Deserializes an object from an XML string
        /// </summary>
        /// <param name="xml">The XML to read</param>
        /// <returns>Returns the deserialized object</returns>
        T DeserializeXml(string xml);
    }
}
