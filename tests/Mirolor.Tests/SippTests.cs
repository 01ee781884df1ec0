/*
 * Drives the message layer through a started client and a SippPeer that plays the other side for
 * the same user. Handlers added to the shared MessageProcessor answer what the peer sends, and the
 * replies reach the peer as typed payloads. Other tests call handlers directly, with the client as
 * context or with null, to check file edits, refused paths, expiry and serializer errors. The
 * static broker label helper is checked last.
 */
using System;
using System.IO;
using System.Text;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using Mirolor.Sipp.Core;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Utils;
using Xunit;

namespace Mirolor.Tests
{
    public class SippTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test runs under its own user name.
        /// </summary>
        private readonly string user = Services.NewUser();
        /// <summary>
        /// StartClient hands this processor to the client, so a test must add its handlers before
        /// the peer sends the messages they answer.
        /// </summary>
        private readonly MessageProcessor processor = new MessageProcessor();

        private ActiveMqSippClient StartClient()
        {
            var client = new ActiveMqSippClient(new ActiveMqConfig(Services.Broker, user, "pwd", "cli1"),
                new JsonSippMessageSerializer(), processor, new SippWebDavClient(), new TempHelper(Wait.NewFolder(), 1));
            client.StartClient();
            return client;
        }

        /// <summary>
        /// Builds the handshake for a station name, carrying the user and the DAV address and
        /// credentials from Services.
        /// </summary>
        private MirolorHandshake Handshake(string vnot) => new MirolorHandshake
        {
            VnotName = vnot, MirolorUsername = user, DavUrl = Services.Dav.ToString(), DavUsername = Services.DavUser, DavPassword = Services.DavPassword,
        };

        [Fact]
        public void ClipboardReplyCarriesItsContentOnTheDavServer()
        {
            string station = null;
            // The handshake callback records the station name, and the test waits on it so the
            // clipboard request is sent only after the handshake has been handled.
            processor.AddMessageHandler(new MirolorHandshakeHandler((u, vnot, description) => station = vnot));
            processor.AddMessageHandler(new GetClipboardHandler(() => new ClipboardContent("text", "dagli appunti")));
            var client = StartClient();
            using (var peer = new SippPeer(user))
            {
                peer.Send(Handshake("stud07"));
                Wait.Until(() => station != null);

                peer.Send(new GetClipboard());
                // The reply carries the data type inline but the text only as a URL, so the
                // content is fetched from the DAV server to check the upload.
                var reply = peer.Next<GetClipboardResponse>();
                Assert.Equal("text", reply.DataType);
                Assert.Equal("dagli appunti", Encoding.UTF8.GetString(Services.DavGet(reply.ContentFileUrl)));
            }
            client.StopClient();
        }

        [Fact]
        public void FileIdChangeRewritesTheInfoFileAndDeleteFileRemovesFileAndInfo()
        {
            var client = StartClient();
            client.setVnotName("test-" + user);
            // The paths use backslashes, as the Percorso values in the payloads do.
            var file = client.getMirolorTestiDir() + "\\P2\\a.pdf";
            var info = client.getMirolorInfoDir() + "\\P2\\a.pdf.info.json";
            Directory.CreateDirectory(client.getMirolorTestiDir() + "\\P2");
            Directory.CreateDirectory(client.getMirolorInfoDir() + "\\P2");
            File.WriteAllText(file, "x");
            var serializer = new JsonSippMessageSerializer();
            // The info file holds a serialized CheckoutFile message with FileId 1, and
            // FileIdChange is expected to rewrite it to 2.
            File.WriteAllText(info, serializer.SerializeMessage(new SippMessage(new CheckoutFile { FileId = 1, Percorso = "P2\\a.pdf" })));

            Assert.True(new FileIdChangeHandler().HandleMessage(new SippMessage(new FileIdChange { Percorso = "P2\\a.pdf", NewFileId = 2 }), client));
            Assert.Equal(2, ((CheckoutFile)serializer.DeserializeMessage(File.ReadAllText(info)).Payload).FileId);

            // A Percorso that climbs out with ..\..\ makes the handler return false and leaves the
            // file in place.
            Assert.False(new DeleteFileHandler().HandleMessage(new SippMessage(new DeleteFile { Percorso = "..\\..\\a.pdf" }), client));
            Assert.True(File.Exists(file));
            // A valid path removes both the file and its .info.json file.
            Assert.True(new DeleteFileHandler().HandleMessage(new SippMessage(new DeleteFile { Percorso = "P2\\a.pdf" }), client));
            Assert.False(File.Exists(file));
            Assert.False(File.Exists(info));
            client.StopClient();
        }

