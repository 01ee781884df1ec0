namespace Mirolor.Sipp.Api.Payloads
{
    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP DeleteFile
    /// </summary>
    public class DeleteFile : ISippPayload
    {
        /// <summary>
        /// Il nome del file nel Blob Storage
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Il percorso dello storage associato al file
        /// </summary>
        public string Percorso { get; set; }
        /// <summary>
        /// File Id
        /// </summary>
        public long FileId { get; set; }
        /// <summary>
        /// Identificativo utente che effettua il checkout
        /// </summary>
        public string OperatoreId { get; set; }
        /// <summary>
        /// Il codice della pratica del file
        /// </summary>
        public string CodicePratica { get; set; }
        /// <summary>
        /// Checksum iniziali del file al momento del download per verificare che il file sul server DAV non è stato modificato
        /// </summary>
        public string Checksum { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP ExportFedra
    /// </summary>
    public class ExportFedra : ISippPayload
    {
        public string Notaio { get; set; }
        public string CodiceFedra { get; set; }
        public string ScriptFileUrl { get; set; }
        public string ExportFileUrl { get; set; }
        public string PraticaFileUrl { get; set; }
        public string BeforeFileUrl { get; set; }
        /// <summary>
        /// A public field, not a property, preset to an empty list so it is never null unless
        /// assigned.
        /// </summary>
        public System.Collections.Generic.IList<SaveFile> Allegati = new System.Collections.Generic.List<SaveFile>();
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP FileIdChange
    /// </summary>
    public class FileIdChange : ISippPayload
    {
        public long CheckoutId { get; set; }
        public string Percorso { get; set; }
        public long FileId { get; set; }
        public long NewFileId { get; set; }
        /// <summary>
        /// Numeric value with no unit defined in this code.
        /// </summary>
        public long Data { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP GenericResponse
    /// </summary>
    public class GenericResponse : ISippPayload
    {
        /// <summary>
        /// The same strings are written as literals in PctLoginHandler and SendMailHandler; keep
        /// them in step.
        /// </summary>
        public const string TypeSuccess = "success";
        public const string TypeWarning = "warning";
        public const string TypeError = "error";

        /// <summary>
        /// Il tipo di risposta come costante <code>GenericResponse.Type...</code>
        /// vedi le classi di utilità <code>IsSuccess, IsWarning, IsError</code>
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Il messaggio testuale associato alla risposta
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Verifica se il tipo è di Successo
        /// </summary>
        /// <returns><code>true</code> se è di successo</returns>
        public bool IsSuccess() => Type == TypeSuccess;

        /// <summary>
        /// Verifica se il tipo è di Warning
        /// </summary>
        /// <returns><code>true</code> se è di warning</returns>
        public bool IsWarning() => Type == TypeWarning;

        /// <summary>
        /// Verifica se il tipo è di Errore
        /// </summary>
        /// <returns><code>true</code> se è di errore</returns>
        public bool IsError() => Type == TypeError;
    }

    /// <summary>
    /// Richiede di generare un OAuth per l'integrazione con Google
    /// </summary>
    public class GoogleAuthCodeRequest : ISippPayload
    {
        /// <summary>
        /// L'url da contattare con il browser per ottenere il token OAuth
        /// </summary>
        public string Url { get; set; }
    }

    /// <summary>
    /// Risposta alla richiesta di auth code di Google integration con il codice di autenticazione
    /// </summary>
    public class GoogleAuthCodeResponse : ISippPayload
    {
        /// <summary>
        /// Il codice di autenticazione ottenuto
        /// </summary>
        public string AuthCode { get; set; }
        
        /// <summary>
        /// L'url reale di redirezione dissimulato come localhost su una porta casuale
        /// </summary>
        public string RealRedirectUri { get; set; }
    }

    /// <summary>
    /// Sent by the server at connection; it carries the DAV endpoint and credentials used for every
    /// later download and upload.
    /// </summary>
    public class MirolorHandshake : ISippPayload
    {
        /// <summary>
        /// Il nome del postazione nel protocollo VNOT
        /// </summary>
        public string VnotName { get; set; }

        /// <summary>
        /// Il nome dell'utente del Mirolor
        /// </summary>
        public string MirolorUsername { get; set; }
        
        /// <summary>
        /// L'indirizzo base del server DAV da utilizzare per il caricamento dei file vedi <see cref="ISippPayload#DavUrl"/>
        /// </summary>
        public string DavUrl { get; set; }
        
        /// <summary>
        /// Il nome utente del server DAV per l'accesso in sola lettura con ACL
        /// </summary>
        public string DavUsername { get; set; }
        
        /// <summary>
        /// La password del server DAV per l'accesso in sola lettura con ACL
        /// </summary>
        public string DavPassword { get; set; }
    }

    /// <summary>
    /// Identifies this station to the server when it connects.
    /// </summary>
    public class ClientHandshake : ISippPayload
    {
        /// <summary>
        /// Il nome della postazione nel protocollo VNOT
        /// </summary>
        public string ClientId { get; set; }
        
        /// <summary>
        /// Il codice di attivazione nel formato xxx-yyy dove xxx è il codice intero assegnato per l'id e yyy un codice di univocità assegnato da SIPP
        /// </summary>
        public string ActivationCode { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP InviaUnicoSister
    /// </summary>
    public class InviaUnicoSister : ISippPayload
    {
        /// <summary>
        /// Url del file sul server DAV SIPP da prelevare per l'invio al sister
        /// </summary>
        public string DavUrl { get; set; }
        
        /// <summary>
        /// Nome assegnato al file
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP Nop
    /// </summary>
    public sealed class Nop : ISippPayload
    {
    }

    /// <summary>
    /// Richiede di generare un OAuth per l'integrazione con un provider OAuth
    /// </summary>
    public class OAuthCodeRequest : ISippPayload
    {
        /// <summary>
        /// L'url da contattare con il browser per ottenere il token OAuth
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// L'url di redirezione reale per completare il flusso di autorizzazione
        /// </summary>
        public string RedirectUri { get; set; }
    }

    /// <summary>
    /// Risposta alla richiesta di auth code di OAuth integration con il codice di autenticazione
    /// </summary>
    public class OAuthCodeResponse : ISippPayload
    {
        /// <summary>
        /// Il codice di autenticazione ottenuto
        /// </summary>
        public string AuthCode { get; set; }
        
        /// <summary>
        /// L'url reale di redirezione per completare il processo di autenticazione con il provider OAuth
        /// </summary>
        public string RealRedirectUri { get; set; }
    }

    /// <summary>
    /// Richiede di generare un OAuth per l'integrazione con Notartel
    /// </summary>
    public class NotartelAuthCodeRequest : OAuthCodeRequest
    {
    }

    /// <summary>
    /// Risposta alla richiesta di auth code di OAuth integration con il codice di autenticazione
    /// </summary>
    public class NotartelAuthCodeResponse : OAuthCodeResponse
    {
        /// <summary>
        /// Crea una risposta con autocodice
        /// </summary>
        /// <param name="authCode">Il codice di autenticazione ottenuto</param>
        /// <param name="realRedirectUri">L'url reale di redirezione per completare il processo di autenticazione con il provider OAuth</param>
        /// <returns></returns>
        public static NotartelAuthCodeResponse Create(string authCode, string realRedirectUri) 
            => new NotartelAuthCodeResponse() { AuthCode = authCode, RealRedirectUri = realRedirectUri };
    }

    /// <summary>
    /// Richiede di generare un OAuth per l'integrazione con Infocamere
    /// </summary>
    public class InfocamereAuthCodeRequest : OAuthCodeRequest
    {
    }

    /// <summary>
    /// Risposta alla richiesta di auth code di OAuth integration con il codice di autenticazione
    /// </summary>
    public class InfocamereAuthCodeResponse : OAuthCodeResponse
    {
        /// <summary>
        /// Crea una risposta con autocodice
        /// </summary>
        /// <param name="authCode">Il codice di autenticazione ottenuto</param>
        /// <param name="realRedirectUri">L'url reale di redirezione per completare il processo di autenticazione con il provider OAuth</param>
        /// <returns></returns>
        public static InfocamereAuthCodeResponse Create(string authCode, string realRedirectUri) 
            => new InfocamereAuthCodeResponse() { AuthCode = authCode, RealRedirectUri = realRedirectUri };
    }


    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP Notification
    /// </summary>
    public class Notification : ISippPayload
    {
        /// <summary>
        /// Comparisons are case-sensitive and exact; any other string matches none of the Is...
        /// properties.
        /// </summary>
        public const string TypeSuccess = "success";
        public const string TypeInformation = "information";
        public const string TypeWarning = "warning";
        public const string TypeError = "error";
        public const string TypeGeneric = "generic";

        /// <summary>
        /// Il tipo di notifica come costante <code>Notification.Type...</code>
        /// vedi le classi di utilità <code>IsSuccess, IsWarning, IsError</code>
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Il titolo della notifica se vuoto viene utilizzato un titolo di default
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Il messaggio testuale associato alla risposta
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Valida se questa notifica è di tipo successo
        /// </summary>
        public bool IsSuccess => Type == TypeSuccess;

        /// <summary>
        /// Valida se questa notifica è di tipo warning
        /// </summary>
        public bool IsWarning => Type == TypeWarning;

        /// <summary>
        /// Valida se questa notifica è di tipo errore
        /// </summary>
        public bool IsError => Type == TypeError;
        
        /// <summary>
        /// Valida se questa notifica è di tipo informazione
        /// </summary>
        public bool IsInformation => Type == TypeInformation;
        
        /// <summary>
        /// Valida se questa notifica è di tipo generico
        /// </summary>
        public bool IsGeneric => Type == TypeGeneric;
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP OpenFile
    /// </summary>
    public class OpenFile : ISippPayload
    {
        public string DavUrl { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP OpenTeamviewer
    /// </summary>
    public class OpenTeamviewer : ISippPayload
    {
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP PctLogin
    /// </summary>
    public class PctLogin : ISippPayload
    {
        public string CodiceFiscale { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP PctLoginResponse
    /// </summary>
    public class PctLoginResponse : ISippPayload
    {
        /// <summary>
        /// Copied from OTPLogin; Passwd travels in clear inside the message payload.
        /// </summary>
        public string Type { get; set; }
        public string User { get; set; }
        public string Passwd { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP PhoneCall
    /// </summary>
    public class PhoneCall : ISippPayload
    {
        /// <summary>
        /// Numero di telefono utilizzato chiamato
        /// </summary>
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP PresentazioneAtto
    /// </summary>
    public class PresentazioneAtto : ISippPayload
    {
        public string AppUrl { get; set; }
        public string DataUrl { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP PrintPsFile
    /// </summary>
    public class PrintPsFile : ISippPayload
    {
        public string FileUrl { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// When true, the file at FileUrl is gzip-compressed and the printer must decompress it.
        /// </summary>
        public bool IsGzipped { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP ProspettoScadenze
    /// </summary>
    public class ProspettoScadenze : ISippPayload
    {
        public string DavUrl { get; set; }
        public string IndexName { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP SaveFile
    /// </summary>
    public class SaveFile : ISippPayload
    {
        public string DavUrl { get; set; }
        public string Name { get; set; }
        public SaveDestination Destination { get; set; }

        /// <summary>
        /// Decides whether SaveFileHandler saves automatically or asks the user.
        /// </summary>
        public bool HasDestination()
        {
            return Destination != null;
        }
    }

    /// <summary>
    /// Specifica la destinazione di un file utilizzata da vari messaggi nel protocollo.
    /// Contiene destinazione specifiche per ciascuna piattaforma e placeholder generici.
    /// I metodi del client SIPP dovranno eventualmente convertire i placeholder nelle destinazioni corrette e verificarne la validità.
    /// </summary>
    public class SaveDestination
    {
        /// <summary>
        /// Placeholders that the client expands into real platform paths before saving.
        /// </summary>
        public const string TmpDir = "##TMP_DIR##";
        public const string UserHome = "##USER_HOME##";
        public const string Desktop = "##DESKTOP##";
        public const string TmpSubDir = "##TMP_SUB_DIR##";
        public string WindowsDestination { get; set; }
        public string OtherDestination { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP SendMail
    /// </summary>
    public class SendMail : ISippPayload
    {
        public string MimeFileUrl { get; set; }
        public MailServerConfig ServerConfig { get; set; }
        public MailCredentials Credentials { get; set; }
    }

    public class MailServerConfig
    {
        public const string SecurityNone = "none";
        public const string SecurityStarttls = "starttls";
        public const string SecuritySsl = "ssl";
        public string Host { get; set; }
        public int Port { get; set; }
        public string Security { get; set; }
        /// <summary>
        /// A null Timeout means no timeout was given; check it with HasTimeout.
        /// </summary>
        public int? Timeout { get; set; }

        /// <summary>
        /// Comparisons are case-sensitive, so "SSL" matches no security mode.
        /// </summary>
        public bool IsSecuritySsl()
        {
            return Security == SecuritySsl;
        }

        public bool IsSecurityStarttls()
        {
            return Security == SecurityStarttls;
        }

        public bool IsSecurityNone()
        {
            return Security == SecurityNone;
        }

        public bool HasTimeout()
        {
            return Timeout != null;
        }
    }

    public class MailCredentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP VerifySign
    /// </summary>
    public class VerifySign : ISippPayload
    {
        /// <summary>
        /// Url dove viene scaricato da SIPP il file d firmare
        /// </summary>
        public string DavUrl { get; set; }
        /// <summary>
        /// Nome del file davUrl da verificare
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Rappresenta il contesto di firma di un file PDF o CADES. Si può richiedere su un archivio Zip contenente i file da firmare.
    /// </summary>
    public class SignFiles : ISippPayload
    {
        public const string TypeCades = "cades";
        public const string TypePades = "pades";
        /// <summary>
        /// Signature readable as both PAdES and CAdES; SignFilesInfo.IsCades is also true for it.
        /// </summary>
        public const string TypeUnico = "unico";
        
        /// <summary>
        /// cades | pades | unico
        /// </summary>
        public string SignType { get; set; }
        
        /// <summary>
        /// Url dell'archivio zip da firmare. SIPP utilizza il DAV per lo scambio di file anche per velocizzare il processo
        /// di firma in caso di molti file o grande dimensione.
        /// </summary>
        public string ToSignFilesArchiveUrl { get; set; }
        
        /// <summary>
        /// Destinazione Windows di salvataggio automatico entro salvataggio su DAV dell'archivio firmato
        /// </summary>
        public string WindowsDestinationPostSign { get; set; }
        
        /// <summary>
        /// Destinazione Linux/MacOS di salvataggio automatico entro salvataggio su DAV dell'archivio firmato
        /// </summary>
        public string OtherDestinationPostSign { get; set; }

        /// <summary>
        /// Determina se richiede firma Pades
        /// </summary>
        public bool IsPades() => SignType == TypePades;

        /// <summary>
        /// Determina se richiede firma Cades
        /// </summary>
        public bool IsCades() => SignType == TypeCades;

        /// <summary>
        /// Determina se richiede firma verificabile sia con pades che cades
        /// </summary>
        public bool IsUnico() => SignType == TypeUnico;
    }

    public class SignFilesResponse : ISippPayload
    {
        public string SignedFilesArchiveUrl { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP MirolorShutdown
    /// </summary>
    public sealed class MirolorShutdown : ISippPayload
    {
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP TextToSpeech
    /// </summary>
    public class TextToSpeech : ISippPayload
    {
        public string DavUrl { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP UploadFile
    /// </summary>
    public class UploadFile : ISippPayload
    {
        /// <summary>
        /// Allowed values for Type, which decide how the uploaded file is classified.
        /// </summary>
        public const string TypeGenerico = "generico";
        public const string TypeVisuraGenerica = "visura_generica";
        public const string TypeRicevutaGenerica = "ricevuta_generica";
        public const string TypeDocumentoIdentita = "documento_identita";
        public const string TypeDuplo = "duplo";
        public const string TypeEsitoVoltura = "esito_voltura";
        public const string TypeVerificaFirma = "verifica_firma";

        public string Type { get; set; }
        public string DavUrl { get; set; }
        public string Name { get; set; }
        public string SubFolder { get; set; }
    }

    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP WildixCall
    /// </summary>
    public class WildixCall : ISippPayload
    {
        public string Type { get; set; }
        public string CallerNum { get; set; }
        public string CallerName { get; set; }
    }
}
