/*
 * Compares a remote update descriptor with the running version and, when an entry applies,
 * downloads its package, checks the SHA-256 and launches an embedded updater before calling the
 * host's exit callback. Start drives this: DownloadUpdateInfo fetches and parses the descriptor
 * with the shared WebClient and InfoParser, extractInfoForMachine picks the entry for the client,
 * and a version test decides whether to go on. getClientsVersion runs the same resolution for many
 * clients without downloading packages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Serilog;
using System.Linq;
using System.Text.RegularExpressions;
namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Esegue l'aggiornamento dei programmi MIROLOR
    /// </summary>
    public class MirolorAutoUpdater : IAutoUpdater
    {

        /// <summary>
        /// Il parser delle informazioni di versione
        /// </summary>
        public IUpdateInfoParser InfoParser { get; set; } = new JsonUpdateInfoParser();
        /// <summary>
        /// L'implementazione del servizio di recupero del percorso del processo corrente
        /// </summary>
        public IProcessInfoRetriever ProcessInfoRetriever { get; set; } = new ProcessInfoRetriever();
        /// <summary>
        /// Il client web per scaricare il pacchetto di aggiornamento
        /// </summary>
        public WebClient WebClient { get; set; } = new WebClient();
        /// <summary>
        /// La cartella in cui scaricare il pacchetto.
        /// </summary>
        /// <remarks>Se non specificato, verrà utilizzata la cartella temporanea del Sistema Operativo</remarks>
        public String TempFolder { get; set; } = Path.GetTempPath();

        /// <summary>
        /// Indica se la procedura di aggiornamento deve tentare di elevare i privilegi se necessario o meno
        /// </summary>
        public Boolean RunUpdateAsAdmin { get; set; } = true;

        /// <summary>
        /// Callback delegate da esegiare al fine di chiedere all'utente di confermare l'aggiornamento, prima del download
        /// </summary>
        public AskUserConfirm ConfirmDelegate { get; set; }

        /// <inheritdoc />
        public void Start(Uri updateUrl, Version currentVersion, string programName, ExitCallback exitCallback, string machine = null, String ?clientId = null)
        {
            Log.Information("AutoUpdate_Start MACHINE=" + machine + ", baseVersion="+ currentVersion);
            // Only these three are required; a null programName becomes an empty quoted argument,
            // and a null or blank machine makes extractInfoForMachine return the root descriptor.
            if (updateUrl == null) { throw new ArgumentNullException(nameof(updateUrl)); }
            if (currentVersion == null) { throw new ArgumentNullException(nameof(currentVersion)); }
            if (exitCallback == null) { throw new ArgumentNullException(nameof(exitCallback)); }

            Log.Debug("Avvio aggiornamento con parametri {url} {version} {programName}", updateUrl, currentVersion, programName);

            var parentUpdateInfo = DownloadUpdateInfo(updateUrl);
            var clientInfo = new ClientInfo(machine, machine, currentVersion, clientId);
            
            var updateInfo = extractInfoForMachine(parentUpdateInfo, clientInfo);

            // The test below proceeds on a higher Version, or on a lower one when the entry's
            // baseVersion string equals currentVersion.ToString(); current 2.1 with Version 2.0
            // and baseVersion "2.1" proceeds, while baseVersion "2.1.0" does not, as the
            // comparison is textual. Equal versions never proceed.
            Log.Information("AutoUpdate currentVersion=" + currentVersion + ", updateInfo.version=" + updateInfo.Version?.ToString());
            // Se c'è un aggiornamento disponibile...
            if (currentVersion < updateInfo.Version || ((currentVersion > updateInfo.Version) && (currentVersion.ToString() == updateInfo.BaseVersion)))
            {
                Log.Information("Trovata versione diversa dalla corrente: versioneCorrente={}, updateInfo.version={}, updateInfo.baseVersion={}", currentVersion, updateInfo.Version, updateInfo.BaseVersion);
                // Se non c'è un delegato oppure l'utente conferma
                if (ConfirmDelegate == null || ConfirmDelegate(updateInfo))
                {
                    Log.Debug("Lancio procedura di aggiornamento");
                    // Version plus a timestamp to the second keeps packages from successive runs
                    // from overwriting each other in TempFolder.
                    var downloadPath = Path.Combine(TempFolder, $"update-{updateInfo.Version}-{DateTime.Now:yyyyMMddHHmmss}.zip");
                    WebClient.DownloadFile(updateInfo.UpdateUrl, downloadPath);
                    // A mismatch throws InvalidDataException, so StartUpdate is never reached for
                    // a package whose hash differs from the entry's sha256.
                    Checksum(downloadPath, updateInfo.Sha256);
                    StartUpdate(downloadPath, programName, exitCallback);
                }
                else { Log.Debug("Aggiornamento annullato dall'utente"); }
            }
            else { Log.Debug("Nessun aggiornamento rilevato"); }
        }

        /// <summary>
        /// Client-id keys take priority: the first pass takes the first child, in dictionary
        /// enumeration order, whose key lists ClientId and whose version acceptVersion approves;
        /// only if none qualifies does the second pass try machine pattern keys. Both passes need a
        /// non-blank Machine and a children map, and with no match the root descriptor itself is
        /// returned.
        /// </summary>
        public UpdateInfo extractInfoForMachine(UpdateInfo updateInfoParent, ClientInfo clientInfo)
        {
            Log.Information("extractInfoForMachine machine="+ clientInfo.Machine + ",  version=" + clientInfo.BaseVersion?.ToString() + ", clientId=" + clientInfo.ClientId);
            UpdateInfo updateInfo = null;

            if (clientInfo != null && !string.IsNullOrWhiteSpace(clientInfo.Machine) && updateInfoParent.Children != null)
            {
                foreach (var child in updateInfoParent.Children)
                {
                    if (clientInfo.ClientId != null && childMatchesWithClientId(child.Key, clientInfo.ClientId))
                    {
                        if (acceptVersion(child.Value, clientInfo.BaseVersion))
                        {
                            updateInfo = child.Value;
                            break;
                        }
                    }
                }

                if (updateInfo == null)
                    foreach (var child in updateInfoParent.Children)
                    {
                        // "vnottest" is an unanchored regular expression: for machines whose name
                        // contains it, a key with disallowed characters throws instead of being
                        // skipped.
                        if (childMatches(child.Key, clientInfo.Machine, "vnottest"))
                        {
                            if (acceptVersion(child.Value, clientInfo.BaseVersion))
                            {
                                updateInfo = child.Value;
                                break;
                            }
                        }
                    }
            }

            if (updateInfo == null)
            {
                if (updateInfoParent != null)
                    updateInfo = updateInfoParent;
                else
                    Log.Error("ERRORE NELLA RICERCA DELLE UPDATE INFO: PARENT INFO NULL - QUALCOSA NON VA");
            }

            return updateInfo;
        }

        /// <summary>
        /// True only for keys "clientId:" followed by a comma separated list containing clientId
        /// exactly, case included. Whitespace is stripped from the key but not from clientId, so
        /// "clientId: 12, 34" matches "34" but not " 34".
        /// </summary>
        public bool childMatchesWithClientId(string child, string clientId)
        {
            if (string.IsNullOrWhiteSpace(clientId)) return false;
            string childToConsider = Regex.Replace(child, @"\s+", "");  
            Console.WriteLine("childMatchesWithClientId=> applyToMachines - " + childToConsider);
            if (!string.IsNullOrWhiteSpace(childToConsider) && childToConsider.StartsWith("clientId:"))
            {
                // Drops "clientId" and the next character, which StartsWith guarantees is the
                // colon: "clientId:12,34" becomes "12,34".
                childToConsider = Regex.Replace(childToConsider, @"^clientId.", "");

                string[] clientIds = childToConsider.Split(',');
                if (clientIds.Contains(clientId))
                {
                    Log.Information("childMatchesWithChildId FOUND clientId " + clientId);
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            
            return false;
        }


        /// <summary>
        /// Each comma separated entry is a regex anchored only at the start, so "PC" matches "PC12"
        /// and "." matches any character. An entry beginning with "!" excludes: if the rest
        /// matches, false is returned at once, whatever its position. Key "PC,!PC9" gives true for
        /// "PC12" and false for "PC9A"; a key of exclusions alone never matches. Keys starting with
        /// "clientId:" are left to childMatchesWithClientId.
        /// </summary>
        public bool childMatches(string child, string machine, string raiseExceptionIfNecessaryForMachines)
        {
            string childToConsider = Regex.Replace(child, @"\s+", "");  /*tutti gli spazi di child vengono eliminati */
            bool match = false;
            Console.WriteLine("childMatchesWithClientId=> applyToMachines - " + childToConsider);

            if (!string.IsNullOrWhiteSpace(childToConsider) && !childToConsider.StartsWith("clientId:"))
            {
                string[] machinePatterns = childToConsider.Split(',');

                foreach (string machinePattern in machinePatterns)
                {
                    // Allowed are letters, digits, ".", "!", "[", "]" and "-". One bad entry fails
                    // the whole key, even after an earlier match. An empty entry, as from a
                    // trailing comma, passes this check and its "^" pattern matches every machine.
                    if (!Regex.Match(machinePattern, @"^[a-zA-Z0-9.![\]-]*$").Success)
                    {
                        if (Regex.Match(machine, raiseExceptionIfNecessaryForMachines).Success)
                        {
                            throw new ArgumentException("Caratteri non ammessi in: " + machinePattern + " per " + machine);
                        }
                        Log.Error("Caratteri non ammessi nella string child [" + machinePattern + "]. Sono ammessi lettere, numeri, . ! - e èaremteso quadre");

                        return false;
                    }

                    /* entrato nel loop, quindi l'array vuoto child viene scartato sicuramente */

                    String patternToMatch = machinePattern;
                    Boolean patternAccepted = true;
                    if (machinePattern.StartsWith("!"))
                    {
                        patternAccepted = false;
                        patternToMatch = machinePattern.Substring(1); // il carattere ! viene escluso nel matching
                    }

                    if (Regex.Match(machine, "^" + patternToMatch).Success)
                    {
                        if (patternAccepted)
                        {
                            match = true;
                        }
                        else if (!patternAccepted)
                        {
                            return false;
                        }
                    }
                }

            }
            return match;
        }



        /// <summary>
        /// A null client version accepts any entry. An entry without baseVersion is accepted only
        /// when its Version is higher; otherwise its baseVersion must parse and equal the client
        /// version, where Version equality counts components, so "1.2" does not equal 1.2.0. A
        /// blank baseVersion with a Version not higher reaches the parse, which throws on empty or
        /// null text, and yields false.
        /// </summary>
        private bool acceptVersion(UpdateInfo updateInfo, Version baseVersion)
        {
            Log.Information("ACCEPT VERSION updateInfo.BaseVersion=" + updateInfo.BaseVersion + ", => baseVersion=" + baseVersion?.ToString());
            if (baseVersion == null)
                return true;
            else if (string.IsNullOrWhiteSpace(updateInfo.BaseVersion) && updateInfo.Version > baseVersion)
            {
                return true;
            }
            else
            {
                try {
                    Version comparisonBaseVersion = new Version(updateInfo.BaseVersion);
                    return comparisonBaseVersion == baseVersion;
                }catch (Exception)
                {
                    Log.Error("Errore nella valutazione della versione");
                    return false;
                }
            }
        }

        /// <summary>
        /// Esegue il checksum del pacchetto di aggiornamento
        /// </summary>
        /// <param name="toCheckPath">Il percorso del pacchetto da verificare</param>
        /// <param name="expectedHex">Il valore atteso, in base exadecimal</param>
        private static void Checksum(String toCheckPath, String expectedHex)
        {
            using (var hash = SHA256.Create())
            using (var stream = File.OpenRead(toCheckPath))
            {
                var computed = hash.ComputeHash(stream);
                var expected = HexToByte(expectedHex);
                // SequenceEqual also fails when the expected bytes are not the 32 of a SHA-256
                // digest.
                if (!computed.SequenceEqual(expected))
                {
                    throw new InvalidDataException("Il checksum del pacchetto di aggiornamento non corrisponde.");
                }
            }
        }

        /// <summary>
        /// Each pair of hex digits becomes one byte, either case: "0aFF" gives 0x0A, 0xFF.
        /// </summary>
        private static byte[] HexToByte(String hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return bytes;
        }

        private void StartUpdate(string updatePackage, String programName, ExitCallback exitCallback)
        {
            // The embedded updater bytes replace any earlier copy in TempFolder; it receives the
            // program name, the current executable's folder as output path, the executable to
            // relaunch and the package path, each through QuoteArgument.
            var path = Path.Combine(TempFolder, "Mirolor.Updater.exe");
            File.WriteAllBytes(path, Resources.Mirolor_Updater);
            var parameters = new StringBuilder();
            parameters.Append($"--program-name {QuoteArgument(programName)} ");
            parameters.Append($"--output-path {QuoteArgument(ProcessInfoRetriever.GetProcessDirectory())} ");
            parameters.Append($"--launch-after {QuoteArgument(ProcessInfoRetriever.GetProcessExecutable())} ");
            parameters.Append($"--install-package-path {QuoteArgument(updatePackage)} ");
            var startInfo = new ProcessStartInfo
            {
                FileName = path,
                UseShellExecute = true,
                Arguments = parameters.ToString(),
            };
            if (RunUpdateAsAdmin)
            {
                Log.Debug("Lancio updater come amministratore: {exec} {args}", startInfo.FileName, startInfo.Arguments);
                // The "runas" verb asks for elevation and only works with UseShellExecute set to
                // true, as above.
                startInfo.Verb = "runas";
            }
            else
            {
                Log.Debug("Lancio updater: {exec} {args}", startInfo.FileName, startInfo.Arguments);
            }

            Process.Start(startInfo);
            // Reached only after the updater has been started; if Process.Start throws, for
            // example when elevation is refused, the callback is not invoked.
            exitCallback.Invoke();
        }

        /// <summary>
        /// Racchiude un argomento tra virgolette, applicando l'escape di virgolette e backslash finali
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Backslashes matter only before a double quote, so a run is counted until the next
            // character: before a quote it is written doubled plus one to keep the quote literal,
            // otherwise unchanged. Trailing backslashes are doubled since the closing quote
            // follows. C:\dir\ gives "C:\dir\\", a"b gives "a\"b" and null gives "".
            var quoted = new StringBuilder("\"");
            if (value != null)
            {
                int backslashes = 0;
                foreach (char ch in value)
                {
                    if (ch == '\\')
                    {
                        backslashes++;
                        continue;
                    }
                    if (ch == '"')
                    {
                        quoted.Append('\\', backslashes * 2 + 1);
                    }
                    else
                    {
                        quoted.Append('\\', backslashes);
                    }
                    backslashes = 0;
                    quoted.Append(ch);
                }
                quoted.Append('\\', backslashes * 2);
            }
            quoted.Append('"');
            return quoted.ToString();
        }

        private UpdateInfo DownloadUpdateInfo(Uri updateUrl)
        {
            // An empty or whitespace response makes the default JSON parser throw
            // ArgumentException.
            var info = WebClient.DownloadString(updateUrl);
            return InfoParser.ParseUpdateInfo(info);
        }

        /// <summary>
        /// Downloads the descriptor once and resolves each client, keyed by Machine; Dictionary.Add
        /// throws ArgumentException on two clients with the same Machine and ArgumentNullException
        /// on a null one.
        /// </summary>
        public Dictionary<String, UpdateInfo> getClientsVersion(Uri updateUrl, List<ClientInfo> clients)
        {
            Dictionary<String, UpdateInfo> resultDictionary = new Dictionary<string, UpdateInfo>();


            var parentUpdateInfo = DownloadUpdateInfo(updateUrl);

            
            foreach (var client in clients)
            {
                UpdateInfo updateInfo = extractInfoForMachine(parentUpdateInfo, client);
                resultDictionary.Add(client.Machine, updateInfo);
            }

            return resultDictionary;
        }

    }
}
