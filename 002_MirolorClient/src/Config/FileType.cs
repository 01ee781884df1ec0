/*
 * Models the fixed set of document kinds as instances of a class with a private constructor, so
 * only the seven static fields exist. Each one pairs a lowercase key used in exchanged data with
 * an Italian description, which ToString returns for display. FromSippType turns a key back into
 * the matching instance, and equality and hashing follow the key, so instances behave as values in
 * sets and dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Mirolor.Client.Config
{
    [Serializable]
    public class FileType
    {
        public static readonly FileType Generico = new FileType("generico", "Documenti generici");
        public static readonly FileType VisuraGenerica = new FileType("visura_generica", "Visure generiche");
        public static readonly FileType RicevutaGenerica = new FileType("ricevuta_generica", "Ricevute generiche");
        public static readonly FileType DocumentoIdentita = new FileType("documento_identita", "Documenti d'identità");
        public static readonly FileType Duplo = new FileType("duplo", "Dupli");
        public static readonly FileType EsitoVoltura = new FileType("esito_voltura", "Esiti volture");
        public static readonly FileType VerificaFirma = new FileType("verifica_firma", "Rapporti di verifica firma");

        /// <summary>
        /// Yields the instances in declaration order; FromSippType scans in this order and returns
        /// the first match.
        /// </summary>
        public static IEnumerable<FileType> Values
        {
            get
            {
                yield return Generico;
                yield return VisuraGenerica;
                yield return RicevutaGenerica;
                yield return DocumentoIdentita;
                yield return Duplo;
                yield return EsitoVoltura;
                yield return VerificaFirma;
            }
        }

        /// <summary>
        /// Matching ignores case, so "DUPLO" and "duplo" both return Duplo; null or an unknown key
        /// returns null instead of throwing.
        /// </summary>
        public static FileType FromSippType(string sippType)
        {
            if (sippType != null)
            {
                foreach (FileType type in Values)
                {
                    if (type.SippType.Equals(sippType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        public string SippType { get; private set; }
        public string Description { get; private set; }

        private FileType(string sippType, string description)
        {
            this.SippType = sippType;
            this.Description = description;
        }

        /// <summary>
        /// Unlike FromSippType, this compares keys with case-sensitive ordinal string equality, and
        /// an object of any other type, including a subclass, is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }

            FileType other = (FileType)obj;
            return SippType == other.SippType;
        }

        public override int GetHashCode()
        {
            return SippType.GetHashCode();
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
