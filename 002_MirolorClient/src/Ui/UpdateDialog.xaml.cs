/*
 * Shows the version from the given UpdateInfo in a message and closes on OK; when info is null,
 * the version part of the message is empty.
 */
using Mirolor.AutoUpdater;
using System.Windows;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per UpdateDialog.xaml
    /// </summary>
    public partial class UpdateDialog : Window
    {
        public UpdateDialog(UpdateInfo info)
        {
            InitializeComponent();

            this.Message.Text = $"E' disponibile l'aggiornamento di MIROLOR Client alla versione {info?.Version}.\nAlla chiusura della finestra partirà la procedura di aggiornamento.";
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
