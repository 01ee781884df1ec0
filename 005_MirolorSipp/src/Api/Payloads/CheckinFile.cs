namespace Mirolor.Sipp.Api.Payloads
{
    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP CheckinFile
    /// </summary>
    public class CheckinFile : ISippPayload
    {
        /// <summary>
        /// Identificativo di checkout
        /// </summary>
        public long CheckoutId { get; set; }

        /// <summary>
        /// Url del file da cui prelevare i dati delle modifiche al file dalla postazione Client
        /// </summary>
        public string DavUrl { get; set; }
        
        // Info del file al quale appartiene il blob

        /// <summary>
        /// Il nome del file nel Blob Storage
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Il percorso dello storage associato al file
        /// </summary>
        public string Percorso { get; set; }
        /// <summary>
        /// Il percorso originale del file per permetterne la cancellazione una volta ultimato l'upload
        /// </summary>
        public string FilePath { get; set; }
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
        /// Nuovo checksum del file per verifica consistenza durante l'upload in DAV
        /// </summary>
        public string Checksum { get; set; }
        /// <summary>
        /// Checksum iniziali del file al momento del download per verificare che il file sul server DAV non è stato modificato
        /// </summary>
        public string InitialChecksum { get; set; }
        
        /// <summary>
        /// Richiede al client di cancellare il file ad operazione avvenuta
        /// </summary>
        public bool RequestFileDeleteOnSuccess { get; set; }
    }
}
