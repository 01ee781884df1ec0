/*
 * On load, the window parses the command line. A BackgroundWorker then waits for the target
 * program to exit and extracts the package into the output folder. After that the program is
 * relaunched and the application shuts down. The worker raises ProgressChanged on the UI thread,
 * which writes each message to Status. Errors from any worker step arrive in RunWorkerCompleted
 * and are shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.Windows;

namespace Mirolor.Updater {
	/// <summary>
	/// Interaction logic for ProgressWindow.xaml
	/// </summary>
	public partial class ProgressWindow : Window, IDisposable {

		private BackgroundWorker backgroundWorker;

		private readonly IInstallerArgumentsParser parser = new InstallerArgumentParser();
		private readonly IProcessWaiter waiter = new ProcessWaiter();
		private readonly IUpdateInstaller installer = new UpdateInstaller();

		public ProgressWindow() {
			InitializeComponent();
			Loaded += new RoutedEventHandler(ProgressWindow_Loaded);
		}

		private void ProgressWindow_Loaded( object sender, RoutedEventArgs e ) {
			var rawArguments = System.Environment.GetCommandLineArgs();

			//ignora il primo argomento, che è il path del programma
			var args = rawArguments.Skip(1).ToArray();

			// Parsing runs on the UI thread, outside the worker, so a bad argument throws from
			// this handler instead of reaching RunWorkerCompleted.
			var updateInfo = parser.ParseArguments(args);

			Title = "Aggiornamento " + updateInfo.ProgramName;

			backgroundWorker = new BackgroundWorker {
				WorkerReportsProgress = true,
				WorkerSupportsCancellation = true
			};

			backgroundWorker.DoWork += ( o, eventArgs ) => {
				backgroundWorker.ReportProgress(0, "Attendo uscita dell'applicazione da aggiornare....");
				// LaunchAfter is both the path to wait on and the program started afterwards, so
				// it has to match the full path that MainModule reports.
				waiter.WaitForProcess(updateInfo.LaunchAfter);

				backgroundWorker.ReportProgress(33, "Installazione aggiornamento in corso....");
				installer.DoUpdate(updateInfo.InstallPackagePath, updateInfo.OutputPath);

				backgroundWorker.ReportProgress(100, "Installazione completata.");
			};

			backgroundWorker.ProgressChanged += ( o, eventArgs ) => {
				Status.Text = eventArgs.UserState.ToString();
			};

			backgroundWorker.RunWorkerCompleted += ( o, eventArgs ) => {
				try {
					if (eventArgs.Error != null) {
						ReportException(eventArgs.Error);

					} else if (!eventArgs.Cancelled) {
						try {
							Process.Start(updateInfo.LaunchAfter);
						} catch (Win32Exception exc) {
							//E' stato cancellato il lancio del processo, niente da fare.
							if (exc.NativeErrorCode != 1223) {
								// Any other launch failure is rethrown, and the finally block
								// still shuts the application down.
								throw;
							}
						}
					}
				} finally {
					Application.Current.Shutdown();
				}
			};

			backgroundWorker.RunWorkerAsync();
		}

		static void ReportException( Exception exc ) {
			System.Windows.MessageBox.Show( exc.ToString(), Properties.Resources.ErrDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		#region IDisposable Pattern

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the disposing path does any work. It releases the worker and clears the field, so
		/// repeated calls do nothing.
		/// </summary>
		protected virtual void Dispose( bool disposing ) {
			if (disposing) {
				backgroundWorker?.Dispose();
				backgroundWorker = null;
			}
		}

		#endregion
	}
}
