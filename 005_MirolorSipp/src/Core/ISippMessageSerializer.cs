using Mirolor.Sipp.Api;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Serializzatore di messaggi del protocollo Mirolor IPP
    /// </summary>
    public interface ISippMessageSerializer
    {
        /// <summary>
        /// Serializza un messaggio in JSon
        /// </summary>
        /// <param name="toSerialize">Il messaggio da serializzare</param>
        /// <returns>Il messaggio serializzato</returns>
        string SerializeMessage(SippMessage toSerialize);

        /// <summary>
        /// Deserializza un messaggio
        /// </summary>
        /// <param name="toDeserialize">La stringa da deserializzare</param>
        /// <returns>Il messaggio deserializzato</returns>
        SippMessage DeserializeMessage(string toDeserialize);
    }
}
