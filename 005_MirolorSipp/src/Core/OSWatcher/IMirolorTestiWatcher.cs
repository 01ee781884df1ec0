/*
 * Watcher contract exposing only Start and Stop, neither returning anything.
 */
namespace Mirolor.Sipp.Core.OSWatcher
{
    public interface IMirolorTestiWatcher
    {
        void Start();

        void Stop();
    }
}
