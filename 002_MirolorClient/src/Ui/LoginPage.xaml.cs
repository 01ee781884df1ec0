/*
 * Handles the login button. It locks the page and shows a progress indicator, then runs login and
 * the start of the main application off the UI thread through the App's shared ClientCore. It then
 * navigates to WebtopPage and hides the App's main window only if the main application started.
 * Failures are logged and shown as a tray balloon, and the finally block always unlocks the page.
 * IsProcessing and IsLoginEnabled are dependency properties, so WPF bindings can follow them.
 */
using Serilog;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Mirolor.Common.Core.Client;

using Hardcodet.Wpf.TaskbarNotification;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per LoginPage.xaml
    /// </summary>
    public partial class LoginPage : Page
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        private async void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            // Guards against re-entry: a second click while the awaited login is still pending
            // returns at once instead of starting another login, and the check and set both run on
            // the UI thread.
            if (IsProcessing)
                return;

            try
            {
                IsProcessing = true;
                IsLoginEnabled = false;
                LoginProgress.Visibility = Visibility.Visible;

                // test credentials and start main application
                string username = UsernameField.Text;
                string password = PasswordField.Password;

                // ConfigureAwait(true) resumes on the UI thread, which the following lines need
                // because they touch NavigationService and window Visibility.
                bool mainAppStarted = await LoginClientAndStartMainApplication(username, password).ConfigureAwait(true);

                // show main page
                var mainPage = new WebtopPage();
                // Navigation happens whether or not the main application started; only the
                // window's visibility depends on the result.
                NavigationService.Navigate(mainPage);

                // do not show main window when main application is started
                if (mainAppStarted)
                {
                    var app = Application.Current as App;
                    // The window is hidden rather than closed, so it keeps WebtopPage loaded.
                    app.ClientMainWindow.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Errore in login");
                var app = Application.Current as App;
                // Exceptions thrown by Login or StartMainApplication inside Task.Run reach this
                // handler through the await, and their Message becomes the balloon text.
                app.NotifyIcon.ShowBalloonTip("Errore login", ex.Message, BalloonIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so the page never stays locked.
                IsProcessing = false;
                IsLoginEnabled = true;
                LoginProgress.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Crea client, esegue il login e avvia applicazione principale
        /// </summary>
        /// <param name="username">username inserito</param>
        /// <param name="password">password inserita</param>
        /// <returns><c>bool</c> che indica se l'applicazione principale è stata avviata</returns>
        private async Task<bool> LoginClientAndStartMainApplication(string username, string password)
        {
            // Task.Run keeps the blocking Login and StartMainApplication calls off the UI thread.
            // Login runs first, so if it throws, the main application is never started.
            return await Task.Run(() =>
            {
                var app = Application.Current as App;
                IClientCore client = app.ClientCore;
                
                // do login
                client.Login(username, password);

                // start main app
                return client.StartMainApplication();
            }).ConfigureAwait(true);
        }

		#region IsProcessing Property

		/// <summary>
		/// Defaults to false, so the page starts idle.
		/// </summary>
		public static readonly DependencyProperty IsProcessingProperty =
			DependencyProperty.Register("IsProcessing", typeof(bool), typeof(LoginPage), new PropertyMetadata(false));

		public bool IsProcessing
		{
			get => (bool)GetValue(IsProcessingProperty);
			set => SetValue(IsProcessingProperty, value);
		}

		#endregion

		#region IsLoginEnabled Property

		/// <summary>
		/// Defaults to true, so login is available as soon as the page is shown.
		/// </summary>
		public static readonly DependencyProperty IsLoginEnabledProperty =
			DependencyProperty.Register("IsLoginEnabled", typeof(bool), typeof(LoginPage), new PropertyMetadata(true));

		public bool IsLoginEnabled
		{
			get => (bool)GetValue(IsLoginEnabledProperty);
			set => SetValue(IsLoginEnabledProperty, value);
		}

		#endregion
	}

}