        [Fact]
        public void UnknownPayloadIsRejectedAndAnExpiredOneDropped()
        {
            var handler = new OpenFileHandler((p, n) => { });
            // A Nop payload given to OpenFileHandler throws, because a handler takes only its own
            // payload type, and a null client is enough to reach that error.
            Assert.Throws<SippMessageHandlerException>(() => handler.HandleMessage(new SippMessage(new Nop()), null));
            // The timestamp is five minutes in the past in Unix milliseconds, and HandleMessage
            // still returns true, so an expired message counts as handled and is dropped.
            var expired = new SippMessage(new OpenFile()) { Timestamp = DateTimeOffset.Now.AddMinutes(-5).ToUnixTimeMilliseconds() };
            Assert.True(handler.HandleMessage(expired, null)); // dropped, with no one listening for expiries
            var serializer = new JsonSippMessageSerializer();
            // An unknown payloadType and a JSON array in place of an object both raise
            // SippMessageSerializerException.
            Assert.Throws<SippMessageSerializerException>(() => serializer.DeserializeMessage("{\"payloadType\":\"Unknown\",\"payload\":{}}"));
            Assert.Throws<SippMessageSerializerException>(() => serializer.DeserializeMessage("[]"));
        }

        [Fact]
        public void OAuthRepliesCarryTheProviderResponseTypeOrAnError()
        {
            var client = StartClient();
            using (var peer = new SippPeer(user))
            {
                // The handler takes a delegate that gets the request plus success and error
                // callbacks, and a factory for the typed reply; on success the delegate here
                // passes the request's own redirect URI back.
                var notartel = new OAuthHandler<NotartelAuthCodeRequest, NotartelAuthCodeResponse>(
                    (request, onSuccess, onError) => onSuccess("codice-1", request.RedirectUri), NotartelAuthCodeResponse.Create);
                notartel.HandleMessage(new SippMessage(new NotartelAuthCodeRequest { RedirectUri = "http://127.0.0.1/cb" }), client);
                var success = peer.Next<NotartelAuthCodeResponse>();
                Assert.Equal(new[] { "codice-1", "http://127.0.0.1/cb" }, new[] { success.AuthCode, success.RealRedirectUri });

                var infocamere = new OAuthHandler<InfocamereAuthCodeRequest, InfocamereAuthCodeResponse>(
                    (request, onSuccess, onError) => onError("annullato"), InfocamereAuthCodeResponse.Create);
                infocamere.HandleMessage(new SippMessage(new InfocamereAuthCodeRequest()), client);
                // When the delegate calls onError, the peer gets a GenericResponse with Type
                // "error" and the given message rather than the provider's response type.
                var error = peer.Next<GenericResponse>();
                Assert.Equal(new[] { "error", "annullato" }, new[] { error.Type, error.Message });
            }
            client.StopClient();
        }

        [Fact]
        public void BrokerLabelIsTakenFromTheSslHostOnly()
        {
            // The label is the first dot-separated part of each ssl host, several hosts are joined
            // by a hyphen, and an address with no ssl host gives mqXX.
            Assert.Equal("mq1", ActiveMqSippClient.GetMqFromSippBroker("failover:(ssl://mq1.example.it:61617)"));
            Assert.Equal("mq03-mq04", ActiveMqSippClient.GetMqFromSippBroker("failover:(ssl://mq03.broker.example:61616,ssl://mq04.broker.example:61616)"));
            Assert.Equal("mqXX", ActiveMqSippClient.GetMqFromSippBroker("tcp://127.0.0.1:61613"));
        }
    }
}
