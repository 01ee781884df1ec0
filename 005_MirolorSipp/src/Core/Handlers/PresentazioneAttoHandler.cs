/*
 * Downloads two files, the app file and the data file, from the DAV server into two temp paths.
 * Then it hands both local paths to the opener delegate.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class PresentazioneAttoHandler : AbstractSippMessageHandler<PresentazioneAtto>
    {
        /// <summary>
        /// This handler has no constructor that sets Opener, so it must be assigned through the
        /// property before a message is handled.
        /// </summary>
        public PresentazioneAttoOpener Opener { get; set; }
        
        protected override bool HandlePayload(SippMessage message, PresentazioneAtto payload, ISippClientContext context)
        {
            var appFilePath = context.GetTempHelper().GetTempFilePath();
            context.GetDavClient().GetAndDelete(payload.AppUrl, appFilePath);

            var dataFilePath = context.GetTempHelper().GetTempFilePath();
            context.GetDavClient().GetAndDelete(payload.DataUrl, dataFilePath);

            Serilog.Log.Information("Presentazione atto app={appFile} data={dataFile}", appFilePath, dataFilePath);

            Opener(appFilePath, dataFilePath);
            return true;
        }
    }
}
