/*
 * Turns SippMessage objects into JSON strings and back through Json.NET, leaving the payload's
 * concrete type to SippMessageConverter. A null message, or a null, empty or whitespace-only
 * string, is rejected with SippMessageSerializerException before Json.NET is called.
 */
using Newtonsoft.Json;
using Mirolor.Sipp.Api;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Serializzatore/Deserializzatore json
    /// </summary>
    public sealed class JsonSippMessageSerializer : ISippMessageSerializer
    {
        /// <summary>
        /// Il converter json gestisce la serializzazione/deserializzazione del payload
        /// </summary>
        private readonly SippMessageConverter converter = new SippMessageConverter();

        public string SerializeMessage(SippMessage toSerialize)
        {
            if (toSerialize != null)
            {
                return JsonConvert.SerializeObject(toSerialize, converter);
            }
            else
                throw new SippMessageSerializerException("Il messaggio da deserializzare non è valido");
        }

        public SippMessage DeserializeMessage(string toDeserialize)
        {
            if (!string.IsNullOrWhiteSpace(toDeserialize))
            {
                return JsonConvert.DeserializeObject<SippMessage>(toDeserialize, converter);
            }
            else
                throw new SippMessageSerializerException("La stringa da deserializzare non è valida.");
        }
    }
}
