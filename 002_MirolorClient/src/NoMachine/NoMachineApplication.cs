/*
 * Describes a NoMachine application for the client core, and lets a server be picked from a list
 * by a supplied function. The Builder creates one instance up front and its methods change it in
 * place; Build returns that same instance, so builder calls made after Build still alter the built
 * object. DesktopMode is a shared instance built once when the type is initialized.
 */
using System.Collections.Generic;
using System.Linq;
using Mirolor.Common.Core.Client;
using Mirolor.Utils;
using static Mirolor.Client.Properties.Resources;
using static Mirolor.Client.NoMachine.NXViewType;

namespace Mirolor.Client.NoMachine
{
    public class NoMachineApplication : IApplication
    {
        /// <summary>
        /// A shared default instance named Mirolor that uses the Desktop view.
        /// </summary>
        private static readonly NoMachineApplication _desktopMode = Create("Mirolor")
            .OfType(Desktop).Build();
        

        public string ApplicationName { get; private set; }

        public string CommonName { get; private set; }

        public NXViewType ViewType { get; private set; }

        public static NoMachineApplication DesktopMode => _desktopMode;

        public static Builder Create(string appName) => new Builder(appName);

        public class Builder
        {
            private readonly NoMachineApplication _noMachApp;

            /// <summary>
            /// A blank name becomes "Unnamed" here, whereas ApplicationName(...) stores its
            /// argument unchanged, blank or not.
            /// </summary>
            public Builder(string appName) => _noMachApp = new NoMachineApplication()
            {
                ApplicationName = StringUtils.DefaultIfBlank(appName, "Unnamed")
            };
            
            public Builder ApplicationName(string appName)
            {
                _noMachApp.ApplicationName = appName;
                return this;
            }

            public Builder CommonName(string commonName)
            {
                _noMachApp.CommonName = commonName;
                return this;
            }

            public Builder OfType(NXViewType type)
            {
                _noMachApp.ViewType = type;
                return this;
            }

            public NoMachineApplication Build() => _noMachApp;

        }

    }

    public static class ServerSelectionPolicies
    {
        public static IServerSelectionPolicy OfLambda(System.Func<IList<string>, string> func) =>
            new LambdaSelectionPolicy(func);

        private class LambdaSelectionPolicy : IServerSelectionPolicy
        {
            private readonly System.Func<IList<string>, string> _func;

            public LambdaSelectionPolicy(System.Func<IList<string>, string> func) => _func = func;


            /// <summary>
            /// A null function makes every selection return null instead of throwing.
            /// </summary>
            public string SelectServer(IList<string> serverList) => _func?.Invoke(serverList);
              
        }
    }
}
