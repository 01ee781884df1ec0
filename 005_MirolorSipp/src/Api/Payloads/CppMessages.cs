/*
 * Empty request payloads for clipboard and CNS data, with responses carrying a clipboard content
 * file URL and data type, or raw CNS data.
 */
namespace Mirolor.Sipp.Api.Payloads
{
    public class GetClipboard : ISippPayload
    {
        
    }

    public class GetClipboardResponse : ISippPayload
    {
        public string ContentFileUrl { get; set; }
        public string DataType { get; set; }
    }

    public class GetDatiCNS : ISippPayload
    {

    }
    
    public class GetDatiCNSResponse : ISippPayload
    {
        public string RawData { get; set; }
    }
}
