/*
 * Creates a REST-posting access logger built from the configuration returned by
 * ConfigurationFactory.
 */
using Mirolor.Client.Config;

namespace Mirolor.Client.AccessLog
{
    public static class AccessLoggerFactory
    {
        public static IAccessLogger NewInstance()
        {
            return new RestAccessLogger(ConfigurationFactory.GetClientConfiguration());
        }

    }
}
