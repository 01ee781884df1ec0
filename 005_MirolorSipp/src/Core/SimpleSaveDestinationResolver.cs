/*
 * Expands placeholder tokens in a destination path into the user home and desktop paths given at
 * construction, and into temporary folders read from the temp helper.
 */
using System.Text;
using Mirolor.Utils;
using System;

namespace Mirolor.Sipp.Core
{
    public class SimpleSaveDestinationResolver : ISaveDestinationResolver
    {
        private readonly string userHomePath;
        private readonly string desktopPath;
        private readonly ITempHelper tempHelper;

        public SimpleSaveDestinationResolver(string userHomePath, string desktopPath, ITempHelper tempHelper)
        {
            this.userHomePath = userHomePath;
            this.desktopPath = desktopPath;
            this.tempHelper = tempHelper;
        }

        public string ResolvePath(string destination)
        {
            // Every occurrence of each token is replaced, so ##DESKTOP##\a.txt becomes the desktop
            // path followed by \a.txt. A null destination returns null. The temp helper is queried
            // on every call, even when no token is present.
            if (destination != null)
            {
                StringBuilder sb = new StringBuilder(destination);
                sb.Replace("##USER_HOME##", userHomePath);
                sb.Replace("##DESKTOP##", desktopPath);
                sb.Replace("##TMP_DIR##", tempHelper.GetRootTempPath());
                sb.Replace("##TMP_SUB_DIR##", tempHelper.GetTempFolder());
                return sb.ToString();
            }
            else
                return null;
        }
    }
}
