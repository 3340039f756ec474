/*
 * Defines every message box the program can raise as one enum member. Each member carries a
 * MessageBoxDescription attribute that holds an optional MessageBoxCategory and one to six
 * strings. The enum has no text or logic of its own. The attribute receives the category and
 * strings and decides what each string position means. Members are grouped in blocks by category,
 * with a run of members that have no category near the end.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// No member sets an explicit value, so each takes its position from zero in declaration order:
    /// FailedToStartTimedCapture is 0, EmptyCapture is 1, and so on. Inserting, removing or
    /// reordering a member shifts the number of every member after it, so code that stores or
    /// compares these as integers would get a different box. Appending after UpdaterUpToDate keeps
    /// every existing number.
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// Every member in the Capture block passes the category and exactly one string. Moving a
        /// member to another block of the file does not change its category; only the first
        /// attribute argument does.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorFailedToStartTimedCapture")]
        FailedToStartTimedCapture,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorEmptyCapture")]
        EmptyCapture,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorCaptureFileDoesNotExist")]
        CaptureFileDoesNotExist,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorUnableToSaveTempFile")]
        UnableToSaveTempFile,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorPresetImport")]
        PresetImportError,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorOneShotTimer")]
        FailedToSetOneShotTimer,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorClipboardChainStarted")]
        ClipboardChainStarted,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorSendingToClipboardWithClipboardChainEnabled")]
        SendingToClipboardWithClipboardChainEnabled,
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorTextCaptureProfileImported")]
        TextCaptureProfileImported,

        /// <summary>
        /// Both Simplify members pass a second string after the first, unlike the single-string
        /// entries above. The attribute gives meaning to each position, so keep the order of the
        /// arguments when editing.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Simplify, "SimplifyTurnOffWarningMessage", "SimplifyTurnOffButton")]
        ChangeSimplifyModeConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Simplify, "SimplifyDetailChgWarningMessage", "SimplifyDetailChgConfirmButton")]
        ChangeSimplifyDetailConfirmation,

        /// <summary>
        /// The Plugin block has six entries, each with one string. The two Incompatible members
        /// differ only in which string they pass, so callers tell the two cases apart by the member
        /// they pick.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorOldPlugin")]
        OldPlugin,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorInvalid")]
        InvalidPlugin,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorIncompatibleSnagitNewer")]
        IncompatiblePluginSnagitIsNewer,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorIncompatiblePluginNewer")]
        IncompatiblePluginPluginIsNewer,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorFolderPermissions")]
        NoPermissionToInstallPlugin,
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputUpdateError")]
        PluginUpdateError,

        /// <summary>
        /// DiscardTranslationConfirmation passes a single string, just like the three error entries
        /// after it. Nothing in the attribute arguments marks it as a question rather than an
        /// error, apart from its name.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Translation, "DiscardTranslationReviewMessage")]
        DiscardTranslationConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Translation, "ImportedDataInvalid")]
        InvalidTranslationData,
        [MessageBoxDescription(MessageBoxCategory.Translation, "XliffMustBeVersion1pt2")]
        UnsupportedXliffVersion,
        [MessageBoxDescription(MessageBoxCategory.Translation, "SomeXliffTargetLanguagesMissing")]
        TargetLanguagesMissing,

        /// <summary>
        /// Strings are passed as literal text with no compile-time check against anything. A
        /// misspelled string here compiles and only shows up when the string is used.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_VIDEO_DISABLED")]
        VideoDisabled,
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_NEED_VIDEO_PACK_MESSAGE")]
        VideoMediaPackNotInstalled,
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_PANORAMIC_DISABLED")]
        PanoramicDisabled,
        [MessageBoxDescription(MessageBoxCategory.Recording, "WebcamBusyError")]
        CameraBusyError,
        [MessageBoxDescription(MessageBoxCategory.Recording, "IDS_RECORDER_UI_CONFIRM_CAMERA_ERROR")]
        CameraRemovedError,

        /// <summary>
        /// AssetStore and, just below, Stamp each hold a single member. The category must still be
        /// passed explicitly, because the attribute form without a category, used further down,
        /// leaves it out.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.AssetStore, "UnableToStartAssetDownload")]
        UnableToStartDownload,

        [MessageBoxDescription(MessageBoxCategory.Stamp, "StampDeleteError")]
        UnableToDeleteStamps,

        /// <summary>
        /// ErrorAccessingFilesystem, at the end of this block, sits under Theme, and its string
        /// equals its member name. The member name and the string are independent, so renaming one
        /// does not rename the other.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Theme, "ToolThemeOverwritePromptMsg")]
        ThemeOverwritePrompt,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ResetToDefaultQuickEffectsBody")]
        ResetQuickEffectsConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ResetDefaultStylesMessage")]
        ResetDefaultQuickStylesConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ResetImportedStylesMessage")]
        ResetImportedQuickStylesConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "RestoreCustomStylesMessage")]
        RestoreCustomQuickStylesConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Theme, "EditCreateThemeNameCollisionMessage")]
        ThemeNameAlreadyExists,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ToolThemeInvalidFileMessage")]
        InvalidThemeFile,
        [MessageBoxDescription(MessageBoxCategory.Theme, "ErrorAccessingFilesystem")]
        ErrorAccessingFilesystem,

        /// <summary>
        /// Each OCR failure kind has its own member and string. Code reporting an OCR outcome can
        /// therefore raise a distinct box for memory, disk space, preparation, grabbing, editing
        /// and unknown failures.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrCreateTempFailed")]
        OcrFailedToPrepareDocument,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "OcrUnableMessage")]
        OcrFailedToGrabText,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrOutOfMemory")]
        OcrOutOfMemory,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrOutOfDiskSpace")]
        OcrOutOfDiskSpace,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "SnagitOcrUnknownError")]
        OcrUnknownError,
        [MessageBoxDescription(MessageBoxCategory.Ocr, "OcrUnableToEditMessage")]
        OcrFailedToEditText,

        /// <summary>
        /// LargeGifConfirmation passes two strings and CreateGifFromSelectionConfirmation passes
        /// three. The attribute accepts a varying number of strings after the category, taken in
        /// the order written.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "GIFTooLargeWarningMessage", "GIFTooLargeContinue")]
        LargeGifConfirmation,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "GifUseSelectionText", "GifUseSelectionYes", "GifUseSelectionNo")]
        CreateGifFromSelectionConfirmation,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "CutEntireVideoMessage")]
        CuttingEntireVideoError,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "CutEntireAnimatedGIFMessage")]
        CuttingEntireGifError,
        [MessageBoxDescription(MessageBoxCategory.VideoEditing, "ErrorFailedToSaveFrame")]
        FailedToSaveFrame,

        /// <summary>
        /// LicenseSoftLimitReached and LicenseSoftLimitExceeded pass four strings each and share
        /// their last two. Changing one of those shared strings affects both boxes.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseSoftLimitReached", "LicenseTitleSoftLimitReached", "LicenseOpenSnagit", "LicenseLearnMore")]
        LicenseSoftLimitReached,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseSoftLimitExceeded", "LicenseTitleSoftLimitExceeded", "LicenseOpenSnagit", "LicenseLearnMore")]
        LicenseSoftLimitExceeded,
        /// <summary>
        /// The two HardLimitReached members share their second string and differ only in the first.
        /// The RetrievedKey variants of InvalidKey and MetadataUnsupported follow the same pairing
        /// with their plain counterparts.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseHardLimitReached", "LicenseTitleHardLimitReached", "LicenseLearnMore")]
        LicenseHardLimitReached,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseHardLimitReachedRetrievedKey", "LicenseTitleHardLimitReached", "LicenseLearnMore")]
        LicenseHardLimitReachedRetrievedKey,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseVersionTooLow", "LicenseTitleVersionTooLow")]
        LicenseVersionTooLow,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseInvalidKey", "LicenseTitleInvalidKey")]
        LicenseInvalidKey,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseInvalidKeyRetrievedKey", "LicenseTitleInvalidKey", "LicenseLearnMore")]
        LicenseInvalidKeyRetrievedKey,
        /// <summary>
        /// LicenseHostUnreachable passes four strings. LicenseLearnMore is the last string of six
        /// Licensing entries: both soft limit entries, both hard limit entries,
        /// LicenseInvalidKeyRetrievedKey and this one.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseHostUnreachable", "LicenseTitleHostUnreachable", "LicenseOfflineActivation", "LicenseLearnMore")]
        LicenseHostUnreachable,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Save_As_Error")]
        LicenseSaveAsError,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Offline_Activation_Cancel_Confirmation", "IDS_License_Continue")]
        LicenseOfflineActivationCancelConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Deactivation_Confirmation", "IDS_License_Deactivate_Header", "IDS_License_Deactivate")]
        LicenseDeactivationConfirmation,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Deactivate_Shutdown")]
        LicenseDeactivateShutdown,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "PassiveLicenseInvalidTrialExpired")]
        PassiveLicenseInvalidTrialExpired,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Denylisted_While_Running")]
        LicenseDenylistedWhileRunning,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseMetadataUnsupported")]
        LicenseMetadataUnsupported,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseMetadataUnsupportedRetrievedKey")]
        LicenseMetadataUnsupportedRetrievedKey,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "UnableToResetTrial")]
        LicenseTrialResetFailure,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "IDS_License_Invalid_System_Clock", "IDS_License_Title_Invalid_System_Clock")]
        LicenseInvalidSystemClock,
        /// <summary>
        /// The attribute receives the strings by position, whatever their names suggest. Swapping
        /// the two strings here changes which position each one fills.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicenseTitleRequestFailed", "LicenseRequestFailed")]
        LicenseRequestFailed,
        [MessageBoxDescription(MessageBoxCategory.Licensing, "LicensingUnableToStart")]
        LicensingUnableToStart,

        /// <summary>
        /// The Printer block holds twelve single-string entries. NoPrinters and the member before
        /// it are separate, so the two printer-list cases can raise different boxes.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorPrinterNeedsAdminToInstall")]
        PrinterNeedsAdminToInstall,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorUnableToFindPrinterInstaller")]
        UnableToFindPrinterInstaller,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorUnableToDisplayPrinterProps")]
        UnableToDisplayPrinterProps,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorMustPickPrinterName")]
        SpecifyPrinterName,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorInvalidPrinterName")]
        InvalidPrinterName,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorPrinterCaptureNotAvailable")]
        PrinterCaptureNotAvailable,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorSnagitPrinterTip")]
        SnagitPrinterTip,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorEnumPrintersFailed")]
        EnumPrintersFailed,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorLocalAllocFailed")]
        LocalAllocFailed,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorNoPrintersExceptSnagit")]
        NoPrintersExceptSnagit,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorNoPrinters")]
        NoPrinters,
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorInvalidScale")]
        InvalidScale,

        /// <summary>
        /// VideoFromImages is the largest block, with twenty-two members that each pass one string.
        /// Every member name here starts with Vfi and every string with ErrorVfi.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSnagitExpired")]
        VfiSnagitExpired,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiBusy")]
        VfiEngineBusy,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiVideoCaptureSetup")]
        VfiVideoCaptureSetup,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiRecorderInitFailure")]
        VfiInitRecorderFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiEncoderInitFailure")]
        VfiInitEncoderFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiStarting")]
        VfiFailedStarting,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiPausing")]
        VfiFailedPausing,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiResuming")]
        VfiFailedResuming,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiStopping")]
        VfiFailedStopping,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiLowDiskSpace")]
        VfiDiskSpaceLow,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiInvalidRecordingRect")]
        VfiInvalidRecordingRect,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSystemAudioNotAvailable")]
        VfiSystemAudioNotAvailable,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSystemAudioSetupFailed")]
        VfiSystemAudioSetupFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiNoWebcamSamples")]
        VfiNoWebcamSamples,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiMissingScreenSamples")]
        VfiNoScreenSamples,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiMissingAudioSamples")]
        VfiNoAudioSamples,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiDeviceAudioAccessDenied")]
        VfiAudioDeviceAccessDenied,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiMfAudioWriteFailed")]
        VfiMfAudioWriteFailed,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiSnagitDied")]
        VfiSnagitDied,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiUnknown")]
        VfiUnknownError,
        /// <summary>
        /// VfiRecorderThrownCode and VfiEncoderThrownCode close the VideoFromImages block. Adding a
        /// new member here rather than at the end of the enum shifts the number of every member
        /// below.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiRecorderThrownCode")]
        VfiRecorderThrownCode,
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiEncoderThrownCode")]
        VfiEncoderThrownCode,

        /// <summary>
        /// The three BatchConvert members each pass one string and follow the same naming pattern
        /// as the Capture errors.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.BatchConvert, "ErrorBatchConvertBufferOverflow")]
        BatchConvertBufferOverflow,
        [MessageBoxDescription(MessageBoxCategory.BatchConvert, "ErrorBatchConvertInvalidFilename")]
        BatchConvertInvalidFilename,
        [MessageBoxDescription(MessageBoxCategory.BatchConvert, "ErrorBatchConvertSubclassFail")]
        BatchConvertSubclassFail,

        /// <summary>
        /// SaveWarningInvalidFileFormat passes four strings. SaveAsMultipage and
        /// SaveWebpFileDimensionError both start with EditorProductName, so that string is shared
        /// and editing it changes both boxes.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Save, "WarningIncompatibleFileFormatTitle", "WarningIncompatibleFileFormatBody", "WarningIncompatibleFileFormatOptionSaveAsSnagx", "WarningIncompatibleFileFormatOptionSaveAsSnag")]
        SaveWarningInvalidFileFormat,
        [MessageBoxDescription(MessageBoxCategory.Save, "EditorProductName", "SaveAsMultipageMessage")]
        SaveAsMultipage,
        [MessageBoxDescription(MessageBoxCategory.Save, "EditorProductName", "SaveWebpFileDimensionErrorBodyText", "SaveWebpFileDimensionErrorHeaderText")]
        SaveWebpFileDimensionError,

        /// <summary>
        /// Both Load members share their second string and differ only in the first.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Load, "WarningIncompatibleMacFileBodyText", "WarningIncompatibleMacFileOpenFile")]
        LoadMacIncompatibleFile,
        [MessageBoxDescription(MessageBoxCategory.Load, "WarningMacBezierCurveBodyText", "WarningIncompatibleMacFileOpenFile")]
        LoadMacBezierCurve,

        /// <summary>
        /// MoveLibraryPrompt passes three strings. The other four Library entries pass two each, as
        /// a BodyText and HeaderText pair in that order.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Library, "MoveLibraryPromptText", "SnagitLibraryDialogTitle", "MoveLibraryButtonText")]
        MoveLibraryPrompt,
        [MessageBoxDescription(MessageBoxCategory.Library, "LibraryLocationErrorBodyText", "LibraryLocationErrorHeaderText")]
        FailedToCreateLibraryLocation,
        [MessageBoxDescription(MessageBoxCategory.Library, "LibraryRestoreErrorBodyText", "LibraryRestoreErrorHeaderText")]
        FailedToRestoreSnagArchive,
        [MessageBoxDescription(MessageBoxCategory.Library, "RestoreCompleteBodyText", "RestoreCompleteHeaderText")]
        RestoreSnagArchiveSuccess,
        [MessageBoxDescription(MessageBoxCategory.Library, "ConfirmLibraryRestoreBodyText", "ConfirmLibraryRestoreHeaderText")]
        RestoreSnagArchiveConfirmation,

        /// <summary>
        /// From here on, several members use the attribute form without a MessageBoxCategory and
        /// pass only strings. The attribute decides how an entry with no category is handled.
        /// </summary>
        [MessageBoxDescription("LanguageRestartMessage", "RestartNowText")]
        RestartConfirmation,

        [MessageBoxDescription("ErrorFeatureDisabled")]
        FeatureDisabled,
        [MessageBoxDescription("ErrorFileNameTooLong")]
        FileNameTooLong,
        [MessageBoxDescription("ErrorMustPickDestFolder")]
        MustPickDestFolder,
        [MessageBoxDescription("ErrorDuplicateHotkey")]
        DuplicateHotkey,
        /// <summary>
        /// AboutDialogCredits, CloseAllPinnedItems and TrialSetupCancelled each pass a Title string
        /// followed by a Body string, all without a category.
        /// </summary>
        [MessageBoxDescription("AboutCreditsTitle", "AboutCreditsBody")]
        AboutDialogCredits,
        [MessageBoxDescription("CloseAllPinnedItemsTitle", "CloseAllPinnedItemsBody")]
        CloseAllPinnedItems,
        [MessageBoxDescription("TrialSetupCancelledTitle", "TrialSetupCancelledBody")]
        TrialSetupCancelled,

        /// <summary>
        /// RecoverVideos passes six strings, the most of any member, so the attribute must accept
        /// that many for this line to compile. Its last two strings have names that also read as
        /// general-purpose texts.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoRecovery, "RecoverVideoTitle", "RecoverVideoHeader", "RecoverVideoMessage", "RecoverVideoRecoverButton", "LibraryConvertAskLater", "DeleteHotKeyText")]
        RecoverVideos,
        [MessageBoxDescription(MessageBoxCategory.VideoRecovery, "RecoverVideoFailedTitle", "RecoverVideoFailedMessage", "RecoverVideoFailedDelete", "RecoverVideoFailedTryAgain")]
        RecoveryFailed,

        /// <summary>
        /// WaitForUploadInProgress has no category even though it sits between two categorized
        /// blocks. Placement in the file groups nothing; only the attribute arguments do.
        /// </summary>
        [MessageBoxDescription("SnagitEditorWindowTitle", "HelpUploadInProgress")]
        WaitForUploadInProgress,

        /// <summary>
        /// CombineVideos holds a single member whose name equals its string.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.CombineVideos, "CombineVideosError")]
        CombineVideosError,

        /// <summary>
        /// Both updater members pass UpdaterWindowTitle as their first string.
        /// UpdaterUnableToInstall adds two more strings and UpdaterUpToDate adds one.
        /// </summary>
        [MessageBoxDescription("UpdaterWindowTitle", "UpdaterInstallFailedHeading", "UpdaterInstallFailedDetails")]
        UpdaterUnableToInstall,
        [MessageBoxDescription("UpdaterWindowTitle", "UpdaterUpToDateBody")]
        UpdaterUpToDate,
    }
}
