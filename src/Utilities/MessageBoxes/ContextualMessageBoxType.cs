namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum ContextualMessageBoxType
    {
        #region InvalidResourceMessageTranslations

        #region Capture

        /// <summary>
        /// Argument: Full profile file path
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Capture, "ErrorInvalidProfileFile")]
        InvalidProfileFile,

        #endregion

        #region Preset

        /// <summary>
        /// Argument: Full preset file path
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Capture, "PresetImportErrorTitle",
            "PresetImportErrorMessage")]
        InvalidPresetFile,

        #endregion

        #region Plugin

        /// <summary>
        /// Argument: Full plugin issue
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Plugin)]
        PluginOutputError,

        /// <summary>
        /// Argument: Full output file path
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Plugin, "OutputInstallErrorNotSigned")]
        PluginNotSigned,

        #endregion

        #region AssetStore

        /// <summary>
        /// Argument: Asset name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.AssetStore, "UnableToDownloadAssetMsg")]
        UnableToDownloadAsset,

        #endregion

        #region Template

        /// <summary>
        /// Argument: Template name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "TemplateImportErrorMessage")]
        ProblemInstallingTemplate,

        /// <summary>
        /// Argument: Template name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "ErrorDisplayingTemplateMessage")]
        UnsupportedTemplateObjectType,

        /// <summary>
        /// Argument: Template name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "IncompatibleTemplateInstallMinorMessage")]
        IncompatibleTemplateMinor,

        /// <summary>
        /// Argument: Template name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "IncompatibleButUsableTemplateInstallMinorMessage")]
        IncompatibleButUsableTemplateMinor,

        /// <summary>
        /// Argument: Template name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "IncompatibleTemplateInstallMajorMessage")]
        IncompatibleTemplateMajor,

        /// <summary>
        /// No argument documented.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "IncompatibleTemplatesInstallMinorMessage")]
        IncompatibleTemplatesMinor,

        /// <summary>
        /// No argument documented.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "IncompatibleTemplatesInstallMajorMessage")]
        IncompatibleTemplatesMajor,

        /// <summary>
        /// No argument documented.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Template, "IncompatibleButUsableTemplatesInstallMinorMessage")]
        IncompatibleButUsableTemplatesMinor,

        #endregion

        #region Stamp

        /// <summary>
        /// Argument: Stamp source path, Stamp destination path
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Stamp, "StampFolderError")]
        UnableToChangeStampFolder,

        #endregion

        #region Theme

        /// <summary>
        /// Argument: Theme name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Theme, "ToolThemeDeleteConfirmationMsg")]
        DeleteThemeConfirmation,

        /// <summary>
        /// Argument: {0} = "%@".replace string from encoded Google fonts
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Theme, "ThemeFontsCopyrightWarningMessage")]
        ThemeFontCopyrightCheck,

        #endregion

        /// <summary>
        /// Besides the message key, the attribute takes a second key, ProductName.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Licensing, "PassiveLicenseInvalidTrialRemaining", "ProductName")]
        PassiveLicenseInvalidTrialRemaining,

        #region Printer

        /// <summary>
        /// /Argument: Max number of characters for printer name
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Printer, "ErrorInvalidPrinterNameLength")]
        InvalidPrinterNameLength,

        #endregion

        #region VideoFromImages

        /// <summary>
        /// /Argument: Generic error code from encoder
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoFromImages, "ErrorVfiUnknownWithErrorCode")]
        VfiUnknownErrorWithErrorCode,

        #endregion

        #region Save
        /// <summary>
        /// /Argument: Table Videos - SKU StreamableVideoFileName
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Save, "SaveImagePrompt")]
        SaveImagePrompt,

        /// <summary>
        /// /Argument: Table Videos - SKU StreamableVideoFileName
        /// </summary>
        [MessageBoxDescription( "UnsavedImagePrompt")]
        UnsavedImagePrompt,
        #endregion

        #region Library

        /// <summary>
        /// No argument documented.
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.Library, "ErrorConversionDatastoreFailedToOpen")]
        FailedToLoadDatastoreForConversion,

        #endregion

        #region VideoRecovery

        /// <summary>
        /// /Argument:Which SKU was recovered, editor or studio
        /// </summary>
        [MessageBoxDescription(MessageBoxCategory.VideoRecovery, "RecoverVideoCompleteTitle", "RecoverVideoCompleteMessage")]
        RecoveryFinished,

        #endregion

        #endregion
    }
}
