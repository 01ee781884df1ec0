/*
 * Shows any exception left unhandled on the UI thread in an error message box, with its title
 * taken from resources.
 */
using System.CodeDom.Compiler;
using System.Windows.Threading;

namespace Mirolor.Updater {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application {
		/// <summary>
		/// Handled is never set, so WPF's default handling of the exception still follows the
		/// message box.
		/// </summary>
		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
			System.Windows.MessageBox.Show( e.Exception.ToString(), Mirolor.Updater.Properties.Resources.ErrDialogTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
		}
	}
}
