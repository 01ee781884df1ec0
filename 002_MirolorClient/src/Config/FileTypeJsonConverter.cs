/*
 * Writes a FileType to JSON as its key string and reads it back through FromSippType, so Duplo
 * round-trips as "duplo". A JSON null or an unknown key reads as a null FileType rather than
 * raising an error.
 */
using Newtonsoft.Json;
using System;

namespace Mirolor.Client.Config
{
    public class FileTypeJsonConverter : JsonConverter<FileType>
    {
        public override FileType ReadJson(JsonReader reader, Type objectType, FileType existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return FileType.FromSippType((string)reader?.Value);
        }

        public override void WriteJson(JsonWriter writer, FileType value, JsonSerializer serializer)
        {
            if (value != null)
            {
                writer?.WriteValue(value.SippType);
            }
            else
            {
                writer?.WriteNull();
            }
        }
    }
}
