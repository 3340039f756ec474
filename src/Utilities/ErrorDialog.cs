/*
 * Turns error codes into message boxes built from localized resource strings and returns the
 * button the user chose. Generic errors show fixed text. Context-sensitive errors either format
 * the extra data into the message or show the data as the message itself.
 */
using SnagitCommonDotNetRes;
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
	internal sealed class ErrorDialog : IErrorDialog
	{
		public MessageBoxResult Show(GenericError errorType)
		{
			switch(errorType)
			{
				case GenericError.OldPlugin:
					return MessageBox.Show(Resources.OutputInstallErrorOldPlugin, Resources.OutputInstallErrorTitle);
				case GenericError.InvalidPlugin:
					return MessageBox.Show(Resources.OutputInstallErrorInvalid, Resources.OutputInstallErrorTitle);
				case GenericError.IncompatiblePlugin:
					return MessageBox.Show(Resources.OutputInstallErrorIncompatible, Resources.OutputInstallErrorTitle);
				case GenericError.NoPermissionToInstallPlugin:
					return MessageBox.Show(Resources.OutputInstallErrorFolderPermissions, Resources.OutputInstallErrorTitle);
				case GenericError.PluginUpdateError:
					return MessageBox.Show(Resources.OutputUpdateError, Resources.OutputUpdateErrorTitle);
				case GenericError.InvalidTranslationData:
					return MessageBox.Show(Resources.ImportedDataInvalid, Resources.ImportTranslation);
				case GenericError.UnsupportedXliffVersion:
					return MessageBox.Show(Resources.XliffMustBeVersion1pt2, Resources.ImportTranslation);
				case GenericError.TargetLanguagesMissing:
					return MessageBox.Show(Resources.SomeXliffTargetLanguagesMissing, Resources.ImportTranslation);
				case GenericError.VideoDisabled:
					// The video and panoramic cases add an explicit OK button and the Hand icon.
					// The other generic cases show a plain box with no icon.
					return MessageBox.Show(Resources.IDS_VIDEO_DISABLED, Resources.IDS_ERROR_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
				case GenericError.VideoMediaPackNotInstalled:
					return MessageBox.Show(Resources.IDS_NEED_VIDEO_PACK_MESSAGE, Resources.IDS_ERROR_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
				case GenericError.PanoramicDisabled:
					return MessageBox.Show(Resources.IDS_PANORAMIC_DISABLED, Resources.IDS_ERROR_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
				// An unlisted code shows nothing and still returns OK, so callers cannot tell it
				// apart from a user acknowledging a message.
				default:
					return MessageBoxResult.OK;
			}
		}

		public MessageBoxResult Show(ContextSensitiveError errorType, string data)
		{
			switch(errorType)
			{
				case ContextSensitiveError.PluginNotSigned:
					// This is the only case that offers Yes and No, so callers must test for Yes
					// or No rather than OK. The data fills both the message and the title.
					return MessageBox.Show(string.Format(Resources.OutputInstallErrorNotSigned, data),
										   string.Format(Resources.OutputInstallErrorNotSignedTitle, data),
										   MessageBoxButton.YesNo);
				case ContextSensitiveError.PluginOutputError:
					// The caller's text is shown unchanged as the message body.
					return MessageBox.Show(data, Resources.ShareFailedErrorDialogTitle);
				default:
					return MessageBoxResult.OK;
			}
		}
	}
}
