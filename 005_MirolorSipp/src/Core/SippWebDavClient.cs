/*
 * Uploads and downloads through a WebDAV server using the WebDav library, blocking on each task
 * the library returns. ConfigureClient must run first; until it does, every public method throws
 * InvalidOperationException. Uploads go to a new GUID-named resource under the base address and
 * return its URL, while downloads copy a resource to a local file and then remove it from the
 * server. Transfer failures surface as SippDavException, but the client and argument checks run
 * outside the try blocks and reach the caller unchanged.
 */
using Serilog;
using System;
using System.IO;
using System.Net;
using System.Text;
using WebDav;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Client dav Sipp
    /// </summary>
    public class SippWebDavClient : ISippDavClient
    {
        private ISippDavClientConfiguration configuration;
        private IWebDavClient client;

        public void ConfigureClient(ISippDavClientConfiguration value)
        {
            // Both fields are cleared first, so if building the new client throws, including on a
            // null value, the object is left unconfigured rather than half-updated. The one-day
            // timeout lets a single transfer run for up to a day.
            client = null;
            configuration = null;

            var clientParams = new WebDavClientParams
            {
                BaseAddress = value.BaseAddress,
                Credentials = new NetworkCredential(value.Username, value.Password),
                Timeout = TimeSpan.FromDays(1)
            };
            client = new WebDavClient(clientParams);
            configuration = value;
        }

        public string PutText(string text)
        {
            CheckClient();

            try
            {
                // The text is encoded as UTF-8 and uploaded from memory. A null text throws here
                // and is wrapped below.
                byte[] binText = Encoding.UTF8.GetBytes(text);
                using (var stream = new MemoryStream(binText))
                {
                    return PutInternal(stream);
                }
            }
            catch (SippDavException e)
            {
                // A SippDavException from PutInternal is rethrown as is; only other errors are
                // wrapped with a new message.
                throw e;
            }
            catch (Exception e)
            {
                throw new SippDavException("Errore durante il reperimento del testo", e);
            }
        }

        public string Put(string sourcePath)
        {
            CheckClient();
            CheckInput(sourcePath);
            try
            {
                // The file is opened read-only; a missing file ends up as a SippDavException
                // naming the path.
                using (FileStream fileStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
                {
                    return PutInternal(fileStream);
                }
            }
            catch (SippDavException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SippDavException("Errore durante il caricamento di: file=" + sourcePath, e);
            }
        }

        private string PutInternal(Stream source)
        {
            // Each upload gets a new name, so repeated uploads never overwrite one another. Result
            // blocks until the server answers, and a failure status becomes a SippDavException
            // carrying the status code.
            string destination = GenerateDestinationUrl();
            var response = client.PutFile(destination, source).Result;
            if (response.IsSuccessful)
            {
                return destination;
            }
            else
            {
                throw new SippDavException($"Errore durante il caricamento di: statusCode={response.StatusCode}");
            }
        }

        public void GetAndDelete(string urlSource, string destPath)
        {
            CheckClient();
            CheckUrl(urlSource);
            try
            {
                // Result blocks here; a transport failure arrives as an AggregateException and is
                // wrapped by the general catch below.
                using (var response = client.GetRawFile(urlSource).Result)
                {
                    if (response.IsSuccessful)
                    {
                        using (var responseStream = response.Stream)
                        {
                            // FileMode.Create overwrites any existing file at destPath, and the
                            // remote resource is deleted only after the copy has finished.
                            using (var fileStream = new FileStream(destPath, FileMode.Create, FileAccess.Write))
                            {
                                responseStream.CopyTo(fileStream);
                            }

                        }
                        try
                        {
                            // Delete is started without waiting on its task, so only an exception
                            // thrown synchronously reaches this catch. It is logged at debug level
                            // and does not fail the download.
                            client.Delete(urlSource);
                        }
                        catch (Exception e)
                        {
                            Log.Debug(e,"Errore in detele {urlSource}", urlSource);
                        }
                    }
                    else
                    {
                        throw new SippDavException($"Errore durante il reperimento di: statusCode={response.StatusCode} url={urlSource} " );
                    }
                }
            }
            catch (SippDavException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new SippDavException("Errore durante il reperimento di: url=" + urlSource, e);
            }
        }

        private void CheckClient()
        {
            if (client == null)
            {
                throw new InvalidOperationException("Il client non è inizializzato");
            }
        }

        private void CheckUrl(string toCheck)
        {
            // Only null, empty or whitespace values are rejected; no URL syntax is checked here.
            if (string.IsNullOrWhiteSpace(toCheck))
            {
                throw new ArgumentException("L'url " + toCheck + " non è valida");
            }
        }

        private void CheckInput(string toCheck)
        {
            if (string.IsNullOrWhiteSpace(toCheck))
            {
                throw new ArgumentException("Il path " + toCheck + " non è valido");
            }
        }

        private string GenerateDestinationUrl()
        {
            // Trailing slashes are trimmed before one is added, so a base ending in /dav/ or /dav
            // both give /dav/<guid>.
            return new Uri(configuration.BaseAddress.ToString().TrimEnd('/') + "/" + Guid.NewGuid()).ToString();
        }
    }
}
