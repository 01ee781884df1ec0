/*
 * Acts on command-line switches at startup. One switch creates a desktop shortcut to the running
 * executable; the other stores a client activation code in the persisted configuration. Arguments
 * are handled one at a time, each inside its own try/catch, so a failing switch is logged and the
 * remaining arguments still run. Unrecognised arguments are ignored, and both switches are matched
 * by case-insensitive prefix.
 */
using IWshRuntimeLibrary;
using Serilog;
using System;
using System.IO;
using System.Linq;

namespace Mirolor.Client.Config
{
    internal static class StartupArgsHelper
    {
        const string CreateShortcutCommand = "--create-desktop-shortcut";
        const string SetClientCodeCommand = "--set-client-code=";

        /// <summary>
        /// Handle startup arguments like:
        /// <list type="bullet">
        /// <item><see cref="CreateShortcutCommand"/> to create desktop shorcut</item> 
        /// <item><see cref="SetClientCodeCommand"/> to set the client activation code</item> 
        /// </list>
        /// </summary>
        /// <param name="args">An array of arguments like: <br/>
        ///                    --create-desktop-shortcut;
        /// </param>
        public static void HandleStartupArgs(string[] args)
        {
            if (args != null)
            {
                foreach (var arg in args)
                {
                    try
                    {
                        Log.Debug("Valuto argomento da riga di comando: {arg}", arg);
                        // Prefix matching means an upper-case form, or extra text after the switch
                        // name, also triggers it.
                        if (arg.StartsWith(CreateShortcutCommand, StringComparison.InvariantCultureIgnoreCase))
                        {
                            CreateDesktopShortcut();
                        }
                        else if (arg.StartsWith(SetClientCodeCommand, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Everything after the equals sign is the code, e.g.
                            // --set-client-code=ABC.12 yields ABC.12; an empty remainder is
                            // rejected in SetClientCode.
                            SetClientCode(arg.Substring(SetClientCodeCommand.Length));
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Errore durante l'esecuzione del comando {cmd}", arg);
                    }
                }
            }
        }

        private static void SetClientCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                Log.Warning("Codice cliente non valido");
                return;
            }

            Log.Information("Imposto codice cliente: {code}", code);
            var conf = ConfigurationFactory.GetClientConfiguration();
            conf.ClientActivationCode = code;
            // The change persists only through SaveConfiguration; if the configuration returned
            // cannot save, the exception reaches the per-argument catch.
            conf.SaveConfiguration();
        }

        private static void CreateDesktopShortcut()
        {
            var lnkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "MIROLOR Client.lnk");
            // An existing shortcut is left untouched, so repeating the switch never overwrites the
            // current link.
            if (System.IO.File.Exists(lnkPath))
            {
                Log.Warning("Impossibile creare collegamento su desktop, esiste già: {lnkPath}", lnkPath);
                return;
            }

            var exePath = GetExePath();
            Log.Information("Creo collegamento su desktop: {exePath} -> {lnkPath}", exePath, lnkPath);
            var shellClass = new WshShell();
            // Uses the Windows Script Host shell object; the .lnk file is written only when Save
            // is called.
            var shortcut = shellClass.CreateShortcut(lnkPath) as IWshShortcut;
            shortcut.TargetPath = exePath;
            shortcut.Description = "Client MIROLOR Studio";
            shortcut.WorkingDirectory = Path.GetDirectoryName(exePath);
            shortcut.Save();
        }

        /// <summary>
        /// Retrieve the exe path from current executing assmebly
        /// </summary>
        /// <returns></returns>
        private static string GetExePath()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.CodeBase.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                .Select(assembly => assembly.CodeBase.Replace("file:///", ""))
                .FirstOrDefault();
        }
    }
}
