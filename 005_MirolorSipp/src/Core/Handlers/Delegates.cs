/*
 * Declares only callback signatures with no bodies; every one returns void, so any result must
 * come back through side effects or exceptions of the method plugged in.
 */
namespace Mirolor.Sipp.Core.Handlers
{
    public delegate void PresentazioneAttoOpener(string appZipPath, string dataZipPath);

    public delegate void ProspettoScadenzeOpener(string zipPath, string indexName);

    public delegate void TeamviewerOpener();

    public delegate void SignVerifier(string toVerifyPath, string name);

    public delegate void UrlOpener(string urlToOpen);

    public delegate void TextToSpeechReader(string pathToRead, string originalName);

    public delegate void UnicoSisterSender(string xmlPath, string xmlName);

    /// <summary>
    /// isGzipped lets one handler type take both compressed and plain input.
    /// </summary>
    public delegate void PsFilePrinter(string toPrintPath, string name, bool isGzipped);

    public delegate void MirolorShutdownNotifier();
}
