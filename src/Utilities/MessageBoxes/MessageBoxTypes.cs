using System;
using CodeGeneration;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// What a message box returns: the clicked button mapped to Yes, No or Cancel, and whether the
    /// don't-show-again box was checked.
    /// </summary>
    [GenerateInteropDataObject]
    public class ShowMessageResult
    {
        public MessageBoxResponse MessageBoxResponse { get; set; }
        public bool DontShowAgain { get; set; }
    }

    /// <summary>
    /// A button of a message box: its text, the id the box returns for it, and whether it answers
    /// Escape or Enter.
    /// </summary>
    [GenerateInteropDataObject]
    public class ButtonInfo
    {
        public string Text { get; set; }
        public uint Id { get; set; }
        public bool IsCancel { get; set; }
        public bool IsDefault { get; set; }
    }

    /// <summary>
    /// Raised when a button of a message box is selected, with the button's id.
    /// </summary>
    public class CustomMessageBoxEventArgs : EventArgs
    {
        public CustomMessageBoxEventArgs(uint buttonId)
        {
            ButtonId = buttonId;
        }

        public uint ButtonId { get; }
    }

    /// <summary>
    /// Names the category of a message box type and the resource keys of its texts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MessageBoxDescriptionAttribute : Attribute
    {
        public MessageBoxDescriptionAttribute(params string[] keys)
        {
            Keys = keys;
        }

        public MessageBoxDescriptionAttribute(MessageBoxCategory category, params string[] keys)
        {
            Category = category;
            Keys = keys;
        }

        public MessageBoxCategory? Category { get; }
        public string[] Keys { get; }
    }
}
