/*
 * Kinds of IPC notification data, numbered from 1: sign-in, sign-out and surveys.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum IPCNotificationData
    {
        IpcSignInNotificationData = 1,
        IpcSignOutNotificationData,
        IpcSurveysNotificationData
    }
}
