/*
 * Merges the printers installed on this machine with previously stored printer settings. An
 * installed printer whose Id is already stored is returned as the stored object, keeping its saved
 * flags. A new one is created and hidden when its name is in the exact-name list or matches one of
 * the patterns. Stored printers that are no longer installed are left out of the result.
 */
namespace Mirolor.Client.Config
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    internal class PrintersHelper
    {
        public ICollection<Client.Config.Printer> GetPrinters(ICollection<Client.Config.Printer> storedPrinters)
        {
            // A HashSet, so the result depends on how Printer defines equality, and a printer
            // equal to one already added is skipped.
            var printers = new HashSet<Client.Config.Printer>();
            var storedPrintersDict = GetDictionaryFor(storedPrinters);


            foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                var currentPrinter = new Client.Config.Printer(printerName) { Name = printerName };
                if (storedPrintersDict.ContainsKey(currentPrinter.Id))
                {
                    printers.Add(storedPrintersDict[currentPrinter.Id]);
                }
                else
                {
                    currentPrinter.IsHidden = IsBlackListed(currentPrinter);
                    printers.Add(currentPrinter);
                }
            }

            return printers;
        }

        private static IDictionary<string, Client.Config.Printer> GetDictionaryFor(ICollection<Client.Config.Printer> storedPrinters)
        {
            var result = new Dictionary<string, Client.Config.Printer>();
            if (storedPrinters != null)
            { 
                foreach (var printer in storedPrinters)
                {
                    // Dictionary.Add throws on a repeated Id, so stored printers must have unique
                    // Ids.
                    result.Add(printer.Id, printer);
                }
            }
            return result;
        }

        private readonly ISet<string> BlacklistedNames = new HashSet<string>
        {
            "Fax",
            "HP ePrint",
            "Microsoft XPS Document Writer",
            "PDFCreator",
            "Microsoft Print to PDF",
            "Send to OneNote 2016",
            "OneNote for Windows 10"
        };

        /// <summary>
        /// The patterns are case-insensitive and match anywhere in the name, so any name containing
        /// pdf, fax, xps or one note is hidden, e.g. "Office Fax 2".
        /// </summary>
        private readonly IList<Regex> Regexes = new List<Regex>
        {
            new Regex(".*one ?note.*", RegexOptions.IgnoreCase | RegexOptions.Compiled),
            new Regex(".*pdf.*", RegexOptions.IgnoreCase | RegexOptions.Compiled),
            new Regex(".*fax.*", RegexOptions.IgnoreCase | RegexOptions.Compiled),
            new Regex(".*xps.*", RegexOptions.IgnoreCase | RegexOptions.Compiled)
        };

        private bool IsBlackListed(Config.Printer curr)
        {
            // The exact-name check is case-sensitive; the patterns below catch case variants.
            if (BlacklistedNames.Contains(curr.Name))
            {
                return true;
            }

            foreach (var regex in Regexes)
            {
                if (regex.IsMatch(curr.Name))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
