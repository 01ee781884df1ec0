/*
 * Shows the webtops reported by the application's ClientCore as expandable items with their
 * sessions, and routes the page's buttons to start, resume or stop them. Each successful action
 * re-reads the list from ClientCore, because the items are snapshots built by ApplicationItem and
 * SessionItem. A timer started in the constructor checks every 30 minutes whether the login
 * belongs to an earlier date and the time is past the 02:00 threshold, and writes a log entry when
 * it is; logging out turns that timer off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Serilog;
using Mirolor.Client.Config;
using Mirolor.Client.NoMachine;
using Mirolor.Common.Core.Client;
using Mirolor.Sgd;
using Mirolor.Utils;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Interaction logic for WebtopPage.xaml
    /// </summary>
    public partial class WebtopPage : Page
    {
        private const int AUTO_LOGOUT_STARTING_HOUR = 2;
        private const int AUTO_LOGOUT_STARTING_MINUTE = 0;
        private const int ZERO_SECONDS = 0;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread; 30
        /// minutes is 1,800,000 ms.
        /// </summary>
        private readonly Timer autoLogoutTimer = new Timer(System.TimeSpan.FromMinutes(30).TotalMilliseconds);

        private static readonly UserLoginTracer LoginTracer = UserLoginTracer.Instance;

        private static readonly IList<IApplicationHandler> _appHandlers = new List<IApplicationHandler>()
        {
            new NoMachineHandler(),
            new SgdHandler()
        };

        public WebtopPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates ApplicationsList.
            RefreshApplications();
            
            autoLogoutTimer.AutoReset = true;
            autoLogoutTimer.Elapsed += AutoLogoutTimer_Elapsed;
            autoLogoutTimer.Enabled = true;
        }
        
        private void AutoLogoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DateTime datetimeNow = DateTime.Now;

            Log.Information($"Check logout forzato [{DateTime.Now}]");
            
            // The first part is true whenever the login date differs from today's, e.g. a login at
            // 23:00 checked at 00:30 the next day.
            if (!DateTimeUtils.SameDate(LoginTracer.LoginTime, datetimeNow)
                && DateTimeUtils.AfterHour(datetimeNow, AUTO_LOGOUT_STARTING_HOUR, AUTO_LOGOUT_STARTING_MINUTE, ZERO_SECONDS))
            {
                Log.Information($"Eseguo logout forzato da [{LoginTracer.LoggedUser}] loggato dalle [{LoginTracer.LoginTime}].");
            }
        }

        #region Event handlers

        private void LogoutButton_Click(object sender, RoutedEventArgs e)
        {
            // The timer is stopped first so it does not run its check after the user has logged
            // out.
            autoLogoutTimer.Enabled = false;
            App app = (App)Application.Current;
            app.ClientCore.Logout();

            NavigationService.Navigate(new LoginPage());
            
            Application.Current.MainWindow.Visibility = Visibility.Visible;
            Application.Current.MainWindow.Activate();
        }

        private void StartApplicationButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            IApplication app = ((ApplicationItem)btn.DataContext).Application;
            IClientCore core = ((App)Application.Current).ClientCore;

            // The first handler whose CanHandle accepts the application wins, so NoMachineHandler
            // is tried before SgdHandler; with no match the result is false and the list is not
            // refreshed.
            bool result = _appHandlers.FirstOrDefault(h => h.CanHandle(app))?.Launch(core, app) ?? false;

            if (result)
            {
                RefreshApplications();
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            RefreshApplications();
        }

        private void RefreshApplications()
        {
            ICollection<IApplicationStatus> webtops = ((App)Application.Current).ClientCore.GetWebtops();
            // A null result leaves the previous list on screen.
            if (webtops != null)
            {
                var items = new List<ApplicationItem>();
                foreach (var w in webtops)
                {
                    items.Add(new ApplicationItem(w));
                }
                ApplicationsList.ItemsSource = items;
            }
        }

        private void ResumeApplicationButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            IEmulatorSession session = ((SessionItem)btn.DataContext).Session;

            if (((App)Application.Current).ClientCore.ResumeApplication(session))
            {
                RefreshApplications();
            }
        }

        private void StopApplicationButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            IEmulatorSession session = ((SessionItem)btn.DataContext).Session;

            if (((App)Application.Current).ClientCore.StopApplication(session))
            {
                RefreshApplications();
            }
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            ConfigurationWindow.ShowConfiguration();
        }
        
        #endregion
    }

    public class ApplicationItem
    {
        public IApplication Application { get; private set; }
        /// <summary>
        /// CommonName is preferred; ApplicationName is used when it is null.
        /// </summary>
        public string Description => Application?.CommonName ?? Application?.ApplicationName;
        public bool IsExpanded { get; set; }

        public ICollection<SessionItem> Sessions { get; private set; }

        public ApplicationItem(IApplicationStatus status)
        {
            var app = status?.Application;
            // Both a null status and a status without an application raise ArgumentNullException.
            if (app == null) throw new System.ArgumentNullException(nameof(status));

            Application = app;
            // Null Sessions makes the comparison null, which is false, so the item starts
            // collapsed.
            IsExpanded = status.Sessions?.Count > 0;
            Sessions = new List<SessionItem>();
            if (status.Sessions != null)
            {
                foreach (var session in status.Sessions)
                {
                    Sessions.Add(new SessionItem(session));
                }
            }
        }
    }

    public class SessionItem
    {
        public IEmulatorSession Session { get; private set; }
        public string Description { get; private set; }

        public SessionItem(IEmulatorSession session)
        {
            Session = session ?? throw new System.ArgumentNullException(nameof(session));
            // LaunchTime is read as a Unix epoch value, and the text uses the current culture's
            // short time and short date formats.
            DateTime date = DateTimeUtils.FromUnixEpoch(session.LaunchTime);
            Description = $"Sessione avviata alle {date:t} del {date:d}";
        }
    }
}
