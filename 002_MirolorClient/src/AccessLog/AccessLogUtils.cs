using Serilog;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Mirolor.Client.AccessLog
{
    internal static class AccessLogUtils
    {
        public static AccessLog BuildAccessLog(string clientCode, string username, string vnot)
        {
            var accessLog = new AccessLog
            {
                VersioneClient = GetClientVersion(),
                VersioneDotNet = $"{GetDotnetVersion()} {GetMirolorProtocolVersion()}",
                VnotSerializzazione = GetVnotFromClientCode(clientCode),
                VnotLogin = vnot,
                UtenteMirolor = username,
                DataOraAccesso = DateTime.Now,
                IpPrivato = GetMachineIp(),
                NomeUtentePc = Environment.UserName,
                HostnamePc = GetHostnamePc(),
                ModelloCpu = GetCpuModel(),
                VersioneOs = GetOsVersion(),
                Ram = GetRam(),
                RisoluzioneSchermo = GetScreenResolutions(),
                PresenzaCopiaLocale = IsCopiaLocale().ToString().ToLowerInvariant()
            };
            return accessLog;
        }

        /// <summary>
        /// Recupera la versione dell'applicazione
        /// </summary>
        /// <returns>versione dell'applicazione</returns>
        public static string GetClientVersion()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            return fileVersionInfo.FileVersion;
        }

        public static string GetDotnetVersion()
        {
            var version = RuntimeInformation.FrameworkDescription;
            // Keeps the trailing version number. For example ".NET Framework 4.8.4250.0" gives
            // "4.8.4250.0". If nothing matches, the whole description is returned.
            var match = Regex.Match(version, @".+\s+([0-9\.]+)$");
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return version;
        }

        /// <summary>
        /// Recupera l'IP della macchina
        /// </summary>
        /// <returns>IP della macchina</returns>
        public static string GetMachineIp()
        {
            // Connecting a UDP socket sends no packets. It only chooses the local interface used
            // to route to that address, and the address of that interface is the one returned.
            // With no route, Connect throws and the whole access log is lost.
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
            {
                socket.Connect("8.8.8.8", 65530);
                IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                return endPoint.Address.ToString();
            }
        }

        /// <summary>
        /// Recupera l'hostname del PC
        /// </summary>
        /// <returns>hostname del PC</returns>
        public static string GetHostnamePc()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Recupera il modello della CPU
        /// </summary>
        /// <returns>modello della CPU</returns>
        public static string GetCpuModel()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
            {
                foreach (var obj in searcher.Get())
                {
                    if (obj["name"] != null)
                    {
                        return obj["name"].ToString();
                    }
                }
            }
            return "Sconosciuto";
        }

        /// <summary>
        /// Recupera la versione dell'OS
        /// </summary>
        /// <returns>versione dell'OS</returns>
        public static string GetOsVersion()
        {
            var os = Environment.OSVersion;
            return $"Windows {os.Version} {os.ServicePack}".Trim();
        }

        /// <summary>
        /// Recupera la quantità di RAM in MB
        /// </summary>
        /// <returns>quantità di RAM in MB</returns>
        public static int GetRam()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                var results = searcher.Get();
                foreach (ManagementObject result in results)
                {
                    // TotalVisibleMemorySize is in KB. For example 16777216 KB / 1024 gives 16384
                    // MB. Only the first result is used.
                    return int.Parse($"{result["TotalVisibleMemorySize"]}") / 1024;
                }
            }
            return 0;
        }

        /// <summary>
        /// Recupera la lista dei monitor e le relative risoluzioni
        /// </summary>
        /// <returns>monitor e relative risoluzioni</returns>
        public static string GetScreenResolutions()
        {
            var sb = new StringBuilder();
            foreach (var screen in Screen.AllScreens)
            {
                var res = screen.Bounds;
                // Monitors are joined with "+". For example two screens give
                // "1920x1080+1280x1024".
                sb.Append(res.Width).Append("x").Append(res.Height).Append("+");
            }
            return sb.ToString().TrimEnd('+');
        }

        /// <summary>
        /// Recupera la configurazione VNOT a partire dal codice cliente
        /// </summary>
        /// <returns>configurazione VNOT</returns>
        public static string GetVnotFromClientCode(string clientCode)
        {
            // This is a greedy match, so it cuts at the last dot. For example "ABC.X.1" gives
            // "ABC.X". A code with no dot is returned unchanged. A null code makes Regex.Match
            // throw.
            var match = Regex.Match(clientCode, @"^(.+)\..+$");
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return clientCode;
        }

        /// <summary>
        /// Indica se è attiva la copia locale
        /// </summary>
        /// <returns>true se è attiva la copia locale, false altrimenti</returns>
        public static bool IsCopiaLocale()
        {
            // HOMEPATH has no drive letter, so HOMEDRIVE goes before it.
            var path = Path.Combine(Environment.GetEnvironmentVariable("HOMEDRIVE") + Environment.GetEnvironmentVariable("HOMEPATH"), "Mirolor", "backupClient");
            return Directory.Exists(path);
        }

        public static string GetMirolorProtocolVersion()
        {
            return Environment.GetEnvironmentVariable("MirolorProtocolVersion");
        }
    }
}
