/*
 * Runs the client as a single-instance tray application: the constructor claims a named mutex, and
 * a second process hands over its command line and exits. Startup initialises logging, the tray
 * icon and the client core, then starts hardware and update checks on background threads. Client
 * core events arrive off the UI thread and are marshalled through the dispatcher to change the
 * tray icon and tooltip, show balloon tips or show the main window. The tray icon is also where
 * every error, warning and notification message is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Hardcodet.Wpf.TaskbarNotification;
using Serilog;
using Mirolor.AutoUpdater;
using Mirolor.Client.AccessLog;
using Mirolor.Client.Config;
using Mirolor.Client.Core;
using Mirolor.Client.Ui;
using Mirolor.Common.Core.Client;
using Mirolor.Common.Core.Sipp;
using Mirolor.Utils;

// ReSharper disable InconsistentNaming

namespace Mirolor.Client
{
  /// <summary>
  /// Logica di interazione per App.xaml
  /// </summary>
  public partial class App : IDisposable, INotificationDispatcher
  {
    /// <summary>
    /// Returns the literal string "null" when the assembly has no version, so callers always get a
    /// non-null string.
    /// </summary>
    public static string AppVersion => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "null";

    /// <summary>
    /// Owned by this process from construction; disposed in Dispose(bool).
    /// </summary>
    private Mutex singleInstanceMutex;

    /// <summary>
    /// IconPlain is used while disconnected, IconOrange after login, session updates and shutdown
    /// notices, and IconGreen after a handshake.
    /// </summary>
    private const string IconPlain  = "pack://application:,,,/Images/mirolorInfinityGrigio.ico";
    private const string IconOrange = "pack://application:,,,/Images/mirolorInfinityArancio.ico";
    private const string IconGreen  = "pack://application:,,,/Images/mirolorInfinityVerde.ico";

    private const string UnknownHost = "Non connesso";

    /// <summary>
    /// Oggetto che gestisce l'avvio del client MIROLOR
    /// </summary>
    internal IClientCore ClientCore { get; private set; }
    
    /// <summary>
    /// Assigned in App_Startup only after InitClient has attached the handshake handlers, so
    /// DoAccessLog reads it with a null check.
    /// </summary>
    private IAccessLogger AccessLogger { get; set; }
    
    private ActivationCodeCheckHelper ActivationCheckHelper { get; set; } = new ActivationCodeCheckHelper();

    /// <summary>
    /// Looked up on every access; FindResource throws if the resource is missing, and the result is
    /// null if it is not a TaskbarIcon.
    /// </summary>
    internal TaskbarIcon NotifyIcon => FindResource("NotifyIcon") as TaskbarIcon;

    internal MainWindow ClientMainWindow => MainWindow as MainWindow;

    private IErrorTranslator ErrorTranslator { get; set; } = new ErrorTranslator();

    public App()
    {
      // Require single instance
      SingleInstanceCheck();
    }

    private void SingleInstanceCheck()
    {
      // With initial ownership requested, createdNew is true only when no other process has
      // already created a mutex of this name, so only the first instance keeps running.
      singleInstanceMutex = new Mutex(true, GetMutexName(), out var createdNew);
      if (createdNew) return;
      
      // Exit sits in finally, so this second process ends even if forwarding its arguments throws.
      try
      {
        CommandLineArgsFactory.SenderInstance.SendArgs(Environment.GetCommandLineArgs());
      }
      finally
      {
        Environment.Exit(0);
      }
    }

    /// <summary>
    /// Restituisce il nome del mutex utilizzato solitamente,
    /// oppure un nome personalizzato contenuto nel file mutexName.txt se disponibile
    ///
    /// Questa funzionalità è necessaria per mantenere la retrocompatibilità
    /// con le utze di terze parti richiedono il nome del mutex per controllare quali processi si chiudono in autonomia
    /// </summary>
    /// <returns>il nome del mutex atteso dal client</returns>
    private static string GetMutexName()
    {
      // Any failure, including an empty file where First throws, is written to the console and
      // falls back to the default name.
      try
      {
        var mutexFilePath = Path.Combine(FileUtils.GetAssembliesPath(), "mutexName.txt");
        if (File.Exists(mutexFilePath))
        {
          // Only the first line is used, exactly as read, without trimming.
          var mutexName = File.ReadAllLines(mutexFilePath).First();

          Console.WriteLine("Uso nome mutex non standard: " + mutexName);

          return mutexName;
        }
      }
      catch (Exception e)
      {
        Console.WriteLine(e);
      }

      return "MirolorClient.NET";
    }

    public void CheckHardware()
    {
      // Runs on the thread pool so startup is not blocked; CheckHardwareInternal logs its own
      // exceptions.
      Task.Run(CheckHardwareInternal);
    }

    private void CheckHardwareInternal()
    {
      try
      {
        var cfg = ConfigurationFactory.GetClientConfiguration();
        if (cfg.ChecksConfiguration?.HardwareCheck != null)
        {
          // Each warning is shown modally through Dispatcher.Invoke, so the worker thread blocks
          // until the user closes the dialog.
          HardwareChecksHelper.DoHardwareChecks(cfg.ChecksConfiguration.HardwareCheck,
              message => Dispatcher.Invoke(() => new WarningDialog(message).ShowDialog()));
        }
      }
      catch (Exception e)
      {
        Log.Error(e, "Errore durante la verifica dell'hardware");
      }
    }

    public void CheckUpdates()
    {
      Task.Run(CheckUpdatesInternal);
    }

    private void CheckUpdatesInternal()
    {
      try
      {
        var cfg = ConfigurationFactory.GetClientConfiguration();
        // Updates are attempted only when an activation code is configured; the code and client id
        // are passed on to the updater.
        if (!string.IsNullOrWhiteSpace(cfg.ClientActivationCode))
        {
          var updater = new MirolorAutoUpdater
          {
            RunUpdateAsAdmin = false,
            ConfirmDelegate = ConfirmUpdate
          };

          var thisVersion = GetType().Assembly.GetName().Version;

          // The shutdown callback is marshalled to the UI thread, which owns the Application
          // object.
          updater.Start(cfg.UpdateServerHelper.UpdateUri, thisVersion, "MIROLOR Client",
              () => Application.Current.Dispatcher.Invoke(Current.Shutdown), cfg.ClientActivationCode, cfg.ClientId);
        }
      }
      catch (Exception e)
      {
        Log.Error(e, "Errore durante la procedura di aggiornamento");
        // The failure is logged, then reported as an error balloon on the UI thread.
        Dispatcher.Invoke(() => ShowError("Errore", "Errore imprevisto durante la procedura di aggiornamento."));
      }
    }

    private bool ConfirmUpdate(UpdateInfo info)
    {
      // Shows the update details modally on the UI thread; the method returns true once the dialog
      // has closed.
      Dispatcher.Invoke(() => new UpdateDialog(info).ShowDialog());

      return true;
    }

    /// <summary>
    /// Order matters: the logger starts first so later steps can log, and the tray icon is set up
    /// before any client event can update it.
    /// </summary>
    private void App_Startup(object sender, StartupEventArgs e)
    {
      InitLogger();
      InitNotifyIcon();
      InitClient();
      AccessLogger = AccessLoggerFactory.NewInstance();
      // A later start of the client hands its command line to this instance.
      CommandLineArgsFactory.ReceiverInstance.AddCommandLineArgsProcessor(new StartupArgsProcessor());
      StartupArgsHelper.HandleStartupArgs(e.Args);
      CheckHardware();
      CheckUpdates();
    }

    private void App_Exit(object sender, ExitEventArgs e)
    {
      // Logout runs on this thread, so the process ends only after it finishes.
      ClientCore.Logout();
    }

    private void InitNotifyIcon()
    {
      // Resolving the resource here makes a missing tray icon fail at startup rather than at the
      // first update.
      _ = FindResource("NotifyIcon");
      
      UpdateTrayIcon(UnknownHost, IconPlain);
    }

    /// <summary>
    /// Example: ServiceName "A" with no ServiceUri gives "Server A: Non connesso"; a null info
    /// gives just "Non connesso".
    /// </summary>
    private string ComputeConnectedServerInfo(IServiceInfo info) =>
      info != null 
        ? $"Server {info.ServiceName}: {info.ServiceUri?.Host ?? UnknownHost}"
        : UnknownHost;

    /// <summary>
    /// The three handshake handlers run in subscription order: the tray update waits on the UI
    /// thread, while the access log and activation check return at once after queuing pool work.
    /// </summary>
    private void InitClient()
    {
      ClientCore = new ClientCore();
      ClientCore.OnClientSessionTransferred += ClientCore_SessionTransferred;
      ClientCore.OnClientException += ClientCore_OnClientException;
      ClientCore.OnClientHandshake += ClientCore_OnClientHandshake;
      ClientCore.OnClientHandshake += DoAccessLog;
      ClientCore.OnClientHandshake += DoActivationCodeCheck;
      ClientCore.OnClientLogin += ClientCore_OnClientLogin;
      ClientCore.OnClientLogout += ClientCore_OnClientLogout;
      ClientCore.OnMirolorShutdown += ClientCore_OnMirolorShutdown;
      ClientCore.OnWrongClientTime += ClientCore_OnWrongClientTime;
      ClientCore.OnClientSessionUpdate += ClientCore_OnClientSessionUpdate;
      // Registers this instance as the INotificationDispatcher whose On*Notification methods show
      // balloons.
      ClientCore.NotificationDispatcher = this;
    }

    private void ClientCore_OnWrongClientTime(object sender, EventArgs e)
    {
      // BeginInvoke queues the warning without blocking the raising thread, unlike the other
      // handlers, which use Invoke.
      Dispatcher.BeginInvoke(
        new Action(() => ShowWarning("Ora errata",
          "Attenzione: l'orario del PC non è sincronizzato. " +
          "Eseguire manualmente la sincronizzazione.")));
    }

    private void ClientCore_OnMirolorShutdown(object sender, MirolorShutdownEventArgs e)
    {
      // Both calls use Invoke, so the raising thread waits until the window is shown and the icon
      // updated; nothing is done when Application.Current is null.
      Current?.Dispatcher.Invoke(ShowMainWindow);
      Current?.Dispatcher.Invoke(() => UpdateTrayIcon(ComputeConnectedServerInfo(e), IconOrange));
    }

    private void ClientCore_OnClientLogin(object sender, ClientUpdateEventArgs e)
    {
      Current?.Dispatcher.Invoke(() => UpdateTrayIcon(ComputeConnectedServerInfo(e), IconOrange));
    }

    private void ClientCore_OnClientSessionUpdate(object sender, ClientUpdateEventArgs e)
    {
      Current?.Dispatcher.Invoke(() => UpdateTrayIcon(ComputeConnectedServerInfo(e), IconOrange));
    }

    private void ClientCore_OnClientLogout(object sender, EventArgs e)
    {
      Current?.Dispatcher.Invoke(() => UpdateTrayIcon(UnknownHost, IconPlain));
    }

    private void ClientCore_OnClientHandshake(object sender, ClientHandshakeEventArgs e)
    {
      // The tooltip has three lines: user, system name, then the text from
      // ComputeConnectedServerInfo.
      Current?.Dispatcher.Invoke(() =>
        UpdateTrayIcon($"Utente: {e.Username}\nSistema: {e.VnotName}\n{ComputeConnectedServerInfo(e)}", IconGreen));
    }

    private void DoAccessLog(object sender, ClientHandshakeEventArgs e)
    {
      // Not awaited: the handshake event does not wait for logging, and no code here observes a
      // failure of the task.
      Task.Run(() => { AccessLogger?.LogAccess(e.Username, e.VnotName); });
    }

    private void DoActivationCodeCheck(object sender, ClientHandshakeEventArgs e)
    {
      Task.Run(() => DoActivationCodeCheckInternal(e.VnotName));
    }

    private void DoActivationCodeCheckInternal(string vnotName)
    {
      try
      {
        var cfg = ConfigurationFactory.GetClientConfiguration();
        if (cfg.ChecksConfiguration != null)
        {
          // Warnings are shown modally on the UI thread while the worker thread waits.
          ActivationCheckHelper.DoCheck(cfg.ChecksConfiguration.ActivationCodeCheck, vnotName, cfg.ClientActivationCode,
            message => Dispatcher.Invoke(() => new WarningDialog(message).ShowDialog()));
        }
      }
      catch (Exception e)
      {
        Log.Error(e, "Errore durante la verifica dell'hardware");
      }
    }

    /// <summary>
    /// Touches the TaskbarIcon, so it must run on the UI thread; startup and the
    /// dispatcher-marshalled handlers satisfy this.
    /// </summary>
    private void UpdateTrayIcon(string toolTipText, string iconSource)
    {
      NotifyIcon.ToolTipText = toolTipText;
      // A new BitmapImage is built from the pack URI on each call.
      NotifyIcon.IconSource = new BitmapImage(new Uri(iconSource));
    }

    private void InitLogger()
    {
      // A logger failure goes to the console and does not stop startup.
      try
      {
        LogHelper.Instance.InitLogger();
      }
      catch (Exception e)
      {
        Console.WriteLine(e);
      }
    }

    private void ClientCore_OnClientException(object sender, ClientExceptionEventArgs e)
    {
      // Only the exception message is shown; the exception is not logged here.
      Dispatcher.Invoke(() => ShowError("Errore", e.Exception.Message));
    }

    private void ClientCore_SessionTransferred(object sender, EventArgs e)
    {
      // Everything runs on the UI thread: the session is logged out, the main window returns to
      // the login page and comes to the front, then the user is told.
      Dispatcher.Invoke(() =>
      {
        ClientCore.Logout();

        ClientMainWindow.NavigationService.Navigate(new LoginPage());
        ClientMainWindow.Visibility = Visibility.Visible;
        ClientMainWindow.Activate();

        ShowInfo("Trasferimento sessione", "La sessione è stata trasferita");
      });
    }

    private void NotifyIcon_TrayLeftMouseDown(object sender, RoutedEventArgs e)
    {
      ToggleMainWindowVisibility();
    }

    private void ShowMainWindow()
    {
      var mainWindow = ClientMainWindow;

      mainWindow.Visibility = Visibility.Visible;
      mainWindow.Activate();
    }

    private void ToggleMainWindowVisibility()
    {
      var mainWindow = ClientMainWindow;

      // IsVisible reflects the new Visibility right away, so Activate runs only when the window
      // was just shown.
      mainWindow.Visibility = mainWindow.IsVisible ? Visibility.Hidden : Visibility.Visible;

      if (mainWindow.IsVisible)
      {
        mainWindow.Activate();
      }
    }

    private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
      // Marking the exception handled keeps the application running; its message goes through
      // ErrorTranslator before display.
      e.Handled = true;
      
      Log.Error(e.Exception, "Errore imprevisto");

      ShowError("Errore", ErrorTranslator.TranslateErrorMessage(e.Exception.Message));
    }

    /// <summary>
    /// The four Show methods differ only in balloon icon and must be called on the UI thread.
    /// </summary>
    internal void ShowError(string title, string message)
    {
      NotifyIcon.ShowBalloonTip(title, message, BalloonIcon.Error);
    }

    internal void ShowInfo(string title, string message)
    {
      NotifyIcon.ShowBalloonTip(title, message, BalloonIcon.Info);
    }

    internal void ShowWarning(string title, string message)
    {
      NotifyIcon.ShowBalloonTip(title, message, BalloonIcon.Warning);
    }

    internal void ShowGeneric(string title, string message)
    {
      NotifyIcon.ShowBalloonTip(title, message, BalloonIcon.None);
    }

    private void CtxMostraNascondi_Click(object sender, RoutedEventArgs e)
    {
      ToggleMainWindowVisibility();
    }

    private void CtxEsci_Click(object sender, RoutedEventArgs e)
    {
      Current.Shutdown();
    }

    private void CtxSettings_Click(object sender, RoutedEventArgs e)
    {
      ConfigurationWindow.ShowConfiguration();
    }

    private void CtxAssistenza_Click(object sender, RoutedEventArgs e)
    {
      DependencyFactory.CreateTeamviewerOpener().Invoke();
    }

    private void CtxRiconnetti_Click(object sender, RoutedEventArgs e)
    {
      ReconnectDialog.Reconnect(() => ClientCore.RestartClient());
    }

    public void OnSuccessNotification(string title, string message)
    {
      // Each notification is shown synchronously on the UI thread, then logged; success and
      // information both use the info balloon.
      Dispatcher.Invoke(() => ShowInfo(title, message));
      Log.Information("Ricevuta notifica SUCCESS: {} {}", title, message);
    }

    public void OnInformationNotification(string title, string message)
    {
      Dispatcher.Invoke(() => ShowInfo(title, message));
      Log.Information("Ricevuta notifica INFORMATION: {} {}", title, message);
    }

    public void OnGenericNotification(string title, string message)
    {
      Dispatcher.Invoke(() => ShowGeneric(title, message));
      Log.Information("Ricevuta notifica GENERIC: {} {}", title, message);
    }

    public void OnWarningNotification(string title, string message)
    {
      Dispatcher.Invoke(() => ShowWarning(title, message));
      Log.Information("Ricevuta notifica WARNING: {} {}", title, message);
    }

    public void OnErrorNotification(string title, string message)
    {
      Dispatcher.Invoke(() => ShowError(title, message));
      Log.Information("Ricevuta notifica ERROR: {} {}", title, message);
    }

    #region dispose

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the mutex is managed; the finalizer path, with disposing false, releases nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        singleInstanceMutex?.Dispose();
      }
    }

    ~App()
    {
      Dispose(false);
    }
    #endregion
  }
}
