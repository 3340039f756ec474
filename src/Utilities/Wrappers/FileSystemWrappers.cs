using System;
using System.IO;
using System.Linq;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// File operations, behind an interface so that callers can be tested.
    /// </summary>
    public interface IFileAccessor
    {
        bool Exists(string path);
        void Copy(string sourceFileName, string destFileName);
        /// <summary>
        /// Deletes the file when it exists; false when it could not be deleted.
        /// </summary>
        bool DeleteIfExists(string path);
    }

    public class FileAccessor : IFileAccessor
    {
        public bool Exists(string path) => File.Exists(path);

        public void Copy(string sourceFileName, string destFileName) => File.Copy(sourceFileName, destFileName);

        public bool DeleteIfExists(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Directory operations, behind an interface so that callers can be tested. The bool results
    /// tell whether the operation succeeded.
    /// </summary>
    public interface IDirectory
    {
        bool Exists(string path);
        bool CreateDirectoryIfItDoesntExist(string path);
        bool DeleteIfExists(string path);
        bool Move(string sourceDirName, string destDirName);
        /// <summary>
        /// Copies the folder with all its files and subfolders into destDirName.
        /// </summary>
        void Copy(string sourceDirName, string destDirName);
        string[] GetDirectories(string path);
        bool CanWriteToDirectory(string path);
    }

    public class DirectoryWrapper : IDirectory
    {
        public bool Exists(string path) => Directory.Exists(path);

        public bool CreateDirectoryIfItDoesntExist(string path) => Try(() => Directory.CreateDirectory(path));

        public bool DeleteIfExists(string path) => Try(() =>
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        });

        public bool Move(string sourceDirName, string destDirName) => Try(() => Directory.Move(sourceDirName, destDirName));

        public void Copy(string sourceDirName, string destDirName)
        {
            Directory.CreateDirectory(destDirName);
            foreach (var file in Directory.GetFiles(sourceDirName))
                File.Copy(file, Path.Combine(destDirName, Path.GetFileName(file)), true);
            foreach (var dir in Directory.GetDirectories(sourceDirName))
                Copy(dir, Path.Combine(destDirName, Path.GetFileName(dir)));
        }

        public string[] GetDirectories(string path) => Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0];

        public bool CanWriteToDirectory(string path)
        {
            var probe = Path.Combine(path, Path.GetRandomFileName());
            return Try(() =>
            {
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
            });
        }

        private static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public interface IEnvironment
    {
        string GetFolderPath(Environment.SpecialFolder folder);
    }

    public class EnvironmentWrapper : IEnvironment
    {
        public string GetFolderPath(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);
    }
}
