using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Provides methods to deserialize/migrate and serialize objects that are Serializable. If your
    /// object type implements ISerializableSettings, you must use this interface to deserialize it.
    /// </summary>
    /// <typeparam name="T">A valid, serializable type.</typeparam>
    public interface ISettingsSerializer<T>
    {
        /// <summary>
        /// Migrates the specified file if it exists. If the file doesn't exist, the migration function
        /// is NOT called. If the file has an invalid extension, the migration function is NOT called.
        /// </summary>
        /// <param name="fileName">Name of the file to migrate.</param>
        /// <param name="migrationLogic">The migration function.</param>
        /// <param name="oldFileNames">The old names of the file to migrate. If not null, the method will
        /// search through the list of names in order and try to serialize the first older settings file
        /// it finds. It will rename the file to have the new name. After that, the migration logic
        /// will apply to the file.</param>
        /// <returns>type instance of T</returns>
        T MigrateAndDeserialize(string fileName, Action<T> migrationLogic = null,
            IReadOnlyCollection<string> oldFileNames = null, Action<string> modifyFileAfterMigrateAction = null);

        /// <summary>
        /// Parses an XML string without any file or migration step.
        /// </summary>
        T DeserializeFromXml(string xml);

        /// <summary>
        /// Reads the file as it is; use MigrateAndDeserialize for types that implement
        /// ISerializableSettings.
        /// </summary>
        T DeserializeWithoutMigrating(string fileName);

        /// <summary>
        /// Returns false when the file could not be written.
        /// </summary>
        bool Serialize(string fileName, T objectToSerialize);

        /// <summary>
        /// Migrate the file extensions in the folder. This only migrates *.tsccsettings to *.xmlsettings
        /// Must use the xmlsettings extension on all files for this to be secure.
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns>true if it was successful.</returns>
        bool MigrateFolder(string folderName);
    }
}
