using System;
using System.Diagnostics;


namespace Mirolor.Sgd
{
    /// <summary>
    /// Uno starter del TCC, la componente di gestione della virtualizzazione di applicazioni SGD.
    /// </summary>
    /// <since>1.0</since>
    public abstract class AbstractTccStarter : ITccStarter
    {
        // Avvia davvero il processo che fa da wrapper
        public virtual Process StartTcc(TccStartInfo tccStartInfo)
        {
            if (tccStartInfo == null)
            {
                throw new ArgumentNullException(nameof(tccStartInfo));
            }
            // Output is redirected but never read here; if the pipe is not drained, the child can
            // block once it fills.
            var wrapper = new Process();
            wrapper.StartInfo.FileName = GetClientExecutable(tccStartInfo);
            wrapper.StartInfo.Arguments = "-connectioncookie " + QuoteArgument(tccStartInfo.ConnectionCookie) +
                                            " -server " + QuoteArgument(tccStartInfo.Server) +
                                            " -port " + QuoteArgument(tccStartInfo.Port) + 
                                            " -compat-checked -no-browser";
            wrapper.StartInfo.RedirectStandardOutput = true;
            // Redirecting output requires UseShellExecute to be false.
            wrapper.StartInfo.UseShellExecute = false;
            wrapper.StartInfo.CreateNoWindow = true;
            wrapper.Start();
            return wrapper;
        }

        protected abstract string GetClientExecutable(TccStartInfo tccStartInfo);

        // Racchiude il valore tra virgolette, così che non possa introdurre ulteriori argomenti
        private static string QuoteArgument(string value)
        {
            // Embedded quotes are dropped, so a value cannot close its own quoting and add further
            // arguments.
            var text = (value ?? string.Empty).Replace("\"", string.Empty);
            // Trailing backslashes are doubled so the closing quote is not escaped: a\ becomes
            // "a\\".
            var trailingBackslashes = text.Length - text.TrimEnd('\\').Length;
            return "\"" + text + new string('\\', trailingBackslashes) + "\"";
        }
    }
}
