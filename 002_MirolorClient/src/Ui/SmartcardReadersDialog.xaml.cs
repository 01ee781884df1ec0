using System.Windows;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per SmartcardReadersDialog.xaml
    /// </summary>
    public partial class SmartcardReadersDialog : Window
    {
        private readonly string[] readersNames;

        public string SelectedReaderName => ReadersCombobox.SelectedItem as string;

        public SmartcardReadersDialog(string[] readersNames)
        {
            this.readersNames = readersNames;
            InitializeComponent();
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ReadersCombobox.ItemsSource = readersNames;

            // Preselects the first reader whenever there is one. With none, nothing is selected
            // and SelectedReaderName stays null.
            if (readersNames?.Length > 0)
            {
                ReadersCombobox.SelectedIndex = 0;
            }
        }
    }
}
