using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Keeps a settings object as a JSON file in the user settings directory. There is nothing to
    /// migrate for these files, so the migrating calls read the file as it is.
    /// </summary>
    public class JsonSettingsSerializer<T> : ISettingsSerializer<T>
    {
        private readonly ISnagitPaths _snagitPaths;

        public JsonSettingsSerializer(ISnagitPaths snagitPaths)
        {
            _snagitPaths = snagitPaths;
        }

        public T MigrateAndDeserialize(string fileName, Action<T> migrationLogic = null,
            IReadOnlyCollection<string> oldFileNames = null, Action<string> modifyFileAfterMigrateAction = null)
        {
            return DeserializeWithoutMigrating(fileName);
        }

        public T DeserializeFromXml(string xml)
        {
            throw new NotSupportedException("JSON settings hold no XML.");
        }

        /// <summary>
        /// Returns the default of T when the file does not exist.
        /// </summary>
        public T DeserializeWithoutMigrating(string fileName)
        {
            var path = PathOf(fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : default;
        }

        public bool Serialize(string fileName, T objectToSerialize)
        {
            var path = PathOf(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(objectToSerialize));
            return true;
        }

        public bool MigrateFolder(string folderName)
        {
            return true;
        }

        private string PathOf(string fileName) => Path.Combine(_snagitPaths.UserSettingsDirectory, fileName);
    }
}
