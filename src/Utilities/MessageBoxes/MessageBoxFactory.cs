/*
 * Turns a requested message kind into a configured CustomMessageBox, shows it modally and maps the
 * numeric id of the pressed button to a Yes, No or Cancel response. The enum-driven overloads and
 * ShowOkMessageBox first re-run themselves synchronously on the WPF application dispatcher, so
 * those dialogs are built and shown on the UI thread. Fixed kinds go through ShowMessageBox, kinds
 * that need caller-supplied text go through ShowContextualMessageBox, and an interop overload
 * takes raw text plus caller-built buttons and returns the raw id. A shared builder produces the
 * common one-button layout, a lazily resolved redirect service backs the help links, and a plain
 * flag is set around two of the methods' modal shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNetRes;
using ObsaDex.DependencyInjection;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Holds three pieces of state: the dynamic-resource wrapper, which never changes after
    /// construction; the unsynchronized showing flag; and the lazy redirect resolver. The button id
    /// constants below tie dialog construction to result mapping: every case builds buttons with
    /// these ids, and both result switches translate only these ids back, so a new case must reuse
    /// them to get a meaningful response.
    /// </summary>
    internal sealed class MessageBoxFactory : IMessageBoxFactory, IMessageBoxFactoryInterop
    {
        /// <summary>
        /// Zero is also the result that ShowDialog produces when the window closes without a button
        /// press, so a button added with CancelId or a literal 0 cannot be told apart from
        /// dismissing the dialog; both become MessageBoxResponse.Cancel in the result switches.
        /// </summary>
        private const int CancelId = 0;
        /// <summary>
        /// Only 1 and 2 are translated to Yes and No by the result switches; any other returned id,
        /// for example 3, falls into the discard arm and becomes Cancel, so these two values are
        /// the only ones a caller can distinguish beyond dismissal.
        /// </summary>
        private const int YesId = 1;
        private const int NoId = 2;

        /// <summary>
        /// Used by only three cases in ShowMessageBox (SaveWarningInvalidFileFormat,
        /// LoadMacIncompatibleFile and LoadMacBezierCurve), which look text up by a key name and
        /// pass the compiled Resources string as the second argument.
        /// </summary>
        private readonly IDynamicResourcesWrapper _resources;
        /// <summary>
        /// A plain bool with no locking; it is written only through SetIsMessageBoxShowing, which
        /// ShowMessageBox(string, ...) and ShowOkMessageBox call around their ShowDialog. The
        /// enum-driven ShowMessageBox and ShowContextualMessageBox do not touch it, so it stays
        /// false while those dialogs are open.
        /// </summary>
        private bool _isMessageBoxShowing;
        /// <summary>
        /// Read only inside RedirectCommmand lambdas, so the redirect service is looked up the
        /// first time a user triggers one of the help links rather than when the factory or a
        /// dialog is built.
        /// </summary>
        private Lazy<IRedirect> _lazyRedirect;

        /// <summary>
        /// Receives only the resource wrapper through injection; the redirect service is not a
        /// constructor dependency, which lets the factory be created before the dependency
        /// container is ready.
        /// </summary>
        public MessageBoxFactory(IDynamicResourcesWrapper resources)
        {
            _resources = resources;

            // The factory delegate runs once on the first Value access and Lazy<T> caches whatever
            // it returns; because of the null-conditional call, a container that is still null at
            // that moment yields a cached null rather than a lookup attempt later.
            _lazyRedirect = new Lazy<IRedirect>(() =>
            {
                return Dependency.DependencyContainer?.Resolve<IRedirect>();
            });
        }

        /// <summary>
        /// Convenience form with no button-selected handler; it forwards to the full overload, so
        /// the thread hop, the dialog choice and the result mapping are identical.
        /// </summary>
        public ShowMessageResult ShowMessageBox(MessageBoxType messageBoxType, bool showDontShowAgainCheckBox = false)
        {
            return ShowMessageBox(messageBoxType, null, showDontShowAgainCheckBox);
        }

        /// <summary>
        /// Works in four steps: move to the UI thread if needed, pick and configure a dialog in the
        /// switch, attach the optional handler and show it modally, then map the returned id. A
        /// kind missing from the switch shows nothing and returns Cancel with DontShowAgain false.
        /// </summary>
        public ShowMessageResult ShowMessageBox(
            MessageBoxType messageBoxType,
            EventHandler<CustomMessageBoxEventArgs> buttonSelectedEventHandler,
            bool showDontShowAgainCheckBox = false)
        {
            // Application.Current is null when no WPF Application object exists in the process;
            // the dispatcher is then null and the method continues on the calling thread without
            // any hop.
            var dispatcher = Application.Current?.Dispatcher;
            // CheckAccess is true only on the dispatcher's own thread; on any other thread the
            // call is repeated through the dispatcher instead of creating a window on a thread
            // that does not own it.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                // Dispatcher.Invoke is synchronous, so the worker thread blocks until the user
                // closes the dialog and then receives the same ShowMessageResult; inside the
                // recursive call CheckAccess succeeds, so it runs the switch rather than hopping
                // again.
                return dispatcher.Invoke(() => ShowMessageBox(messageBoxType, buttonSelectedEventHandler, showDontShowAgainCheckBox));
            }

            // Left null when the requested kind has no case, which later skips showing and yields
            // the default result.
            CustomMessageBox messageBox = null;

            switch (messageBoxType)
            {
                // Most error kinds use BuildSingleButtonDialog, whose only button carries YesId
                // and the default flag; clicking it returns Yes, while closing the window another
                // way returns 0 and maps to Cancel, so callers of these kinds can treat any
                // response as acknowledgement.
                case MessageBoxType.FailedToStartTimedCapture:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorFailedToStartTimedCapture,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.EmptyCapture:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorEmptyCapture,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.CaptureFileDoesNotExist:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorCaptureFileDoesNotExist,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.UnableToSaveTempFile:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorUnableToSaveTempFile,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.PresetImportError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorPresetImport,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.FailedToSetOneShotTimer:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorOneShotTimer,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.ClipboardChainStarted:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorClipboardChainStarted,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.SendingToClipboardWithClipboardChainEnabled:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorSendingToClipboardWithClipboardChainEnabled,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.TextCaptureProfileImported:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorTextCaptureProfileImported,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                // Confirmation layout: the turn-off button is YesId with the default flag (fourth
                // argument), and the cancel button is NoId with the cancel flag (third argument),
                // so Escape answers No rather than Cancel, and only closing the window yields
                // Cancel.
                case MessageBoxType.ChangeSimplifyModeConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.SimplifyTurnOffWarningMessage,
                        Resources.SimplifyTurnOffWarningTitle);

                    messageBox.AddButton(Resources.SimplifyTurnOffButton, YesId, false, true);
                    messageBox.AddButton(Resources.CancelButtonText, NoId, true, false);
                    break;
                }
                // Uses the three-argument constructor, passing the question text as an extra third
                // string in addition to the message and title; buttons follow the same
                // Yes-default, No-cancel pattern.
                case MessageBoxType.ChangeSimplifyDetailConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.SimplifyDetailChgWarningMessage,
                        Resources.SimplifyDetailChgWarningTitle,
                        Resources.SimplifyDetailChgWarningQuestion);

                    messageBox.AddButton(Resources.SimplifyDetailChgConfirmButton, YesId, false, true);
                    messageBox.AddButton(Resources.CancelButtonText, NoId, true, false);
                    break;
                }
                // Plugin install and update failures pass CustomMessageBoxIconType.None
                // explicitly, which is also the builder's default, and use their own install or
                // update error titles instead of the generic error title.
                case MessageBoxType.OldPlugin:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OutputInstallErrorOldPlugin,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.InvalidPlugin:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OutputInstallErrorInvalid,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.IncompatiblePluginSnagitIsNewer:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OutputInstallErrorIncompatibleSnagitNewer,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.IncompatiblePluginPluginIsNewer:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OutputInstallErrorIncompatiblePluginNewer,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.NoPermissionToInstallPlugin:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OutputInstallErrorFolderPermissions,
                        Resources.OutputInstallErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.PluginUpdateError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OutputUpdateError,
                        Resources.OutputUpdateErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                // The buttons are added in the opposite order to the other confirmations, Cancel
                // first and Discard second; ids still decide the result, so Discard returns Yes
                // and the cancel-flagged Cancel returns No.
                case MessageBoxType.DiscardTranslationConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.DiscardTranslationReviewMessage,
                        Resources.DiscardTranslationReviewTitle);

                    messageBox.AddButton(Resources.DiscardTranslationReviewCancel, NoId, true, false);
                    messageBox.AddButton(Resources.DiscardTranslationReviewDiscard, YesId, false, true);
                    break;
                }
                // Translation import errors use the import title with no icon; their single button
                // returns Yes like every other builder dialog.
                case MessageBoxType.InvalidTranslationData:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ImportedDataInvalid,
                        Resources.ImportTranslation,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.UnsupportedXliffVersion:
                    messageBox = BuildSingleButtonDialog(
                        Resources.XliffMustBeVersion1pt2,
                        Resources.ImportTranslation,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.TargetLanguagesMissing:
                    messageBox = BuildSingleButtonDialog(
                        Resources.SomeXliffTargetLanguagesMissing,
                        Resources.ImportTranslation,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                // Video, panoramic, camera and download failures switch to the Error icon but keep
                // the single default Yes button from the builder.
                case MessageBoxType.VideoDisabled:
                    messageBox = BuildSingleButtonDialog(
                        Resources.IDS_VIDEO_DISABLED,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VideoMediaPackNotInstalled:
                    messageBox = BuildSingleButtonDialog(
                        Resources.IDS_NEED_VIDEO_PACK_MESSAGE,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.PanoramicDisabled:
                    messageBox = BuildSingleButtonDialog(
                        Resources.IDS_PANORAMIC_DISABLED,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.CameraBusyError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.WebcamBusyError,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.CameraRemovedError:
                    // Uses the five-argument constructor with null in the third and fifth slots
                    // and a Question icon; Yes is default and No is cancel-flagged, so Escape
                    // gives No and only closing the window gives Cancel.
                    messageBox = new CustomMessageBox(
                        Resources.IDS_RECORDER_UI_CONFIRM_CAMERA_ERROR,
                        Resources.IDS_ERROR_TITLE,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.ButtonYes, YesId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, NoId, true, false);
                    break;
                case MessageBoxType.UnableToStartDownload:
                    messageBox = BuildSingleButtonDialog(
                        Resources.UnableToStartAssetDownload,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // A null title is passed straight through the builder; unlike ShowOkMessageBox,
                // nothing here replaces an empty title with the error title.
                case MessageBoxType.UnableToDeleteStamps:
                    messageBox = BuildSingleButtonDialog(
                        Resources.StampDeleteError,
                        null,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                // Overwrite prompt with the two-argument constructor, so no icon argument is
                // given; Yes is default and No is cancel-flagged.
                case MessageBoxType.ThemeOverwritePrompt:
                    messageBox = new CustomMessageBox(
                        Resources.ToolThemeOverwritePromptMsg,
                        Resources.ToolThemeOverwritePromptTitle);

                    messageBox.AddButton(Resources.ButtonYes, YesId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, NoId, true, false);
                    break;
                // The four quick-style reset and restore cases share one layout: a Question icon,
                // the action button as default YesId, and a cancel-flagged NoId button, so callers
                // should act only on Yes.
                case MessageBoxType.ResetQuickEffectsConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.ResetToDefaultQuickEffectsBody,
                        Resources.ResetToDefaultQuickEffectsTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.ResetStylesReset, YesId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, NoId, true, false);
                    break;
                }
                case MessageBoxType.ResetDefaultQuickStylesConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.ResetDefaultStylesMessage,
                        Resources.ResetDefaultStylesTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.ResetStylesReset, YesId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, NoId, true, false);
                    break;
                }
                case MessageBoxType.ResetImportedQuickStylesConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.ResetImportedStylesMessage,
                        Resources.ResetImportedStylesTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.ResetStylesReset, YesId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, NoId, true, false);
                    break;
                }
                case MessageBoxType.RestoreCustomQuickStylesConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.RestoreCustomStylesMessage,
                        Resources.RestoreCustomStylesTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.ResetStylesRestore, YesId, false, true);
                    messageBox.AddButton(Resources.ResetStylesCancel, NoId, true, false);
                    break;
                }
                case MessageBoxType.ThemeNameAlreadyExists:
                    messageBox = BuildSingleButtonDialog(
                        Resources.EditCreateThemeNameCollisionMessage,
                        Resources.EditCreateThemeNameCollisionTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.InvalidThemeFile:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ToolThemeInvalidFileMessage,
                        Resources.ToolThemeInvalidImportTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.None);
                    break;
                case MessageBoxType.ErrorAccessingFilesystem:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorAccessingFilesystem,
                        Resources.SnagitEditorWindowTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // OCR failures mostly use the close label and an Information icon;
                // OcrFailedToGrabText differs, using the OK label, its own title and an Alert
                // icon.
                case MessageBoxType.OcrFailedToPrepareDocument:
                    messageBox = BuildSingleButtonDialog(
                        Resources.SnagitOcrCreateTempFailed,
                        Resources.SnagitOcrErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrFailedToGrabText:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OcrUnableMessage,
                        Resources.OcrUnableTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.OcrOutOfMemory:
                    messageBox = BuildSingleButtonDialog(
                        Resources.SnagitOcrOutOfMemory,
                        Resources.SnagitOcrErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrOutOfDiskSpace:
                    messageBox = BuildSingleButtonDialog(
                        Resources.SnagitOcrOutOfDiskSpace,
                        Resources.SnagitOcrErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrUnknownError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.SnagitOcrUnknownError,
                        Resources.SnagitOcrUnknownErrorTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.OcrFailedToEditText:
                    messageBox = BuildSingleButtonDialog(
                        Resources.OcrUnableToEditMessage,
                        Resources.OcrUnableToEditTitle,
                        Resources.CloseButtonText,
                        CustomMessageBoxIconType.Information);
                    break;
                // The continue button is default YesId; the cancel button is cancel-flagged NoId
                // and, being added with three arguments, takes AddButton's own default for the
                // last flag rather than an explicit value.
                case MessageBoxType.LargeGifConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.GIFTooLargeWarningMessage,
                        Resources.GIFTooLargeWarning,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.GIFTooLargeContinue, YesId, false, true);
                    messageBox.AddButton(Resources.GIFTooLargeCancel, NoId, true);
                    break;
                }
                // Same shape as the large GIF prompt but titled with the editor window title;
                // choosing No or pressing Escape returns No.
                case MessageBoxType.CreateGifFromSelectionConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        Resources.GifUseSelectionText,
                        Resources.SnagitEditorWindowTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.GifUseSelectionYes, YesId, false, true);
                    messageBox.AddButton(Resources.GifUseSelectionNo, NoId, true);
                    break;
                }
                // No icon argument is passed, so the builder's default of
                // CustomMessageBoxIconType.None applies.
                case MessageBoxType.CuttingEntireVideoError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.CutEntireVideoMessage,
                        Resources.EditorProductName,
                        Resources.ButtonOk);
                    break;
                case MessageBoxType.CuttingEntireGifError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.CutEntireAnimatedGIFMessage,
                        Resources.EditorProductName,
                        Resources.ButtonOk);
                    break;
                case MessageBoxType.FailedToSaveFrame:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorFailedToSaveFrame,
                        Resources.EditorProductName,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                // Neither button is cancel-flagged: the open-app button is default YesId and
                // learn-more is NoId, so the result has three outcomes, with Cancel meaning the
                // window was closed without a choice.
                case MessageBoxType.LicenseSoftLimitReached:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseSoftLimitReached,
                        Resources.LicenseTitleSoftLimitReached,
                        null,
                        CustomMessageBoxIconType.Information,
                        null);

                    messageBox.AddButton(Resources.LicenseOpenSnagit, YesId, false, true);
                    messageBox.AddButton(Resources.LicenseLearnMore, NoId, false, false);
                    break;
                // The ids are swapped relative to LicenseSoftLimitReached: here learn-more is Yes
                // and the open-app button is No, so a caller has to read Yes per message kind, not
                // as a fixed action.
                case MessageBoxType.LicenseSoftLimitExceeded:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseSoftLimitExceeded,
                        Resources.LicenseTitleSoftLimitExceeded,
                        null,
                        CustomMessageBoxIconType.Alert,
                        null);

                    messageBox.AddButton(Resources.LicenseLearnMore, YesId, false, true);
                    messageBox.AddButton(Resources.LicenseOpenSnagit, NoId, false, false);
                    break;
                // Hard limit: learn-more is the default YesId and OK is NoId, so pressing OK
                // returns No, not Yes.
                case MessageBoxType.LicenseHardLimitReached:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseHardLimitReached,
                        Resources.LicenseTitleHardLimitReached,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.LicenseLearnMore, YesId, false, true);
                    messageBox.AddButton(Resources.ButtonOk, NoId, false, false);
                    break;
                // Same button ids as LicenseInvalidKeyRetrievedKey: learn-more returns Yes and the
                // enter-a-different-key button returns No.
                case MessageBoxType.LicenseHardLimitReachedRetrievedKey:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseHardLimitReachedRetrievedKey,
                        Resources.LicenseTitleHardLimitReached,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.LicenseLearnMore, YesId, false, true);
                    messageBox.AddButton(Resources.EnterADifferentKey, NoId, false, false);
                    break;
                // The only button uses id 0, the same value as CancelId, so pressing OK and
                // closing the window both map to Cancel; LicenseInvalidKey below behaves the same
                // way.
                case MessageBoxType.LicenseVersionTooLow:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseVersionTooLow,
                        Resources.LicenseTitleVersionTooLow,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, 0, false, true);
                    break;
                case MessageBoxType.LicenseInvalidKey:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseInvalidKey,
                        Resources.LicenseTitleInvalidKey,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, 0, false, true);
                    break;
                case MessageBoxType.LicenseInvalidKeyRetrievedKey:

                    messageBox = new CustomMessageBox(
                        Resources.LicenseInvalidKeyRetrievedKey,
                        Resources.LicenseTitleInvalidKey,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.LicenseLearnMore, YesId, false, true);
                    messageBox.AddButton(Resources.EnterADifferentKey, NoId, false, false);
                    break;
                // Three buttons with three distinct results: OK is default with id 0 and maps to
                // Cancel, offline activation maps to Yes, and learn-more maps to No. Closing the
                // window also gives Cancel, indistinguishable from OK.
                case MessageBoxType.LicenseHostUnreachable:
                    messageBox = new CustomMessageBox(
                        Resources.LicenseHostUnreachable,
                        Resources.LicenseTitleHostUnreachable,
                        null,
                        CustomMessageBoxIconType.Alert,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, 0, false, true);
                    messageBox.AddButton(Resources.LicenseOfflineActivation, YesId, false, false);
                    messageBox.AddButton(Resources.LicenseLearnMore, NoId, false, false);
                    break;
                // The resource string is passed to string.Format with the product name literal as
                // its only argument, so a format item in the text beyond index 0 would throw
                // FormatException here.
                case MessageBoxType.LicenseSaveAsError:
                    string licenseSaveAsError = string.Format(Resources.IDS_License_Save_As_Error, "Snagit");
                    messageBox = new CustomMessageBox(
                        licenseSaveAsError,
                        Resources.IDS_License_Save_As,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                // The product name literal serves as the title. Continue is the default button
                // with id 0 and therefore maps to Cancel, while Exit maps to Yes, so Yes here
                // means leaving the activation flow.
                case MessageBoxType.LicenseOfflineActivationCancelConfirmation:
                    string offlineActivationCancelHeader = string.Format(
                        Resources.IDS_License_Offline_Activation_Cancel_Confirmation, "Snagit");

                    messageBox = new CustomMessageBox(
                        offlineActivationCancelHeader,
                        "Snagit",
                        null,
                        CustomMessageBoxIconType.Information,
                        null);

                    messageBox.AddButton(Resources.IDS_License_Continue, 0, false, true);
                    messageBox.AddButton(Resources.IDS_License_Exit, YesId, false, false);
                    break;
                // Both message and header are formatted with the product name; Deactivate is
                // default YesId and Cancel uses id 0, so choosing Cancel is indistinguishable from
                // closing the window.
                case MessageBoxType.LicenseDeactivationConfirmation:
                    string deactivateContent = string.Format(
                        Resources.IDS_License_Deactivation_Confirmation,
                        "Snagit");

                    string deactivateHeader = string.Format(
                        Resources.IDS_License_Deactivate_Header, "Snagit");

                    messageBox = new CustomMessageBox(
                        deactivateContent,
                        deactivateHeader,
                        null,
                        CustomMessageBoxIconType.Information,
                        null);

                    messageBox.AddButton(Resources.IDS_License_Deactivate, YesId, false, true);
                    messageBox.AddButton(Resources.Cancel, 0, false, false);
                    break;
                // A single OK button with YesId and the default flag, built by hand instead of
                // through the builder; the result matches a builder dialog with the Information
                // icon.
                case MessageBoxType.LicenseDeactivateShutdown:
                    string deactivateShutdown = string.Format(
                        Resources.IDS_License_Deactivate_Shutdown,
                        "Snagit");

                    string deactivateTitle = "Snagit";
                    messageBox = new CustomMessageBox(
                        deactivateShutdown,
                        deactivateTitle,
                        null,
                        CustomMessageBoxIconType.Information,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                // The title is a fixed literal rather than a resource, so it is not localized
                // along with the message text.
                case MessageBoxType.PassiveLicenseInvalidTrialExpired:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.PassiveLicenseInvalidTrialExpired, "Snagit"),
                        "Snagit 24",
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                // OK is added with only a label and an id, so its cancel and default flags come
                // from AddButton's own parameter defaults; pressing it still returns Yes.
                case MessageBoxType.LicenseDenylistedWhileRunning:
                    string deniedMessage = string.Format(
                        Resources.IDS_License_Denylisted_While_Running,
                        "Snagit");

                    string deniedTitle = "Snagit";

                    messageBox = new CustomMessageBox(
                        deniedMessage,
                        deniedTitle,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId);
                    break;
                case MessageBoxType.LicenseMetadataUnsupported:
                    messageBox = BuildSingleButtonDialog(
                        Resources.LicenseMetadataUnsupported,
                        Resources.LicenseTitleMetadataUnsupported,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // The builder's single button keeps YesId even though its label asks for a
                // different key, so choosing it returns Yes.
                case MessageBoxType.LicenseMetadataUnsupportedRetrievedKey:
                    messageBox = BuildSingleButtonDialog(
                        Resources.LicenseMetadataUnsupportedRetrievedKey,
                        Resources.LicenseTitleMetadataUnsupported,
                        Resources.EnterADifferentKey,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.LicenseTrialResetFailure:
                    messageBox = BuildSingleButtonDialog(
                        Resources.UnableToResetTrial,
                        Resources.EditorProductName,
                        Resources.ButtonOk);
                    break;
                // Message formatted with the product name, title read straight from resources; a
                // single default OK button returns Yes.
                case MessageBoxType.LicenseInvalidSystemClock:
                    string invalidClockMessage = string.Format(
                        Resources.IDS_License_Invalid_System_Clock,
                        "Snagit");

                    string invalidClockTitle = Resources.IDS_License_Title_Invalid_System_Clock;
                    messageBox = new CustomMessageBox(
                        invalidClockMessage,
                        invalidClockTitle,
                        null,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                case MessageBoxType.LicenseRequestFailed:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.LicenseRequestFailed, "Snagit"),
                        Resources.LicenseTitleRequestFailed,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // The single button carries a contact label instead of OK but still returns Yes
                // through the builder's id.
                case MessageBoxType.LicensingUnableToStart:
                    messageBox = BuildSingleButtonDialog(
                        Resources.LicensingUnableToStart,
                        Resources.IDS_ERROR_TITLE,
                        Resources.LicensingUnableToStartContact,
                        CustomMessageBoxIconType.Alert);
                    break;
                // Printer setup and enumeration failures are all builder dialogs under the generic
                // error title; only the message and the Alert, Information or Error icon vary
                // between them.
                case MessageBoxType.PrinterNeedsAdminToInstall:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorPrinterNeedsAdminToInstall,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.UnableToFindPrinterInstaller:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorUnableToFindPrinterInstaller,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.UnableToDisplayPrinterProps:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorUnableToDisplayPrinterProps,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.SpecifyPrinterName:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorMustPickPrinterName,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.InvalidPrinterName:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorInvalidPrinterName,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.PrinterCaptureNotAvailable:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorPrinterCaptureNotAvailable,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.SnagitPrinterTip:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorSnagitPrinterTip,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.EnumPrintersFailed:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorEnumPrintersFailed,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.LocalAllocFailed:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorLocalAllocFailed,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.NoPrintersExceptSnagit:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorNoPrintersExceptSnagit,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.NoPrinters:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorNoPrinters,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.InvalidScale:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorInvalidScale,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                // The recorder-engine failures below share one layout: builder dialog, generic
                // error title, Error icon and a single Yes button; only the message resource
                // differs from case to case.
                case MessageBoxType.VfiSnagitExpired:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiSnagitExpired,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiEngineBusy:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiBusy,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiVideoCaptureSetup:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiVideoCaptureSetup,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiInitRecorderFailed:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiRecorderInitFailure,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiInitEncoderFailed:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiEncoderInitFailure,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiFailedStarting:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiStarting,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiFailedPausing:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiPausing,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiFailedResuming:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiResuming,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiFailedStopping:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiStopping,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiDiskSpaceLow:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiLowDiskSpace,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiInvalidRecordingRect:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiInvalidRecordingRect,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiSystemAudioNotAvailable:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiSystemAudioNotAvailable,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiSystemAudioSetupFailed:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiSystemAudioSetupFailed,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiNoWebcamSamples:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiNoWebcamSamples,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiNoScreenSamples:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiMissingScreenSamples,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiNoAudioSamples:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiMissingAudioSamples,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiAudioDeviceAccessDenied:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiDeviceAudioAccessDenied,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiMfAudioWriteFailed:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiMfAudioWriteFailed,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiSnagitDied:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiSnagitDied,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiUnknownError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiUnknown,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiRecorderThrownCode:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiRecorderThrownCode,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case MessageBoxType.VfiEncoderThrownCode:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorVfiEncoderThrownCode,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // Batch conversion failures reuse the builder with an Information icon and the
                // generic error title.
                case MessageBoxType.BatchConvertBufferOverflow:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorBatchConvertBufferOverflow,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.BatchConvertInvalidFilename:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorBatchConvertInvalidFilename,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.BatchConvertSubclassFail:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorBatchConvertSubclassFail,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                // The body and title come through the dynamic-resource wrapper by key. The default
                // button is NoId, so Enter chooses the first save-as option and returns No, while
                // the other option returns Yes.
                case MessageBoxType.SaveWarningInvalidFileFormat:
                    string incompatibleFileFormatText =
                        _resources.GetResource("WarningIncompatibleFileFormatBody", Resources.WarningIncompatibleFileFormatBody);

                    string incompatibleFileFormatTitle =
                        _resources.GetResource("WarningIncompatibleFileFormatTitle", Resources.WarningIncompatibleFileFormatTitle);

                    messageBox = new CustomMessageBox(
                        incompatibleFileFormatText,
                        incompatibleFileFormatTitle,
                        null,
                        CustomMessageBoxIconType.Alert,
                        null);

                    messageBox.AddButton(Resources.WarningIncompatibleFileFormatOptionSaveAsSnagx, NoId, false, true);
                    messageBox.AddButton(Resources.WarningIncompatibleFileFormatOptionSaveAsSnag, YesId, false, false);

                    // The command closes over this factory, so the redirect service is resolved
                    // through the Lazy the first time the help link runs and then reused by every
                    // later dialog.
                    messageBox.RedirectCommmand = new RelayCommand(() =>
                    {
                        _lazyRedirect.Value.LaunchHelpRedirect(Redirects.HelpSnagIncompatibleSave);
                    });

                    break;
                // Open-file is default YesId and Cancel uses CancelId with the cancel flag, so
                // Escape, the Cancel button and closing the window all return Cancel and no No
                // result is possible.
                case MessageBoxType.LoadMacIncompatibleFile:
                    string incompatibleMacFileBodyText =
                        _resources.GetResource("WarningIncompatibleMacFileBodyText", Resources.WarningIncompatibleMacFileBodyText);

                    messageBox = new CustomMessageBox(
                        incompatibleMacFileBodyText,
                        "Snagit",
                        null,
                        CustomMessageBoxIconType.Alert,
                        null);

                    messageBox.AddButton(Resources.WarningIncompatibleMacFileOpenFile, YesId, false, true);
                    messageBox.AddButton(Resources.Cancel, CancelId, true);

                    messageBox.RedirectCommmand = new RelayCommand(() =>
                    {
                        _lazyRedirect.Value.LaunchHelpRedirect(Redirects.HelpSnagIncompatibleSave);
                    });

                    break;
                // Same layout and help redirect as LoadMacIncompatibleFile; only the body text,
                // looked up through the wrapper by its own key, differs.
                case MessageBoxType.LoadMacBezierCurve:
                    string macBezierCurveBodyText =
                        _resources.GetResource("WarningMacBezierCurveBodyText", Resources.WarningMacBezierCurveBodyText);

                    messageBox = new CustomMessageBox(
                        macBezierCurveBodyText,
                        "Snagit",
                        null,
                        CustomMessageBoxIconType.Alert,
                        null);

                    messageBox.AddButton(Resources.WarningIncompatibleMacFileOpenFile, YesId, false, true);
                    messageBox.AddButton(Resources.Cancel, CancelId, true);

                    messageBox.RedirectCommmand = new RelayCommand(() =>
                    {
                        _lazyRedirect.Value.LaunchHelpRedirect(Redirects.HelpSnagIncompatibleSave);
                    });

                    break;
                // The Cancel button is NoId and has no cancel flag, so clicking it returns No,
                // while pressing Escape or closing the window returns Cancel.
                case MessageBoxType.MoveLibraryPrompt:
                    messageBox = new CustomMessageBox(
                        Resources.MoveLibraryPromptText,
                        Resources.SnagitLibraryDialogTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.MoveLibraryButtonText, YesId, false, true);
                    messageBox.AddButton(Resources.Cancel, NoId, false, false);
                    break;
                // The third constructor argument carries the header text here; the single default
                // OK button returns Yes.
                case MessageBoxType.FailedToCreateLibraryLocation:
                    messageBox = new CustomMessageBox(
                        Resources.LibraryLocationErrorBodyText,
                        Resources.SnagitLibraryDialogTitle,
                        Resources.LibraryLocationErrorHeaderText,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                case MessageBoxType.FailedToRestoreSnagArchive:
                    messageBox = new CustomMessageBox(
                        Resources.LibraryRestoreErrorBodyText,
                        Resources.SnagitLibraryDialogTitle,
                        Resources.LibraryRestoreErrorHeaderText,
                        CustomMessageBoxIconType.Alert,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                // Three-argument constructor with header text, so no icon argument is given; a
                // single default OK button returns Yes.
                case MessageBoxType.RestoreSnagArchiveSuccess:
                    messageBox = new CustomMessageBox(
                        Resources.RestoreCompleteBodyText,
                        Resources.SnagitLibraryDialogTitle,
                        Resources.RestoreCompleteHeaderText);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                // Import-backup is the default YesId; Cancel is cancel-flagged NoId, so the
                // restore should run only on Yes.
                case MessageBoxType.RestoreSnagArchiveConfirmation:
                    messageBox = new CustomMessageBox(
                        Resources.ConfirmLibraryRestoreBodyText,
                        Resources.SnagitLibraryDialogTitle,
                        Resources.ConfirmLibraryRestoreHeaderText);

                    messageBox.AddButton(Resources.ImportBackupText, YesId, false, true);
                    messageBox.AddButton(Resources.Cancel, NoId, true, false);
                    break;
                // Cancel is both cancel- and default-flagged with NoId, so Enter and Escape both
                // return No; the restart button, added with only a label and id, returns Yes only
                // when clicked.
                case MessageBoxType.RestartConfirmation:
                    messageBox = new CustomMessageBox(
                        Resources.LanguageRestartMessage,
                        Resources.LanguageRestartMessageTitle);

                    messageBox.AddButton(Resources.RestartNowText, YesId);
                    messageBox.AddButton(Resources.Cancel, NoId, true, true);
                    break;
                // The only kind that sets DontShowAgainCheckText, and only when the caller asks
                // for the checkbox; the enable flag itself is applied to every dialog after the
                // switch.
                case MessageBoxType.SaveAsMultipage:
                    messageBox = new CustomMessageBox(
                        Resources.SaveAsMultipageMessage,
                        Resources.EditorProductName,
                        null,
                        CustomMessageBoxIconType.Information);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);

                    if (showDontShowAgainCheckBox) 
                    {
                        messageBox.DontShowAgainCheckText = Resources.DontShowAgain;
                    }

                    break;
                case MessageBoxType.SaveWebpFileDimensionError:
                    messageBox = new CustomMessageBox(
                        Resources.SaveWebpFileDimensionErrorBodyText,
                        Resources.SnagitEditorWindowTitle,
                        Resources.SaveWebpFileDimensionErrorHeaderText,
                        CustomMessageBoxIconType.Error,
                        null);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    break;
                case MessageBoxType.FeatureDisabled:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorFeatureDisabled,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.FileNameTooLong:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorFileNameTooLong,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case MessageBoxType.MustPickDestFolder:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorMustPickDestFolder,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.DuplicateHotkey:
                    messageBox = BuildSingleButtonDialog(
                        Resources.ErrorDuplicateHotkey,
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.AboutDialogCredits:
                    messageBox = BuildSingleButtonDialog(
                        Resources.AboutCreditsBody,
                        Resources.AboutCreditsTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                // No is not cancel-flagged, so clicking No returns No and closing the window
                // returns Cancel; callers should close pinned items only on Yes.
                case MessageBoxType.CloseAllPinnedItems:
                    messageBox = new CustomMessageBox(
                        Resources.CloseAllPinnedItemsBody,
                        Resources.CloseAllPinnedItemsTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.ButtonYes, YesId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, NoId, false, false);
                    break;
                // The complete-setup button is both cancel- and default-flagged with YesId, so
                // Enter and Escape both answer Yes; exit returns No only when clicked.
                case MessageBoxType.TrialSetupCancelled:
                    messageBox = new CustomMessageBox(
                        Resources.TrialSetupCancelledBody,
                        Resources.TrialSetupCancelledTitle);

                    messageBox.AddButton(Resources.TrialSetupCancelledCompleteSetupButtonText, YesId, true, true);
                    messageBox.AddButton(Resources.ExitSnagitButtonText, NoId);
                    break;
                // Three outcomes: recover returns Yes, delete returns No, and ask-later uses
                // CancelId with the cancel flag, so choosing ask-later is indistinguishable from
                // closing the window.
                case MessageBoxType.RecoverVideos:
                    messageBox = new CustomMessageBox(
                        Resources.RecoverVideoMessage,
                        Resources.RecoverVideoTitle,
                        Resources.RecoverVideoHeader);

                    messageBox.AddButton(Resources.RecoverVideoRecoverButton, YesId, false, true);
                    messageBox.AddButton(Resources.DeleteHotKeyText, NoId);
                    messageBox.AddButton(Resources.LibraryConvertAskLater, CancelId, true);
                    break;
                // Delete is default YesId; try-again uses CancelId with the cancel flag, so
                // retrying and closing the window both return Cancel. A help link is attached
                // through the lazy redirect.
                case MessageBoxType.RecoveryFailed:
                    messageBox = new CustomMessageBox(
                        Resources.RecoverVideoFailedMessage,
                        Resources.RecoverVideoFailedTitle);

                    messageBox.AddButton(Resources.RecoverVideoFailedDelete, YesId, false, true);
                    messageBox.AddButton(Resources.RecoverVideoFailedTryAgain, CancelId, true);

                    messageBox.RedirectCommmand = new RelayCommand(() =>
                    {
                        _lazyRedirect.Value.LaunchHelpRedirect(Redirects.HelpRecoverVideo);
                    });
                    break;
                case MessageBoxType.WaitForUploadInProgress:
                    messageBox = BuildSingleButtonDialog(
                        Resources.HelpUploadInProgress,
                        Resources.SnagitEditorWindowTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case MessageBoxType.CombineVideosError:
                    messageBox = BuildSingleButtonDialog(
                        Resources.CombineVideosErrorMessage,
                        Resources.CombineVideosError,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // The formatted heading is passed as the third argument, with the message and
                // window title also formatted with the product name. OK is default Yes and the
                // release-notes button is cancel-flagged No.
                case MessageBoxType.UpdaterUnableToInstall:
                    string updateUnableTitle = string.Format(
                        Resources.UpdaterInstallFailedHeading,
                        "Snagit");
                    
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.UpdaterInstallFailedDetails, "Snagit"),
                        string.Format(Resources.UpdaterWindowTitle, "Snagit"),
                        updateUnableTitle,
                        CustomMessageBoxIconType.Error);

                    messageBox.AddButton(Resources.ButtonOk, YesId, false, true);
                    messageBox.AddButton(Resources.UpdaterWindowReleaseNotesLearnMoreButton, NoId, true, false);
                    break;
                // The only kind that uses the Success icon; a single default close button returns
                // Yes.
                case MessageBoxType.UpdaterUpToDate:
                    string upToDateTitle = string.Format(
                        Resources.UpdaterUpToDateHeader, "Snagit");

                    messageBox = new CustomMessageBox(
                        string.Format(Resources.UpdaterUpToDateBody, "Snagit"),
                        string.Format(Resources.UpdaterWindowTitle, "Snagit"),
                        upToDateTitle,
                        CustomMessageBoxIconType.Success,
                        null);

                    messageBox.AddButton(Resources.CloseButtonText, YesId, false, true);
                    break;
            }

            // We will get a button result of 0 if the dialog was closed without selecting a button.
            uint result = 0;

            // A null box means the switch had no case for the kind; showing is skipped and the
            // default id of 0 maps to Cancel.
            if (messageBox != null)
            {
                // Applied to every built dialog from the parameter, not only to SaveAsMultipage,
                // which is the only case that also sets the checkbox text.
                messageBox.EnableDontShowAgainCheck = showDontShowAgainCheckBox;

                if (buttonSelectedEventHandler != null)
                {
                    // Subscribed through WeakEventManager by event name, so the dialog does not
                    // keep the caller's handler alive; it has to be attached before ShowDialog,
                    // because ShowDialog blocks until the dialog closes.
                    WeakEventManager<CustomMessageBox, CustomMessageBoxEventArgs>.AddHandler(
                        messageBox,
                        nameof(CustomMessageBox.ButtonSelected),
                        buttonSelectedEventHandler);
                }

                // ShowDialog blocks until the window closes and returns the id of the chosen
                // button, or 0 when none was chosen.
                result = messageBox.ShowDialog();
            }

            // For example, in RecoverVideos the delete button returns 2 and maps to No, the
            // ask-later button returns 0 and maps to Cancel, and any id other than 1 or 2 also
            // lands on Cancel.
            var response = result switch
            {
                YesId => MessageBoxResponse.Yes,
                NoId => MessageBoxResponse.No,
                _ => MessageBoxResponse.Cancel
            };

            // DontShowAgain is true only when the caller asked for the checkbox and the box was
            // ticked; with no dialog the null-conditional comparison yields false.
            return new ShowMessageResult
            {
                MessageBoxResponse = response,
                DontShowAgain = showDontShowAgainCheckBox && messageBox?.DontShowAgainChecked == true
            };
        }

        /// <summary>
        /// Wraps the single string in a one-element list, which is enough for every contextual kind
        /// that reads only the first entry.
        /// </summary>
        public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType messageBoxType, string data)
        {
            return ShowContextualMessageBox(messageBoxType, new List<string> { data });
        }

        /// <summary>
        /// Follows the same hop, switch, show and map sequence as ShowMessageBox, but takes no
        /// handler and no checkbox option, so DontShowAgain is always false. Which entries of data
        /// are read depends on the kind.
        /// </summary>
        public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType messageBoxType, List<string> data)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                return dispatcher.Invoke(() => ShowContextualMessageBox(messageBoxType, data));
            }

            CustomMessageBox messageBox = null;

            switch (messageBoxType)
            {
                // First() throws InvalidOperationException on an empty list and
                // ArgumentNullException on a null list, and every case that formats data.First()
                // shares that precondition.
                case ContextualMessageBoxType.InvalidProfileFile:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.ErrorInvalidProfileFile, data.First()),
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case ContextualMessageBoxType.InvalidPresetFile:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.PresetImportErrorMessage, data.First()),
                        Resources.PresetImportErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                // The first entry becomes the message text directly without formatting, and no
                // icon argument is passed, so the builder's None icon applies.
                case ContextualMessageBoxType.PluginOutputError:
                    messageBox = BuildSingleButtonDialog(data.First(),
                        Resources.ShareFailedErrorDialogTitle,
                        Resources.ButtonOk);
                    break;
                // The first entry is formatted into both the message and the title; Yes is default
                // and No is cancel-flagged.
                case ContextualMessageBoxType.PluginNotSigned:
                {
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.OutputInstallErrorNotSigned, data.First()),
                        string.Format(Resources.OutputInstallErrorNotSignedTitle, data.First()));

                    messageBox.AddButton(Resources.ButtonYes, YesId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, NoId, true, false);
                    break;
                }
                case ContextualMessageBoxType.UnableToDownloadAsset:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.UnableToDownloadAssetMsg, data.First()),
                        Resources.UnableToDownloadAssetTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case ContextualMessageBoxType.ProblemInstallingTemplate:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.TemplateImportErrorMessage, data.First()),
                        Resources.TemplateImportErrorTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                case ContextualMessageBoxType.UnsupportedTemplateObjectType:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.ErrorDisplayingTemplateMessage, data.First()),
                        Resources.CreateImageFromTemplateDialogTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                // The six incompatible-template cases pass the first entry as format argument 0
                // and a fixed product literal as argument 1; they differ only in the message
                // resource used.
                case ContextualMessageBoxType.IncompatibleTemplateMinor:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(
                            Resources.IncompatibleTemplateInstallMinorMessage,
                            data.First(),
                            "Snagit 2024"),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case ContextualMessageBoxType.IncompatibleButUsableTemplateMinor:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(
                            Resources.IncompatibleButUsableTemplateInstallMinorMessage,
                            data.First(),
                            "Snagit 2024"),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case ContextualMessageBoxType.IncompatibleTemplateMajor:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(
                            Resources.IncompatibleTemplateInstallMajorMessage,
                            data.First(),
                            "Snagit 2024"),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case ContextualMessageBoxType.IncompatibleTemplatesMinor:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(
                            Resources.IncompatibleTemplatesInstallMinorMessage,
                            data.First(),
                            "Snagit 2024"),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case ContextualMessageBoxType.IncompatibleButUsableTemplatesMinor:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(
                            Resources.IncompatibleButUsableTemplatesInstallMinorMessage,
                            data.First(),
                            "Snagit 2024"),
                       Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case ContextualMessageBoxType.IncompatibleTemplatesMajor:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(
                            Resources.IncompatibleTemplatesInstallMajorMessage,
                            data.First(),
                            "Snagit 2024"),
                        Resources.IncompatibleTemplateInstallTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                // A null title is passed through the builder unchanged, and the icon defaults to
                // None.
                case ContextualMessageBoxType.UnableToChangeStampFolder:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.StampFolderError, data.First()),
                        null,
                        Resources.ButtonOk);
                    break;
                case ContextualMessageBoxType.DeleteThemeConfirmation:
                {
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.ToolThemeDeleteConfirmationMsg, data.First()),
                        Resources.DeleteFileDialogTitle);

                    // No is both the cancel and the default button, so Escape or Enter keeps the
                    // theme.
                    messageBox.AddButton(Resources.DeleteFileDialogYes, YesId, false);
                    messageBox.AddButton(Resources.DeleteFileDialogNo, NoId, true, true);
                    break;
                }
                // Export is default YesId; cancel is cancel-flagged NoId and takes AddButton's
                // default for the last flag.
                case ContextualMessageBoxType.ThemeFontCopyrightCheck:
                {
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.ThemeFontsCopyrightWarningMessage, data.First()),
                        Resources.ThemeFontsCopyrightWarningTitle,
                        null,
                        CustomMessageBoxIconType.Information,
                        null);

                    messageBox.AddButton(Resources.ExportText, YesId, false, true);
                    messageBox.AddButton(Resources.CancelButtonText, NoId, true);
                    break;
                }
                // The argument order is the product name first and the caller's entry second,
                // which is the reverse of the template cases; the title is a fixed literal.
                case ContextualMessageBoxType.PassiveLicenseInvalidTrialRemaining:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.PassiveLicenseInvalidTrialRemaining, "Snagit", data.First()),
                        "Snagit 24",
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);
                    break;
                case ContextualMessageBoxType.InvalidPrinterNameLength:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.ErrorInvalidPrinterNameLength, data.First()),
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Information);
                    break;
                case ContextualMessageBoxType.VfiUnknownErrorWithErrorCode:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.ErrorVfiUnknownWithErrorCode, data.First()),
                        Resources.IDS_ERROR_TITLE,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Error);
                    break;
                // No is not cancel-flagged, so clicking No returns No, while Escape or closing
                // returns Cancel.
                case ContextualMessageBoxType.SaveImagePrompt:
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.SaveImagePrompt, data.First()),
                        Resources.SnagitEditorWindowTitle);

                    messageBox.AddButton(Resources.ButtonYes, YesId, false, true);
                    messageBox.AddButton(Resources.ButtonNo, NoId, false, false);
                    break;
                // The builder's result is extended after construction with a help redirect, which
                // shows that single-button dialogs can take a RedirectCommmand like hand-built
                // ones.
                case ContextualMessageBoxType.FailedToLoadDatastoreForConversion:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.ErrorConversionDatastoreFailedToOpen, data.First()),
                        Resources.SnagitEditorWindowTitle,
                        Resources.ButtonOk,
                        CustomMessageBoxIconType.Alert);

                    messageBox.RedirectCommmand = new RelayCommand(() =>
                    {
                        _lazyRedirect.Value.LaunchHelpRedirect(Redirects.HelpDatastoreError);
                    });

                    break;
                // A three-way prompt: save returns Yes, discard returns No, and cancel uses
                // CancelId with the cancel flag, so cancelling and closing the window both return
                // Cancel.
                case ContextualMessageBoxType.UnsavedImagePrompt:
                    messageBox = new CustomMessageBox(
                        string.Format(Resources.UnsavedImagePrompt, data.First()),
                        Resources.UnsavedImageTitle,
                        null,
                        CustomMessageBoxIconType.Question,
                        null);

                    messageBox.AddButton(Resources.SaveButtonText, YesId, false, true);
                    messageBox.AddButton(Resources.DiscardButtonText, NoId);
                    messageBox.AddButton(Resources.CancelButtonText, CancelId, true);
                    break;
                // Indexes the list directly and needs at least two entries, otherwise
                // ArgumentOutOfRangeException is thrown; the single-string overload supplies only
                // one.
                case ContextualMessageBoxType.RecoveryFinished:
                    messageBox = BuildSingleButtonDialog(
                        string.Format(Resources.RecoverVideoCompleteMessage, data[0], data[1]),
                        Resources.RecoverVideoCompleteTitle,
                        Resources.ButtonOk);
                    break;
            }

            // We will get a button result of 0 if the dialog was closed without selecting a button.
            uint result = 0;

            // No handler or checkbox is configured here, so a built box is simply shown.
            if (messageBox != null)
            {
                result = messageBox.ShowDialog();
            }

            var response = result switch
            {
                YesId => MessageBoxResponse.Yes,
                NoId => MessageBoxResponse.No,
                _ => MessageBoxResponse.Cancel
            };

            return new ShowMessageResult
            {
                MessageBoxResponse = response,
                DontShowAgain = false
            };
        }

        /// <summary>
        /// Runs on the calling thread with no dispatcher hop and returns the raw id without
        /// mapping, so the caller-chosen ids are returned as they are. Buttons are added in list
        /// order with each ButtonInfo's own cancel and default flags.
        /// </summary>
        public uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showDontShowAgainCheckBox, out bool dontShowAgainChecked)
        {
            var messageBox = new CustomMessageBox(message, title);
            foreach (var button in buttons)
            {
                messageBox.AddButton(button.Text, button.Id, button.IsCancel, button.IsDefault);
            }

            messageBox.EnableDontShowAgainCheck = showDontShowAgainCheckBox;

            // The flag stays true for exactly the span of the modal call, so
            // GetIsMessageBoxShowing reads true only while this dialog or ShowOkMessageBox's
            // dialog is open.
            SetIsMessageBoxShowing(true);
            uint result = messageBox.ShowDialog();
            SetIsMessageBoxShowing(false);
            // Read after the dialog closes and returned whatever showDontShowAgainCheckBox was;
            // unlike the enum overload, it is not combined with the request flag.
            dontShowAgainChecked = messageBox.DontShowAgainChecked;

            return result;
        }

        /// <summary>
        /// Gives no result back; the dispatcher hop still uses the blocking Invoke, so a worker
        /// thread waits until the user dismisses the box.
        /// </summary>
        public void ShowOkMessageBox(string message, string title, CustomMessageBoxIconType iconType)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => ShowOkMessageBox(message, title, iconType));
                return;
            }

            // A null or empty title is replaced with the generic error title before the dialog is
            // built.
            if (string.IsNullOrEmpty(title))
            {
                title = Resources.IDS_ERROR_TITLE;
            }

            var messageBox = BuildSingleButtonDialog(
                message,
                title,
                Resources.ButtonOk,
                iconType);

            SetIsMessageBoxShowing(true);
            messageBox.ShowDialog();
            SetIsMessageBoxShowing(false);
        }

        /// <summary>
        /// Returns the flag without synchronization; it reflects only the dialogs opened through
        /// this class's raw-text paths.
        /// </summary>
        public bool GetIsMessageBoxShowing()
        {
            return _isMessageBoxShowing;
        }

        /// <summary>
        /// Public, so callers outside this class can also raise or clear the flag, for example
        /// around dialogs this factory does not show.
        /// </summary>
        public void SetIsMessageBoxShowing(bool isMessageBoxShowing)
        {
            _isMessageBoxShowing = isMessageBoxShowing;
        }

        /// <summary>
        /// Builds a single button dialog with the given message, title, and button text.
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="title">The title to display</param>
        /// <param name="buttonText">The text to display in the button</param>
        /// <returns>The dialog.</returns>
        private static CustomMessageBox BuildSingleButtonDialog(
            string message,
            string title,
            string buttonText,
            CustomMessageBoxIconType iconType = CustomMessageBoxIconType.None)
        {
            // Passes null as the third argument and the icon, which defaults to None; the single
            // button uses YesId, is not cancel-flagged and is the default, so clicking it returns
            // Yes and closing the window returns Cancel.
            var messageBox = new CustomMessageBox(message, title, null, iconType);
            messageBox.AddButton(buttonText, YesId, false, true);
            return messageBox;
        }
    }
}
