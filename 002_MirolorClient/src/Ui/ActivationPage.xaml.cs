/*
 * Accepts an activation code typed by the user and stores it on the client configuration, but
 * keeps it only if the configured update address answers a download. On success it saves the
 * configuration, starts an update check and moves to the login page; otherwise it shows the error
 * label.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per ActivationPage.xaml
    /// </summary>
    public partial class ActivationPage : Page
    {
        public ActivationPage()
        {
            InitializeComponent();
        }

        private void ActivationButton_Click(object sender, RoutedEventArgs e)
        {
            LabelError.Visibility = Visibility.Hidden;
            string code = ActivationCodeField.Text.Trim();
            if (string.IsNullOrWhiteSpace(code))
            {
                LabelError.Visibility = Visibility.Visible;
                return;
            }

            // The code is set before UpdateServerHelper.UpdateUri is read, and SaveConfiguration
            // is only reached after the download succeeds.
            var conf = Config.ConfigurationFactory.GetClientConfiguration();
            conf.ClientActivationCode = code;

            if (UpdateUrlIsValid(conf.UpdateServerHelper.UpdateUri))
            {
                conf.SaveConfiguration();
                ((App)Application.Current).CheckUpdates();
                NavigationService.Navigate(new LoginPage());
            }
            else
            {
                LabelError.Visibility = Visibility.Visible;
            }
        }

        private static bool UpdateUrlIsValid(Uri updateUri)
        {
            try
            {
                // Any response body counts as valid and is discarded; WebClient raises
                // WebException for HTTP error statuses and network failures, and only that
                // exception becomes false.
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadString(updateUri);
                    return true;
                }
            }
            catch (WebException)
            {
                return false;
            }
        }
    }
}
