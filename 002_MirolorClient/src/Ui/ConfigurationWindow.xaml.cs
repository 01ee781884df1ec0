/*
 * Window hosting the configuration editor. It builds a ConfigurationViewModel from the factory
 * configuration, fills the fixed combo choices and binds the model as DataContext. Closing with
 * unsaved edits asks for confirmation. ShowConfiguration moves the call onto the UI thread and
 * brings an already open configuration window to the front instead of opening a second one.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using Mirolor.Client.Config;
using System.Windows.Controls;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per ConfigurationWindow.xaml
    /// </summary>
    public partial class ConfigurationWindow : Window
    {
        private readonly ConfigurationViewModel model;

        public ConfigurationWindow()
        {
            model = new ConfigurationViewModel(ConfigurationFactory.GetClientConfiguration());
            InitializeComponent();

            AvvioSgdMainApplicationNameCombo.ItemsSource = new List<string>() { "Mirolor Studio", "Mirolor Studio HD" };

            UpFolderTypeCombo.ItemsSource = FileType.Values;

            this.DataContext = model;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (model.IsModified)
            {
                MessageBoxResult msgres = MessageBox.Show(this, "Ci sono modifiche non salvate, uscendo dalla configurazione verranno perse. Uscire ugualmente?", "Modifiche non salvate", MessageBoxButton.OKCancel);
                // Closing goes ahead only on OK; Cancel or dismissing the box keeps the window
                // open with its edits.
                e.Cancel = msgres != MessageBoxResult.OK;
            }
        }

        private void PrintersListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Hidden rather than collapsed, so the layout keeps its space when no printer is
            // selected.
            PrinterDetail.Visibility = PrintersListBox.SelectedItem != null ? Visibility.Visible : Visibility.Hidden;
        }

        internal static void ShowConfiguration()
        {
            // Runs on the UI thread, so this can be called from other threads.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(() => ShowConfiguration());
                return;
            }
            ConfigurationWindow foundWindow = null;
            // At most one configuration window is opened through this method; the first one found
            // is reused.
            foreach (Window win in Application.Current.Windows)
            {
                if (win is ConfigurationWindow)
                {
                    foundWindow = win as ConfigurationWindow;
                    break;
                }
            }
            if (foundWindow != null)
            {
                foundWindow.Activate();
            }
            else
            {
                new ConfigurationWindow().Show();
            }
        }
    }
}
