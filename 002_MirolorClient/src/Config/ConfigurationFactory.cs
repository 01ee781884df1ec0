/*
 * Gives the rest of the client one entry point to settings: Current and GetClientConfiguration
 * both return the single HybridClientConfiguration instance, which is built on first use, and the
 * extension methods read fields of any configuration.
 */
using System;

namespace Mirolor.Client.Config
{
    public static class ConfigurationFactory
    {
        public const string InvalidServer = "null";

        public static IClientConfiguration Current
        {
            get { return GetClientConfiguration(); }
        }

        internal static IClientConfiguration GetClientConfiguration()
        {
            return HybridClientConfiguration.Instance;
        }
    }

    public static class IClientConfigurationUtils
    {
        public static bool IsNoMachineMode(this IClientConfiguration config)
        {
            // A null configuration gives false through the null-conditional.
            return config?.CloudServerType == "nx";
        }

        public static string GetServerName(this IClientConfiguration config)
        {
            var str = config?.ClientActivationCode;
            if (string.IsNullOrWhiteSpace(str))
                return string.Empty;

            // Returns the text before the first dot, so "abc.def" gives "abc"; a code with no dot,
            // or a blank or null code, gives an empty string.
            var i = str.IndexOf('.');
            return i != -1 ? str.Substring(0, i) : string.Empty;
        }
    }
}
