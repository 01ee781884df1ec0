namespace Mirolor.Sipp.Api.Payloads
{
    /// <summary>
    /// Payload di rappresentazione di un messaggio SIPP BrowseTo
    /// </summary>
    public class BrowseTo : ISippPayload
    {
        /// <summary>
        /// Address to open, carried by a BrowseTo message.
        /// </summary>
        public string Url { get; set; }
    }
}
