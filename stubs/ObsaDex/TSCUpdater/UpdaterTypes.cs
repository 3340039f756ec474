// Stand-in for the maker's update client library (namespace TSCUpdater, not served by any
// registry): the data types the updater view model passes to and gets from the client.
using System;
using System.ComponentModel;

namespace TSCUpdater
{
    /// <summary>The product and installed version a check asks about.</summary>
    public class ProductInfo
    {
        public ProductInfo(string name, Version version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }
        public Version Version { get; }
    }

    /// <summary>The server's answer: no NextVersion means the product is up to date.</summary>
    public class UpdateResponse
    {
        public Version NextVersion { get; set; }
        public Uri ReleaseNotesURL { get; set; }
        public Uri DownloadURL { get; set; }
        /// <summary>SHA-256 of the installer, hex; empty when the server gives none.</summary>
        public string Hash { get; set; }

        public override string ToString() =>
            $"NextVersion='{NextVersion}' ReleaseNotesURL='{ReleaseNotesURL}' DownloadURL='{DownloadURL}'";
    }

    public class DownloadOptions
    {
        public DownloadOptions(string downloadDirectory, bool manualCheck, bool validateHash)
        {
            DownloadDirectory = downloadDirectory;
            ManualCheck = manualCheck;
            ValidateHash = validateHash;
        }

        public string DownloadDirectory { get; }
        public bool ManualCheck { get; }
        public bool ValidateHash { get; }
        /// <summary>Without it a failed connection is tried again up to twice.</summary>
        public bool DisableAutomaticRetry { get; set; }
        /// <summary>Fallback proxies ("host:port", separated by ';') tried after a direct connection fails.</summary>
        public string ProxyList { get; set; }

        public override string ToString() =>
            $"Directory='{DownloadDirectory}' Manual='{ManualCheck}' ValidateHash='{ValidateHash}' DisableAutomaticRetry='{DisableAutomaticRetry}' ProxyList='{ProxyList}'";
    }

    public enum DownloadErrorCodes
    {
        None = 0,
        ConnectionError = 1,
        RemoteFileError = 2,
        LocalFileError = 3,
        InvalidHashCode = 4
    }

    public class DownloadResult
    {
        public string FilePath { get; set; }
        public Version Version { get; set; }
        public DownloadErrorCodes DownloadErrorCode { get; set; }
        /// <summary>The server's status code for a remote failure, else 0.</summary>
        public int ApiErrorCode { get; set; }
        public string ErrorMessage { get; set; }

        public override string ToString() =>
            $"File='{FilePath}' Version='{Version}' Error='{DownloadErrorCode}' ApiError='{ApiErrorCode}' {ErrorMessage}";
    }

    public class DownloadCompletedArgs : EventArgs
    {
        public DownloadCompletedArgs(DownloadResult result) => Result = result;
        public DownloadResult Result { get; }
    }

    public class DownloadErrorArgs : EventArgs
    {
        public DownloadErrorArgs(DownloadResult result) => Result = result;
        public DownloadResult Result { get; }
    }

    public enum InstallOptions
    {
        Interactive
    }

    public class CheckForUpdatesException : Exception
    {
        public CheckForUpdatesException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>A Win32Exception inside means the user declined the elevation prompt.</summary>
    public class UnableToInstallUpdateException : Exception
    {
        public UnableToInstallUpdateException(string message, Exception inner) : base(message, inner) { }
    }
}
