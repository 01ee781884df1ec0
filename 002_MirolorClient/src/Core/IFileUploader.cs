/*
 * Uploader contract that starts with a client context, stops, and reports whether it is running;
 * the delegate handles one upload job.
 */
using Mirolor.Sipp.Core;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Client.Core {
  delegate void FileProcessor ( FileUploadJob job ) ;

  interface IFileUploader {
    void StartUploader ( ISippClientContext client ) ;

    void StopUploader () ;

    bool IsRunning () ;
  }
}
