using System;
using Mirolor.Utils;
using Serilog;

namespace Mirolor.Client.Config
{
    /// <summary>
    /// Process-wide singleton that tracks at most one logged-in user at a time.
    /// </summary>
    public class UserLoginTracer
    {
        private static readonly UserLoginTracer _instance = new UserLoginTracer();

        public static UserLoginTracer Instance => _instance;

        public string LoggedUser { get; private set; }
        public DateTime LoginTime { get; private set; }

        public string UniqueId { get; private set; }

        private UserLoginTracer()
        {
        }

        /// <summary>
        /// Registra una richiesta di login
        /// </summary>
        /// <param name="uniqueId">Case-sensitive (for removal), non può essere null</param>
        /// <param name="username">Può essere null</param>
        /// <param name="loginTime"></param>
        /// <returns><c>true</c> in caso di login riuscito, <c>false</c> se il login è stato rifiutato perchè in precedenza un utente si è già collegato</returns>
        public bool Login(string uniqueId, string username, DateTime loginTime)
        {
            // deny login if already logged
            if (IsLogged()) return false;

            // This check runs after IsLogged. A null id is rejected only when nobody is logged in.
            // An empty id is accepted but leaves IsLogged false.
            uniqueId.ThrowIfNull();
            LoggedUser = username?.Trim();
            LoginTime = loginTime;
            UniqueId = uniqueId;

            Log.Information($"[Login tracer] login utente \"{LoggedUser}\" alle {LoginTime}");
            return true;
        }

        /// <summary>
        /// Effettua il logout dell'utente corrente, se <paramref name="uniqueId"/> corrisponde
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns><c>true</c> se il tracciamento di login termina correttamente, <c>false</c> se il <paramref name="uniqueId"/> fornito non corrisponde all'utente attualmente loggato</returns>
        public bool Logout(string uniqueId)
        {
            // deny logout if uniqueId doesn't match
            if (uniqueId != UniqueId) return false;

            Log.Information($"[Login tracer] logout da \"{LoggedUser}\" dalle {LoginTime}");
            UniqueId = null;
            LoggedUser = null;
            LoginTime = DateTime.MinValue;
            return true;
        }

        /// <returns><c>true</c> se c'è un utente loggato, <c>false</c> altrimenti</returns>
        public bool IsLogged() => !string.IsNullOrEmpty(UniqueId);

    }
}
