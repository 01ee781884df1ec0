/*
 * Contract for the client core. It covers login and logout, restarting the client, listing webtops
 * as application statuses, and starting, stopping or resuming applications and their emulator
 * sessions. Those actions report success as a boolean. Lifecycle changes, exceptions, handshakes
 * and shutdowns are raised as events, and several of them carry a service name and URI.
 */
using System;
using System.Collections.Generic;
using Mirolor.Common.Core.Sipp;

namespace Mirolor.Common.Core.Client
{
    public interface IClientCore
    {
        void Login (string username, string password);
        void Logout();
        
        bool RestartClient();

        ICollection<IApplicationStatus> GetWebtops();
        
        bool StartMainApplication();
        bool StartApplication (IApplication toStart);
        bool StopApplication  (IEmulatorSession toStop);
        bool ResumeApplication(IEmulatorSession toResume);

        event EventHandler<ClientUpdateEventArgs>     OnClientSessionUpdate;
        event EventHandler                            OnClientSessionTransferred;
        event EventHandler<ClientExceptionEventArgs>  OnClientException;
        event EventHandler<ClientHandshakeEventArgs>  OnClientHandshake;        
        event EventHandler<ClientUpdateEventArgs>     OnClientLogin;
        event EventHandler                            OnClientLogout;
        event EventHandler<MirolorShutdownEventArgs>   OnMirolorShutdown;

        event EventHandler OnWrongClientTime;
        
        /// <summary>
        /// Settable dispatcher that receives titled success, information, generic, warning and
        /// error notifications.
        /// </summary>
        INotificationDispatcher NotificationDispatcher { get; set; }
        
        void SendWildixCall(string type, string callerNumber, string callerName);
    }
}
