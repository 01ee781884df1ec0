/*
 * Compares the part of an activation code before its first dot with a name, ignoring case, and on
 * a mismatch logs a warning and passes the configured message to a callback. The last name and
 * code are kept so that repeats are skipped.
 */
using Serilog;
using Mirolor.Client.Config;

namespace Mirolor.Client.Core;

internal class ActivationCodeCheckHelper
{
    private string LastActivationCode { get; set; }
    private string LastVnotName { get; set; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void DoCheck(ActivationCodeCheck config, string vnotName, string activationCode, CheckCallback callback)
    {
        // Skips unless both values differ from their last recorded ones.
        if ((config == null) || (vnotName == null) || (vnotName.Equals(LastVnotName))
            || (activationCode == null) || (activationCode.Equals(LastActivationCode)))
            return;

        int dotIndex = activationCode.IndexOf('.');
        // "ABC.123" gives "ABC"; with no dot the whole code is used.
        string vnotCodice = dotIndex >= 0 ? activationCode.Substring(0, dotIndex) : activationCode;

        if (!vnotName.Equals(vnotCodice, System.StringComparison.OrdinalIgnoreCase))
        {
            Log.Warning("Codice di attivazione non coerente: vnotCodice={vnotCodice} vnot={vnot}", vnotCodice, vnotName);
            callback.Invoke(config.Message);
        }

        // Recorded even after a mismatch, so the same pair warns only once.
        LastActivationCode = activationCode;
        LastVnotName = vnotName;
    }
}
