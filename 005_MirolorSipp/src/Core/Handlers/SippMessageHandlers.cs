using System;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using Mirolor.Utils;

namespace Mirolor.Sipp.Core.Handlers
{
    /// <summary>
    /// Metodo invocato per causare l'apertura del file passato come parametro
    /// </summary>
    public delegate void FileOpener(string pathToOpen, string name);
    /// <summary>
    /// Metodo invocato per causare l'apertura di un file di checkout
    /// </summary>
    public delegate void CheckoutFileOpener(string pathToOpen, string name);

    public delegate void PhoneCaller(string phoneNumber);
    
    /// <summary>
    /// Called with the Mirolor username and the station name (VnotName) from the handshake
    /// handler; the handshake carries no station description, so the last argument is null.
    /// </summary>
    public delegate void HandshakeNotifier(string mirolorUsername, string vnotName, string vnotDescription);
    
    public delegate void MailSender(string mailFile, MailServerConfig config, MailCredentials credentials);
    
    public delegate ClipboardContent ClipboardRetriever();

    public delegate byte[] DatiCNSRetriever();

    /// <summary>
    /// Returns the OTP credentials for the given tax code; any exception becomes an error reply in
    /// PctLoginHandler.
    /// </summary>
    public delegate OTPLogin PctAuthenticator(string codiceFiscale);

    public delegate void FedraExporter(FedraExportInfo toExport);

    public delegate void OAuthReceiver(OAuthCodeRequest oauthReq, OAuthSuccessCallback onSuccess, OAuthErrorCallback onError);

    public delegate void OAuthSuccessCallback(string authCode, string realRedirectUri);

    public delegate void OAuthErrorCallback(string error);
    
    public interface IFileSaver
    {
        void SaveFileAskUser(string pathToSave, string originalName);
        void SaveFileWithDestination(string pathToSave, string originalName, SaveDestination destination);
    }

    /// <summary>
    /// Rappresenta un gestore generico di messaggi del protocollo SIPP
    /// </summary>
    public interface ISippMessageHandler
    {
        /// <summary>
        /// Gestisce un messaggio del protocollo.
        /// Lancia un SippMessageHandlerException se il tipo di messaggio non è supportato, vedi AcceptMessage
        /// </summary>
        /// <param name="message">Il messaggio da gestire</param>
        /// <returns><code>true</code> se il messaggio può essere eliminato, <code>false</code> quando va processato più tardi</returns>
        bool HandleMessage(SippMessage message, ISippClientContext context);

        /// <summary>
        /// Determina se l'handler permette di gestire il messaggio ricevuto
        /// </summary>
        /// <param name="message">Il messaggio da verificare</param>
        /// <returns><code>true</code> se l'handler supporta il messaggio</returns>
        bool AcceptMessage(SippMessage message);
    }

    /// <summary>
    /// Un verificatore di Time To Live che indica se un messaggio SIPP è scaduto
    /// </summary>
    public interface ITTLVerifier
    {
        /// <summary>
        /// Verifica se il messaggio è "scaduto"
        /// </summary>
        /// <param name="toVerify">Il messaggio da verificare</param>
        /// <returns><code>true</code> se il messaggio è considerato scaduto e quindi da cestinare</returns>
        bool IsExpired(SippMessage toVerify);
    } 

    /// <summary>
    /// Classe base astratta che implementa il pattern di gestione di un messaggio SIPP
    /// </summary>
    /// <typeparam name="T">La tipologia principale di payload supportato dall'handler</typeparam>
    public abstract class AbstractSippMessageHandler<T> : ISippMessageHandler
        where T : ISippPayload
    {
        /// <summary>
        /// Raised for each expired message before it is dropped.
        /// </summary>
        public event EventHandler OnMessageExpired;
        
        /// <summary>
        /// Default TTL of 10 seconds; replace it to accept older messages.
        /// </summary>
        public ITTLVerifier TTLVerifier { get; set; } = new SimpleTTLVerifier();
        
        /// <summary>
        /// Gestisce il payload tipizzato del messaggio
        /// </summary>
        /// <param name="payload">Il payload da gestire tipizzato</param>
        /// <param name="context">Il contesto di esecuzione del client SIPP</param>
        /// <returns><code>true</code> se il messaggio può essere eliminato, <code>false</code> quando va processato più tardi</returns>
        protected abstract bool HandlePayload(SippMessage message, T payload, ISippClientContext context);

        public bool HandleMessage(SippMessage message, ISippClientContext context)
        {
            // The type check comes first, so messages of the wrong type throw instead of being
            // dropped as expired.
            if(AcceptMessage(message))
            {
                if(TTLVerifier.IsExpired(message))
                {
                    Serilog.Log.Warning("Scarto messaggio scaduto: {timestamp} {payload}", message.Timestamp, message.Payload);
                    OnMessageExpired?.Invoke(this, EventArgs.Empty);
                    // An expired message returns true, which by the contract above means delete it.
                    return true;
                }
                // The cast is safe because AcceptMessage has already checked that Payload is T.
                return HandlePayload(message, (T)message.Payload, context);
            }
            throw new SippMessageHandlerException("Il messaggio non è del tipo corretto.");
        }

        public bool AcceptMessage(SippMessage message)
        {
            // A null message or a null payload is never accepted.
            return message != null && message.Payload is T;
        }
    }

    public class SimpleTTLVerifier : ITTLVerifier
    {
        /// <summary>
        /// How long a message stays valid after its Timestamp.
        /// </summary>
        public TimeSpan TTL { get; set; } = TimeSpan.FromSeconds(10);

        public bool IsExpired(SippMessage toVerify)
        {
            if (toVerify?.Payload != null)
            {
                // Cutoff equals now minus TTL, in Unix milliseconds. Example: now 1,000,000 and
                // TTL 10 s give 990,000; Timestamp 990,000 is expired, 990,001 is not.
                var ts = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (long) TTL.TotalMilliseconds;
                return ts >= toVerify.Timestamp;
            }

            // A null message or a message without payload is always treated as expired.
            return true;
        }
    }
    
    /// <summary>
    /// Metodo invocato quando il messaggio a finito di essere ricevuto
    /// </summary>
    public delegate void GoogleAuthReceiver(string url, GoogleAuthSuccessCallback onSuccess, GoogleAuthErrorCallback onError);

    public delegate void GoogleAuthSuccessCallback(string authCode, string realRedirectUri);

    public delegate void GoogleAuthErrorCallback(string error);
}
