using Mirolor.Sipp.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Converter json
    /// </summary>
    internal class SippMessageConverter : JsonConverter<SippMessage>
    {
        /// <summary>
        /// Namespace
        /// </summary>
        private const string PayloadTypeNamespace = "Mirolor.Sipp.Api.Payloads.";

        /// <summary>
        /// Proprietà nel json che contiene
        /// il nome del payload
        /// </summary>
        private const string PayloadTypeName = "payloadType";

        /// <summary>
        /// Proprietà nel json che contiene
        /// il payload
        /// </summary>
        private const string PayloadName = "payload";

        /// <summary>
        /// Scrittura
        /// </summary>
        /// <param name="writer">writer json</param>
        /// <param name="value">oggetto da serializzare</param>
        /// <param name="serializer">serializzatore</param>
        public override void WriteJson(JsonWriter writer, SippMessage value, JsonSerializer serializer)
        {
            // The message is serialized with camelCase names using a fresh serializer, not the one
            // passed in, so this converter is not invoked again recursively.
            JToken jObject = JToken.FromObject(value, JsonSerializer.Create(GetSerializerSettings()));
            // A message that does not serialize to an object writes nothing at all.
            if (jObject.Type == JTokenType.Object)
            {
                JObject jsonObj = (JObject)jObject;
                // Only the short class name is written; reading prepends the Payloads namespace,
                // so payload types must live in that namespace.
                string typePayload = value.Payload.GetType().Name;
                jsonObj.Add(new JProperty(PayloadTypeName, typePayload));
                jsonObj.WriteTo(writer);
            }
        }

        /// <summary>
        /// Lettura
        /// </summary>
        /// <param name="reader">reader json</param>
        /// <param name="objectType">Tipo oggetto</param>
        /// <param name="existingValue">Già esiste valore</param>
        /// <param name="hasExistingValue">Esiste valore</param>
        /// <param name="serializer">serializer json</param>
        public override SippMessage ReadJson(JsonReader reader, Type objectType, SippMessage existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            try
            {
                //Inizializzo in readFrom il JToken col classico metodo
                var jToken = JToken.ReadFrom(reader);
                //Controllo se è un JsonObject, altrimenti è un Array e generò eccezione
                if (jToken.Type == JTokenType.Object)
                {
                    //estraggo il json
                    JObject json = (JObject)jToken;
                    // A missing "payloadType" makes GetValue return null and ends in the wrapped
                    // exception below.
                    var payloadTypeName = json.GetValue(PayloadTypeName).ToString();
                    // The type and payload properties are removed so the plain deserialization of
                    // the envelope does not see them.
                    json.Remove(PayloadTypeName);
                    //carico il tipo
                    Type payloadType = Type.GetType(PayloadTypeNamespace + payloadTypeName);
                    //prendo il payload come JsonObject
                    JToken payload = json.GetValue(PayloadName);
                    // Type.GetType with a namespace-only name searches the calling assembly and
                    // mscorlib; an unresolved type gives null and the payload comes back untyped.
                    json.Remove(PayloadName);
                    //deserializzo il json del messageObject
                    var ret = JsonConvert.DeserializeObject<SippMessage>(json.ToString());
                    //deserializzo il payload come il suo tipo concreto
                    var payloadObj = (ISippPayload)JsonConvert.DeserializeObject(payload.ToString(), payloadType);
                    // The payload is assigned afterwards because the envelope deserialization
                    // cannot know its concrete type.
                    ret.Payload = payloadObj;
                    return ret;
                }
            }
            catch (Exception e)
            {
                throw new SippMessageSerializerException("Errore imprevisto durante la deserializzazione", e);
            }
            // Reached only when the JSON is not an object, for instance an array.
            throw new SippMessageSerializerException("Il json da deserializzare non è valido");
        }

        /// <summary>
        /// Settings json
        /// </summary>
        private JsonSerializerSettings GetSerializerSettings()
        {
            var customResolver = new DefaultContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy()
            };

            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = customResolver
            };

            return serializerSettings;
        }
    }
}
