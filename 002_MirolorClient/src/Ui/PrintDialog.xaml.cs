using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Mirolor.Client.Config;

using Serilog;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per PrintDialog.xaml
    /// </summary>
    public partial class PrintDialog : Window
    {
        private readonly IClientConfiguration config;
        private readonly UIPrinter printer;
        private readonly System.Windows.Threading.DispatcherTimer autoPrintTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Start of the countdown. It is taken at construction, so time spent before the window
        /// loads counts toward the auto-print timeout.
        /// </summary>
        private readonly DateTime openTime = DateTime.Now;
        private TimeSpan autoPrintSpan;

        public PrintDialog(IClientConfiguration config, UIPrinter printer)
        {
            if (config is null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            if (printer is null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            this.config = config;
            this.printer = printer;

            InitializeComponent();

            // Stopping the timer on close keeps a pending tick from printing after the dialog is
            // gone.
            Closed += PrintDialog_Closed;
        }

        private void PrintDialog_Closed(object sender, System.EventArgs e)
        {
            autoPrintTimer.Stop();
        }

        /// <summary>
        /// Initialize printers combobox and selects default printer
        /// </summary>
        private void InitPrinters()
        {
            ICollection<Printer> printers = config.Printers;
            List<Printer> visiblePrinters = new List<Printer>(); 
            Printer defaultPrinter = null; 

            // Hidden printers are skipped even when flagged default, and the first visible one is
            // selected instead. With several visible defaults, the last one wins.
            foreach (Printer p in printers)
            {
                if (p.IsHidden)
                {
                    continue;
                }

                visiblePrinters.Add(p);

                if (p.IsDefault)
                {
                    defaultPrinter = p;
                }
            }

            PrintersCombobox.ItemsSource = visiblePrinters;
            PrintersCombobox.SelectedItem = defaultPrinter ?? visiblePrinters.FirstOrDefault();

            // Auto-print starts only when a visible default printer is flagged. Its
            // AutoPrintTimeout must then have a value, since .Value throws otherwise.
            if (defaultPrinter?.IsAutoPrint ?? false)
            {
                autoPrintSpan = TimeSpan.FromSeconds(defaultPrinter.AutoPrintTimeout.Value);
                AutoPrintLabel.Visibility = Visibility.Visible;

                autoPrintTimer.Interval = System.TimeSpan.FromSeconds(1);
                autoPrintTimer.Tick += AutoPrintTimer_Tick;
                autoPrintTimer.Start();
                Log.Information("Avvio stampa automatica");
            }
        }

        /// <summary>
        /// Metodo di gestione timer tick per stampa automatica
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void AutoPrintTimer_Tick(object sender, EventArgs e)
        {
            TimeSpan elapsedTime = DateTime.Now.Subtract(openTime);
            // Remaining seconds, rounded to a whole number. With a 10 s timeout, 3.4 s after
            // opening the label shows 7.
            AutoPrintLabel.Content = string.Format("Avvio stampa tra: {0:###0}", autoPrintSpan.Subtract(elapsedTime).TotalSeconds);

            // The check is strictly greater and runs once per second, so printing happens on the
            // first tick after the timeout, up to about a second late.
            if (elapsedTime.CompareTo(autoPrintSpan) > 0)
            {
                autoPrintTimer.Stop();
                Stampa();
                Close();
            }
        }

        /// <summary>
        /// Metodo di gestione esecuzione stampa
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            Stampa();
            Close();
        }

        /// <summary>
        /// Metodo di gestione chiusura dialogo
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Metodo che richiama la funzione che effettua la stampa ed i relativi controlli
        /// </summary>
        private void Stampa()
        {
            // The printer name is null when no printer is visible. The unboxing cast needs a copy
            // count to be selected, which Window_Loaded ensures.
            printer((PrintersCombobox.SelectedItem as Printer)?.Name, (int)NumeroCopie.SelectedItem);
        }

        /// <summary>
        /// Metodo di gestione del caricamento dei controlli
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Copy counts run from 1 to 100; index 0 preselects one copy.
            int[] numbers = Enumerable.Range(1, 100).ToArray();

            NumeroCopie.ItemsSource = numbers;
            NumeroCopie.SelectedIndex = 0;

            InitPrinters();
        }
    }
}
