/*
 * Shows a message either as plain text or, when it starts with "<html>", as HTML in a WebBrowser.
 * The unused control is hidden and given a small width. After the HTML loads, the browser's height
 * is set to the document's scroll height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per WarningDialog.xaml
    /// </summary>
    public partial class WarningDialog : Window
    {
        public WarningDialog(string message)
        {
            InitializeComponent();

            // The test is case-sensitive, so "<HTML>" or leading whitespace takes the plain-text
            // branch.
            if (message.StartsWith("<html>"))
            {
                Message.Visibility = Visibility.Hidden;
                HtmlMessage.Width = 620;
                HtmlMessage.Visibility = Visibility.Visible;
                HtmlMessage.NavigateToString(message);
            }
            else
            {
                HtmlMessage.Visibility = Visibility.Hidden;
                HtmlMessage.Width = 10;
                Message.Visibility = Visibility.Visible;
                Message.Text = message;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void HtmlMessage_LoadCompleted(object sender, NavigationEventArgs e)
        {
            var browser = (WebBrowser)sender;

            // dynamic reaches the HTML document's body, whose scrollHeight is the full content
            // height in pixels.
            int height = ((dynamic)browser.Document).body.scrollHeight;
            browser.Height = height;
        }
    }
}
