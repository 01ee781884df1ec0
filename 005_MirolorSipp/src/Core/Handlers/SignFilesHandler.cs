/*
 * Signs an archive of files on request. The zip is downloaded from DAV to a temp path, described
 * in a SignFilesInfo and passed to the FileSigner delegate. The signed archive path it returns is
 * uploaded with Put, and the resulting URL is sent back in a SignFilesResponse linked to the
 * request by ReplyOfId.
 */
using System.Security.Cryptography;
using Newtonsoft.Json;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    /// <summary>
    /// Receives the local archive path and the post-sign destinations, and returns the local path
    /// of the signed archive, which the handler then uploads.
    /// </summary>
    public delegate string FileSigner(SignFilesInfo info);
    
    public class SignFilesHandler : AbstractSippMessageHandler<SignFiles>
    {
        public FileSigner Signer { get; set; }

        public SignFilesHandler() { }

        public SignFilesHandler(FileSigner signer)
        {
            Signer = signer;
        }

        protected override bool HandlePayload(SippMessage message, SignFiles payload, ISippClientContext context)
        {
            var tmpToSignFilePath = context.GetTempHelper().GetTempFilePath("tosign.zip");
            context.GetDavClient().GetAndDelete(payload.ToSignFilesArchiveUrl, tmpToSignFilePath);
            Serilog.Log.Information("Firma file {archivePath}", tmpToSignFilePath);

            var info = new SignFilesInfo
            {
                SignType = payload.SignType,
                ToSignFileArchivePath = tmpToSignFilePath,
                WindowsDestinationPostSave = payload.WindowsDestinationPostSign,
                OtherDestinationPostSave = payload.OtherDestinationPostSign
            };
            // Exceptions from the signer or the upload are not caught here, so no
            // SignFilesResponse is sent in that case.
            var signedFilePath = Signer(info);

            Serilog.Log.Information("Carico file firmati {signedArchivePath}", signedFilePath);
            var resp = new SignFilesResponse
            {
                SignedFilesArchiveUrl = context.GetDavClient().Put(signedFilePath)
            };
            var toSend = new SippMessage(resp) { ReplyOfId = message.MessageId };
            context.SendMessage(toSend);
            return true;
        }
    }

    /// <summary>
    /// Carries the payload's sign type and destinations to the signer, with the DAV URL replaced by
    /// the local archive path.
    /// </summary>
    public class SignFilesInfo
    {
        /// <summary>
        /// cades | pades | unico
        /// </summary>
        public string SignType { get; set; }
        
        /// <summary>
        /// Path del file da firmare
        /// </summary>
        public string ToSignFileArchivePath { get; set; }

        /// <summary>
        /// Path di destinazione in caso di salvataggio automatico su Windows
        /// </summary>
        public string WindowsDestinationPostSave { get; set; }

        /// <summary>
        /// Path di destinazione in caso di salvataggio automatico su Linux o mac
        /// </summary>
        public string OtherDestinationPostSave { get; set; }

        public bool IsPades() => SignType == SignFiles.TypePades;

        /// <summary>
        /// Also true for unico. With SignType "unico", IsCades and IsUnico are both true and
        /// IsPades is false, so a signer that branches on IsCades applies CAdES to unico requests.
        /// </summary>
        public bool IsCades() => SignType == SignFiles.TypeCades || SignType == SignFiles.TypeUnico;

        public bool IsUnico() => SignType == SignFiles.TypeUnico;
    }
}
