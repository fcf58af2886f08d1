namespace Quavitix.Lib
{
    using System.Windows.Forms;

    public static class Utilities
    {
        /// <summary>Puts the text on the clipboard; empty text leaves the clipboard alone.</summary>
        public static void SetClipboardText(string text)
        {
            if (!string.IsNullOrEmpty(text))
                Clipboard.SetText(text);
        }
    }
}
