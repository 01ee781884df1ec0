using Newtonsoft.Json;
using Serilog.Core;

namespace Mirolor.Sipp.Api
{
    /// <summary>
    /// Messaggio del protocollo SIPP
    /// </summary>
    public class SippMessage
    {
        /// <summary>
        /// Written to every outgoing message by the ProtocolVersion default.
        /// </summary>
        public const int CurrentProtocolVersion = 2;

        /// <summary>
        /// Id del messaggio a cui corrisponde questa risposta
        /// </summary>
        public string ReplyOfId { get; set; }
        
        /// <summary>
        /// La versione di protocollo utilizzato dal mittente per interpretare il messaggio
        /// </summary>
        public int ProtocolVersion { get; set; } = CurrentProtocolVersion;

        /// <summary>
        /// Id del messaggio in formato unix timestamp per confronto universale tra sistemi
        /// </summary>
        public long Timestamp { get; set; } = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();

        /// <summary>
        /// Id del messaggio SIPP
        /// </summary>
        public string MessageId { get; set; } = System.Guid.NewGuid().ToString();

        /// <summary>
        /// Payload del messaggio SIPP identificato da un tipo specifico
        /// </summary>
        public ISippPayload Payload { get; set; }

        /// <summary>
        /// Every new message gets a fresh MessageId and Timestamp; replies must set ReplyOfId
        /// themselves.
        /// </summary>
        public SippMessage(ISippPayload payload)
        {
            Payload = payload;
        }
    }
}
