using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper class of <see cref="System.IO.FileInfo"/>, used for unit testing
    /// </summary>
    public interface IFileInfo
    {
        /// <inheritdoc cref="System.IO.FileInfo.Name"/>
        string Name { get; }

        /// <inheritdoc cref="System.IO.FileInfo.FullName"/>
        string FullName { get; }

        /// <inheritdoc cref="System.IO.FileInfo.Extension"/>
        string Extension { get; }

        /// <inheritdoc cref="System.IO.FileInfo.Length"/>
        long Length { get; }

        /// <inheritdoc cref="System.IO.FileInfo.CreationTimeUtc"/>
        DateTime CreationTimeUtc { get; }
    }
}
