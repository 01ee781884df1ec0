/*
 * Describes a configured printer whose identity is its Id alone: equality and hashing ignore the
 * name, flags and timeout, so a set holds one entry per Id. Description shows the custom name when
 * one is given, and auto-print is on only for a positive timeout.
 */
using Newtonsoft.Json;
using System;

namespace Mirolor.Client.Config
{
    [Serializable]
    public class Printer
    {
        public string Id { get; private set; }
        public string Name { get; set; }
        public string CustomName { get; set; }
        public bool IsDefault { get; set; }
        public int? AutoPrintTimeout { get; set; }

        public bool IsAutoPrint
        {
            get { return (AutoPrintTimeout ?? 0) > 0; }
        }

        public bool IsHidden { get; set; }

        /// <summary>
        /// Ignored by JSON because it is derived; a blank or whitespace custom name falls back to
        /// Name.
        /// </summary>
        [JsonIgnore]
        public string Description
        {
            get { return string.IsNullOrWhiteSpace(CustomName) ? Name : CustomName; }
        }

        public Printer(string id)
        {
            this.Id = id;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }

            Printer other = (Printer)obj;
            return Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
