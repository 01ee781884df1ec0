/*
 * Sends an already-built MIME message, read from a file, over SMTP with MailKit. SendMail loads
 * the message and opens an SmtpClient with a protocol logger. It applies the optional timeout,
 * connects with the security mode mapped from the server config, and authenticates only when
 * credentials are given. Finally it sends and disconnects. With debug enabled, the SMTP exchange
 * is appended to a temp log file.
 */
using Mirolor.Client.Config;
using Mirolor.Sipp.Api.Payloads;
using System.IO;
using MimeKit;
using MailKit.Net.Smtp;
using System.Threading;
using MailKit.Security;
using Mirolor.Client.Properties;
using MailKit;
using System.Net.Security;

namespace Mirolor.Client.Core
{
    sealed class MailHelper
    {
        private readonly IClientConfiguration configuration;
        public MailHelper(IClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public void SendMail(string mailPath, MailServerConfig config, MailCredentials credentials)
        {   
            try
            {
                using (var stream = File.OpenRead(mailPath))
                {
                    MimeMessage msg = MimeMessage.Load(stream);
                    using (IProtocolLogger logger = BuildProtocolLogger())
                    using (SmtpClient smtpClient = new SmtpClient(logger))
                    {
                        if (config.HasTimeout())
                        {
                            // MailKit's Timeout is in milliseconds.
                            smtpClient.Timeout = config.Timeout.Value;
                        }
                        smtpClient.Connect(config.Host, config.Port, GetSecurity(config));
                        if (credentials != null)
                        {
                            smtpClient.Authenticate(credentials.Username, credentials.Password);
                        }
                        smtpClient.Send(msg);
                        // Disconnect(true) sends QUIT before closing the connection.
                        smtpClient.Disconnect(true);
                    }
                }
            }
            catch (AuthenticationException e)
            {
                // Only authentication failures are rewrapped, with a localized message and the
                // original as the inner exception. Connection and send errors propagate unchanged.
                throw new AuthenticationException(Resources.ErrMailAuthFailed, e);
            }
        }

        /// <summary>
        /// Appending means every send in debug mode adds to the same maildebug.log. The caller's
        /// using block disposes the logger.
        /// </summary>
        private IProtocolLogger BuildProtocolLogger()
        {
            if (configuration.DebugEnabled)
            {
                return new ProtocolLogger(DependencyFactory.CreateTempHelper()
                    .GetTempFilePath("maildebug.log"), append: true);
            }
            else
            {
                return new NullProtocolLogger();
            }
        }

        /// <summary>
        /// Checked in the order SSL, STARTTLS, none. Any other setting falls back to Auto, letting
        /// MailKit choose from the port.
        /// </summary>
        private static SecureSocketOptions GetSecurity(MailServerConfig config)
        {
            if (config.IsSecuritySsl()) return SecureSocketOptions.SslOnConnect;
            else if (config.IsSecurityStarttls()) return SecureSocketOptions.StartTls;
            else if (config.IsSecurityNone()) return SecureSocketOptions.None;
            else return SecureSocketOptions.Auto;
        }
    }
}
