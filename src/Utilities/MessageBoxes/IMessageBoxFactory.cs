using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Only types that can be passed across interop appear here; event handlers and out parameters
    /// are on IMessageBoxFactory.
    /// </summary>
    public interface IMessageBoxFactoryInterop
    {
        /// <summary>
        /// The Don't show again check box is hidden unless asked for.
        /// </summary>
        ShowMessageResult ShowMessageBox(MessageBoxType messageBoxType,
            bool showDontShowAgainCheckBox = false);

        /// <summary>
        /// data fills the argument documented on the chosen ContextualMessageBoxType.
        /// </summary>
        ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType messageBoxType, string data );

        /// <summary>
        /// Use this overload for types that take more than one argument, such as the stamp source
        /// and destination paths.
        /// </summary>
        ShowMessageResult ShowContextualMessageBox(
            ContextualMessageBoxType messageBoxType, List<string> data);

        void ShowOkMessageBox(string message, string title, CustomMessageBoxIconType iconType);

        /// <summary>
        /// Shared flag that lets callers tell whether a message box is already showing.
        /// </summary>
        bool GetIsMessageBoxShowing();
        void SetIsMessageBoxShowing(bool isMessageBoxShowing);
    }

    public interface IMessageBoxFactory : IMessageBoxFactoryInterop
    {
        /// <summary>
        /// buttonSelectedEventHandler is raised when the user clicks a button.
        /// </summary>
        ShowMessageResult ShowMessageBox(MessageBoxType messageBoxType,
            EventHandler<CustomMessageBoxEventArgs> buttonSelectedEventHandler,
            bool showDontShowAgainCheckBox = false);

        /// <summary>
        /// This function is the only one that returns a <see cref="uint"/> instead
        /// of a <see cref="ShowMessageResult"/>, which wrapped a <see cref="uint"/>
        /// anyway. A <see cref="uint"/> is the smallest primitive type that can be exposed
        /// over <see cref="IMessageBoxFactoryInterop"/>. <see cref="CustomMessageBox"/>
        /// will internally convert the result back to an enum.
        /// </summary>
        uint ShowMessageBox(string message, string title,
            List<ButtonInfo> buttons, bool showDontShowAgainCheckBox, out bool dontShowAgainChecked);
    }
}
