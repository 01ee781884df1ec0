using System.Diagnostics;

namespace Mirolor.Sgd
{
    public interface ITccStarter
    {
        /// <summary>
        /// Returns the started process so the caller can keep hold of it.
        /// </summary>
        Process StartTcc(TccStartInfo tccStartInfo);
    }
}
