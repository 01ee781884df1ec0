using System.Windows;
using Mirolor.Sipp.Core.Handlers;

namespace Mirolor.Client.Core
{
    static class ClipboardHelper
    {
        internal const string TextDataType = "text";

        /// <summary>
        /// The text of the clipboard, read on the UI thread; null when it holds no text.
        /// </summary>
        public static ClipboardContent GetClipboard()
        {
            string text = null;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Clipboard.ContainsText()) text = Clipboard.GetText();
            });
            return text == null ? null : new ClipboardContent(TextDataType, text);
        }
    }
}
