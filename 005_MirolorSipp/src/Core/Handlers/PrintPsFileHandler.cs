/*
 * Downloads the file to print from the DAV server to a temp path obtained by passing the payload
 * name. It then gives that path, the name and the gzip flag to the printer delegate.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class PrintPsFileHandler : AbstractSippMessageHandler<PrintPsFile>
    {
        public PsFilePrinter FilePrinter { get; set; }

        public PrintPsFileHandler() { }

        public PrintPsFileHandler(PsFilePrinter printer)
        {
            FilePrinter = printer;
        }

        protected override bool HandlePayload(SippMessage message, PrintPsFile payload, ISippClientContext context)
        {
            var tmpPath = context.GetTempHelper().GetTempFilePath(payload.Name);
            context.GetDavClient().GetAndDelete(payload.FileUrl, tmpPath);
            Serilog.Log.Information("Stampa {printPath} con {name} compressione ", tmpPath, payload.Name, payload.IsGzipped);
            // IsGzipped is passed through unchanged; nothing is decompressed in this handler.
            FilePrinter(tmpPath, payload.Name, payload.IsGzipped);
            return true;
        }
    }
}
