using System.ComponentModel;
using System.Windows;
using System.Windows.Navigation;

using Mirolor.Client.Config;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void NavigationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var clientConfiguration = ConfigurationFactory.GetClientConfiguration();

            // Only a null activation code sends the user to activation; any other value goes to
            // login.
            if (clientConfiguration.ClientActivationCode != null)
            {
                // when configuration contains activation code, check credentials
                var loginPage = new LoginPage();
                NavigationService.Navigate(loginPage);
            }
            else
            {
                // redirect to activation page
                var activationPage = new ActivationPage();
                NavigationService.Navigate(activationPage);
            }
        }

        /// <summary>
        /// Impedisce la chiusura della finestra quando il webtop è mostrato
        /// </summary>
        /// <param name="e">parametri di processo di chiusura</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Closing becomes hiding only while the webtop is shown, so the window instance
            // survives and can be shown again. On any other page it closes normally.
            if (e != null && IsHideOnClosePage())
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Restituisce vero se il webtop è mostrato
        /// </summary>
        /// <returns><c>true</c> se il webtop è mostrato, <c>false</c> altrimenti</returns>
        private bool IsHideOnClosePage()
        {
            // Compares the exact type, so a page derived from WebtopPage does not count.
            return Content?.GetType() == typeof(WebtopPage);
        }
    }
}
