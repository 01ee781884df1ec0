using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Mirolor.Utils
{
    /// <summary>
    /// Runs code that may throw and turns any exception into a false result with a fallback value.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>Esegue <paramref name="getter"/>; se fallisce restituisce <c>false</c> e il valore di default</summary>
        public static bool TryGetOrDefault<T>(Func<T> getter, out T value, T defaultValue)
        {
            try
            {
                // Every exception from the getter is caught, not only expected ones. So false is
                // the only reliable sign of failure, even when the getter can legitimately return
                // the default.
                value = getter();
                return true;
            }
            catch (Exception)
            {
                value = defaultValue;
                return false;
            }
        }
    }

    public static class CollectionUtils
    {
        /// <summary>
        /// A null collection counts as empty, so callers need no separate null check.
        /// </summary>
        public static bool IsNullOrEmpty<T>(ICollection<T> collection) => collection == null || collection.Count == 0;
    }

    public static class NumberUtils
    {
        /// <summary>Il numero in coda al testo (es. "stud07" → 7), 0 se non ce n'è</summary>
        public static int GetTrailingInt(string text)
        {
            // The pattern is anchored at the end: "a1b" gives 0 and null gives 0. Trailing digits
            // beyond the int range make int.Parse throw OverflowException.
            var match = Regex.Match(text ?? string.Empty, @"\d+$");
            return match.Success ? int.Parse(match.Value, CultureInfo.InvariantCulture) : 0;
        }
    }

    public static class IEnumerableUtils
    {
        /// <summary>
        /// A matching element that is null is reported as absent, the same as no match.
        /// </summary>
        public static Optional<T> FindFirst<T>(IEnumerable<T> items, Func<T, bool> predicate) =>
            Optional<T>.Of(items.FirstOrDefault(predicate));
    }

    public static class StringUtils
    {
        /// <summary>
        /// Uses an ordinal comparison. An empty string gets the suffix appended, and a null text
        /// throws.
        /// </summary>
        public static string AppendIfMissing(this string text, char suffix) =>
            text.EndsWith(suffix.ToString(), StringComparison.Ordinal) ? text : text + suffix;

        public static string DefaultIfBlank(string text, string defaultValue) =>
            string.IsNullOrWhiteSpace(text) ? defaultValue : text;

        public static bool ContainsIgnoreCase(string text, string toFind) =>
            text != null && toFind != null && text.IndexOf(toFind, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>Divide il testo sul separatore, scartando le parti vuote e gli spazi</summary>
        public static List<string> SplitAsList(string text, string separator) =>
            (text ?? string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
    }

    public static class DateTimeUtils
    {
        public static bool SameDate(DateTime a, DateTime b) => a.Date == b.Date;

        /// <summary>
        /// The comparison is strict, so exactly the given time returns false. The date part is
        /// ignored.
        /// </summary>
        public static bool AfterHour(DateTime value, int hour, int minute, int second) =>
            value.TimeOfDay > new TimeSpan(hour, minute, second);

        /// <summary>Ora locale di un istante espresso in millisecondi dall'epoca Unix</summary>
        public static DateTime FromUnixEpoch(long milliseconds) =>
            DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
    }

    /// <summary>Un valore che può mancare</summary>
    public class Optional<T>
    {
        private readonly T value;

        private Optional(T value, bool present)
        {
            this.value = value;
            IsPresent = present;
        }

        /// <summary>
        /// Only null counts as absent, so a value type is always present.
        /// </summary>
        public static Optional<T> Of(T value) => new Optional<T>(value, value != null);

        public bool IsPresent { get; }

        public T Get => IsPresent ? value : throw new InvalidOperationException("Nessun valore presente");

        public T OrElseThrow(Func<Exception> exceptionSupplier) => IsPresent ? value : throw exceptionSupplier();
    }
}
