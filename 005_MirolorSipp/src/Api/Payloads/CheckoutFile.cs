namespace Mirolor.Sipp.Api.Payloads
{
    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP CheckoutFile
    /// </summary>
    public class CheckoutFile : ISippPayload
    {
        /// <summary>
        /// Identificativo di checkout
        /// </summary>
        public long CheckoutId { get; set; }

        /// <summary>
        /// Url del file da prelevare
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
        /// Il filepath originale del file
        /// </summary>
        public string Filepath { get; set; }
        /// <summary>
        /// File Id
        /// </summary>
        public long FileId { get; set; }
        /// <summary>
        /// Identificativo utente che effettua il checkout
        /// </summary>
        public string OperatoreId { get; set; }
        /// <summary>
        /// Prartica id
        /// </summary>
        public long PraticaId { get; set; }
        /// <summary>
        /// Il codice della pratica del file
        /// </summary>
        public string CodicePratica { get; set; }
        /// <summary>
        /// Checksum iniziali del file al momento del download per verificare che il file sul server DAV non è stato modificato
        /// </summary>
        public string Checksum { get; set; }
    }
}
