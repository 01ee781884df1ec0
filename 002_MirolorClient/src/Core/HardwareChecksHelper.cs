/*
 * Checks the local OS name, CPU model and RAM amount against a HardwareCheck configuration and,
 * when any enabled check fails, builds a warning text and passes it to the callback.
 * DoHardwareChecks validates the configuration, collects the failing check objects in OS, CPU, RAM
 * order, then asks mustDisplayMessage whether enough days have passed since the last warning. That
 * throttle uses the last-write time of lastMessage.txt, which saveLastMessage rewrites just before
 * each callback, so every shown warning restarts the interval. buildMessage chooses plain text or
 * HTML from the configuration and the violations found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mirolor.Client.AccessLog;
using Mirolor.Client.Config;
using Serilog;


namespace Mirolor.Client.Core
{
    internal static class HardwareChecksHelper
    {
        public static void DoHardwareChecks(HardwareCheck config, CheckCallback callback)
        {
            // An invalid configuration stops all checks, so no callback is made and no file is
            // written.
            if (!ConfigIsValid(config))
            {
                Log.Error("DoHardwareCheck CONFIGURAZIONE NON VALIDA");
                return;
            }

            List<CheckViolation> violations = new List<CheckViolation>();

            
            if (config.OsCheck != null && config.OsCheck.Enabled)
            {
                string osVersion = AccessLogUtils.GetOsVersion()?.Trim();
                // A null or blank OS string is never matched, so an unreadable OS never counts as
                // a violation.
                if (!string.IsNullOrEmpty(osVersion) && ContainsPrefix(config.OsCheck.Blacklist, osVersion))
                {
                    violations.Add(config.OsCheck);
                }
            }

            
            if (config.CpuCheck != null && config.CpuCheck.Enabled)
            {
                string cpu = AccessLogUtils.GetCpuModel()?.Trim();

                // Same rule as the OS check: the model must start with a blacklisted prefix,
                // ignoring case, e.g. entry "Intel Celeron" matches "intel celeron N3050".
                if (!string.IsNullOrEmpty(cpu) && ContainsPrefix(config.CpuCheck.Blacklist, cpu))
                {
                    violations.Add(config.CpuCheck);
                }
            }

            
            if (config.RamCheck != null && config.RamCheck.Enabled)
            {
                int ram = AccessLogUtils.GetRam();
                // Equality counts as a violation: with MinimumRam 4 and GetRam returning 4 the
                // check fails.
                if (ram <= config.RamCheck.MinimumRam)
                {
                    violations.Add(config.RamCheck);
                }
            }
            
            // When the day interval has not yet passed, nothing is reported and the file keeps its
            // old timestamp.
            if (violations.Count > 0 )
            {
                if (mustDisplayMessage(daysBetweenMessages(config)))
                {
                    Log.Information("mustDisplayMessage true ");
                    var message = buildMessage(config, violations);
                    Log.Warning("Checks_message: {message}", message);
                    // The file is written before the callback so its timestamp marks this display;
                    // a failed write is ignored, and the next run then measures from the previous
                    // timestamp.
                    saveLastMessage(message);
                    callback.Invoke(message);
                }

            }
            

        }
        

        /// <summary>
        /// Plain text mode lists each violation as "- Message" between Header and Footer. HTML mode
        /// is used only when HtmlEnabled is true and some violation has HtmlMessage or the single
        /// violation has HtmlMessageWhenAlone; it wraps the text in a document styled with
        /// HtmlStyle or a built-in stylesheet.
        /// </summary>
        private static string buildMessage(HardwareCheck config, List<CheckViolation> violations)
        {
        string message = "";
        bool useHtml = config.HtmlEnabled.HasValue && config.HtmlEnabled.Value && (hasHtmlMessages(violations) || hasHtmlAloneMessage(violations));

            
            if (useHtml)
            {
            message = "<html><head><meta charset=\"UTF-8\"><style>";
            if (config.HtmlStyle != null)
                message += config.HtmlStyle + "\r\n";
            else
                message += "@page { size: 21cm 29.7cm; margin: 2cm } p { margin-bottom: 0.25cm; line-height: 115%; background: transparent } body { overflow:'hidden'; font-family: Roboto, Tahoma, sans-serif; font-size: 14px; }\r\n";
            message += "</style></head>";
            message += "<body>";
                // With exactly one violation carrying HtmlMessageWhenAlone, that text replaces the
                // header, list and footer entirely.
                if( hasHtmlAloneMessage(violations))
                { 
                message+= violations[0].HtmlMessageWhenAlone;
                message += "</body></html>";
            }
            else 
            {
                if (config.HtmlBodyHeader != null)
                    message += "\r\n" + config.HtmlBodyHeader + "\r\n";
                else
                    message += "\r\n" + config.Header + "\r\n";

                // Violations without HtmlMessage fall back to their plain Message, without the "-
                // " prefix used in text mode, and each fragment goes through appendMessage so
                // comma-joined fragments read as one sentence.
                foreach (CheckViolation violation in violations)
                {
                    if (violation.HtmlMessage != null)
                        message = appendMessage(message, violation.HtmlMessage + "\r\n");
                        
                    else
                        message = appendMessage(message, violation.Message + "\r\n");
                }


                // The Footer fallback is appended without a trailing line break, unlike
                // HtmlBodyFooter.
                if (config.HtmlBodyFooter != null)
                    message += "\r\n" + config.HtmlBodyFooter + "\r\n";
                else
                    message += "\r\n" + config.Footer;
                message += "</body></html>";
            }
            
        }
        else 
        {
           
            message = config.Header + "\r\n";

            
            foreach (CheckViolation violation in violations)
            {
                message += "- " + violation.Message + "\r\n";
            }
            
            message += "\r\n" + config.Footer;
        }

            return message;
        }

        
        private static string appendMessage(string baseMessage, string lastMessage) 
        {
            // After a trailing comma, optionally followed by white space and one tag, the next
            // fragment's first capital letter is lowered. For example, "RAM,\r\n" followed by
            // "<p>CPU" gives "RAM,\r\n<p>cPU".
            if (Regex.Match(baseMessage, @",\s*(<[^>]*>\s*)?$").Success) {
                string nextLastMessage = Regex.Replace(lastMessage, @"^(<[^>]*>)?[A-Z]", (Match m) => m.ToString().ToLower());
                return (baseMessage + nextLastMessage);
            }
            else return (baseMessage + lastMessage);
        }

        private static bool hasHtmlMessages(List<CheckViolation> violations)
        {
            foreach (CheckViolation violation in violations)
            {
                if (violation.HtmlMessage != null)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool hasHtmlAloneMessage(List<CheckViolation> violations)
        { 
            return violations.Count == 1 && violations[0].HtmlMessageWhenAlone != null;
        }
        
        /// <summary>
        /// Entries are trimmed and blank ones skipped, and the test is a case-insensitive prefix
        /// match on the trimmed value; it also serves the OS string despite the parameter name. An
        /// empty list returns false.
        /// </summary>
        private static bool ContainsPrefix(IList<string> blacklist, string cpu)
        {
            foreach (string item in blacklist)
            {
                string prefix = item.Trim();
                if (!string.IsNullOrEmpty(prefix) && cpu.Trim().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only Header, Footer and at least one check object are required; a check object counts
        /// even when it is disabled.
        /// </summary>
        private static bool ConfigIsValid(HardwareCheck config)
        {
            return   config != null
                   && config.Header != null
                   && config.Footer != null
                   && (config.RamCheck != null || config.OsCheck != null || config.CpuCheck != null);
        }

        
        /// <summary>
        /// A relative path, so the file is resolved against the process's current working
        /// directory.
        /// </summary>
        private static string getLastMessagePath() 
        {
            return "lastMessage.txt";
        }
        private static void saveLastMessage(string message) 
        {
            try
            {
                File.WriteAllText(getLastMessagePath(), message);

            }
            catch (Exception) { };

        }

        /// <summary>
        /// A missing file yields a fixed early date, so the elapsed time spans decades and the
        /// first warning is shown unless Days is larger than that.
        /// </summary>
        private static DateTime getLastMessageDate() 
        {
            string path = getLastMessagePath();
            Log.Information("getLastMessageDate_getLastMessagePath = "+ path);
            if (File.Exists(path))
            {
                return File.GetLastWriteTime(getLastMessagePath());
            }
            else 
            {
             return new DateTime(2001, 1,1);
            }

        }
        /// <summary>
        /// A null Days becomes 0, which makes mustDisplayMessage true on every run.
        /// </summary>
        private static int daysBetweenMessages(HardwareCheck config)
        {
            if (config.Days.HasValue)
                return config.Days.Value;
                else 
                    return 0; 
        }

        /// <summary>
        /// Compares fractional days since the last write with the limit, e.g. Days 7 and a file
        /// written 3.5 days ago gives 3.5 &gt;= 7, false, so the warning is held back; after 7 days
        /// it shows again.
        /// </summary>
        private static bool mustDisplayMessage(int days) 
        {
            DateTime lastMessageDate = getLastMessageDate();
            Log.Information("mustDisplayMessage  lastMessageDate="+lastMessageDate.ToString() + " , days=" + days.ToString());
            return ((DateTime.Now - lastMessageDate).TotalDays >= days);
         }


    }



}
