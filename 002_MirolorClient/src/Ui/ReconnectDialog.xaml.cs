/*
 * Shows a modal window while a ReconnectAction runs on a BackgroundWorker, then closes it when the
 * action ends. Reconnect creates the dialog, and ShowDialog blocks until the completion handler
 * calls Close. After that, the using block disposes the worker.
 */
using System;
using System.ComponentModel;
using System.Windows;

using Serilog;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per ReconnectDialog.xaml
    /// </summary>
    public partial class ReconnectDialog : Window, IDisposable
    {
        private BackgroundWorker backgroundWorker = null;
        private ReconnectAction reconnect = null;

        public ReconnectDialog(ReconnectAction reconnect)
        {
            this.reconnect = reconnect;
            this.backgroundWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Handlers are attached and the worker started in Loaded, so the action begins only
            // once the window exists.
            backgroundWorker.DoWork += (object o, DoWorkEventArgs eventArgs) =>
            {
                reconnect();
            };

            backgroundWorker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs eventArgs) =>
            {
                // Error holds any exception thrown by reconnect; it is logged and reported here,
                // because nothing else reads it.
                if (eventArgs.Error != null)
                {
                    ReportException(eventArgs.Error);
                }

                // Closes after success and failure alike, which ends ShowDialog in Reconnect.
                Close();
            };

            backgroundWorker.RunWorkerAsync();
        }

        private static void ReportException(Exception exc)
        {
            Log.Error(exc, "Errore riconnessione");
            MessageBox.Show("Errore imprevisto durante la riconnessione", "Errore riconnessione", MessageBoxButton.OK, MessageBoxImage.Error);

        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the worker is released, and only when called from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.backgroundWorker?.Dispose();
                this.backgroundWorker = null;
            }
        }
        #endregion IDisposable Support

        public static void Reconnect(ReconnectAction action)
        {
            using (var reconnectWindow = new ReconnectDialog(action))
            {
                reconnectWindow.ShowDialog();
            }
        }
    }

}
