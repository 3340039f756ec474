/*
 * Holds one message-box button as plain public fields: its label, a numeric identifier, and flags
 * marking it as the cancel or default choice.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public struct MessageBoxButton
    {
        public string text;
        public uint id;
        public bool isCancel;
        public bool isDefault;

        public MessageBoxButton(string text, uint id, bool isCancel, bool isDefault)
        {
            this.text = text;
            this.id = id;
            this.isCancel = isCancel;
            this.isDefault = isDefault;
        }
    }
}
