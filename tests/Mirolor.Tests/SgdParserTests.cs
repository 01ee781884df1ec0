/*
 * Feeds hand-written XML replies to each Sgd response parser and checks the typed objects they
 * return. It then checks that broken XML and a negative instance count raise exceptions instead of
 * giving partial results. Each parser is created for a single call, so no state carries over
 * between assertions.
 */
using System.Linq;
using System.Xml;
using Mirolor.Sgd;
using Xunit;

namespace Mirolor.Tests
{
    public class SgdParserTests
    {
        [Fact]
        public void ParsersReadTheAttributesOfEachResponse()
        {
            // The attr elements sit inside an obj element, so the session parser must find them
            // below the root and key them by their name attribute.
            var session = new SgdUserSessionParser().ParseResponse(
                "<result><obj><attr name=\"cn\">Mario Rossi</attr><attr name=\"scottasessioncookie\">C1</attr></obj></result>");
            Assert.Equal("C1", session.SessionCookie);
            Assert.Equal("Mario Rossi", session.CommonName);

            var start = new TccStartInfoParser().ParseResponse(
                "<r><attr name=\"connectioncookie\">K</attr><attr name=\"server\">h</attr><attr name=\"port\">5307</attr><attr name=\"version\">5.4</attr></r>");
            // One array comparison checks all four string properties, and Port stays the text
            // "5307".
            Assert.Equal(new[] { "K", "h", "5307", "5.4" }, new[] { start.ConnectionCookie, start.Server, start.Port, start.Version });

            // Three obj elements are given, but only the two named webtopitem should come back;
            // the one named other tests the filter.
            var apps = new SearchWebtopParser().ParseResponse("<r>" +
                "<obj name=\"webtopitem\"><attr name=\"scottawebtopobjectname\">sia341</attr><attr name=\"scottawebtopobjectclass\">scottaxapplication</attr>" +
                "<attr name=\"cn\">Applicazione 341</attr><attr name=\"scottamaxinstances\">4</attr><attr name=\"scottalocation\">vega://h/x</attr></obj>" +
                "<obj name=\"webtopitem\"><attr name=\"scottawebtopobjectname\">doc</attr><attr name=\"scottawebtopobjectclass\">scottahtmldocument</attr></obj>" +
                "<obj name=\"other\"><attr name=\"scottawebtopobjectname\">skip</attr></obj></r>");
            // Results keep document order, so sia341 comes before doc.
            Assert.Equal(new[] { "sia341", "doc" }, apps.Select(a => a.ApplicationName));
            // Each class attribute value maps to its own enum member: scottaxapplication to
            // XApplication and scottahtmldocument to HtmlDocument.
            Assert.Equal(SgdApplicationType.XApplication, apps[0].ApplicationType);
            Assert.Equal(4, apps[0].MaxInstances);
            Assert.Equal(SgdApplicationType.HtmlDocument, apps[1].ApplicationType);
            // The second item has no scottamaxinstances attribute, and 0 is expected in its place.
            Assert.Equal(0, apps[1].MaxInstances);

            var sessions = new SearchEmulatorSessionsParser().ParseResponse(
                "<r><obj name=\"emulatorsession\"><attr name=\"scottasessionid\">32769.6</attr><attr name=\"scottasessionappname\">sia341</attr>" +
                "<attr name=\"scottasessionlaunchtime\">1557845934961</attr></obj></r>");
            // The launch time 1557845934961 is beyond the int range, so it has to be read as a
            // long.
            Assert.Equal(1557845934961L, sessions.Single().LaunchTime);
            Assert.Equal("32769.6", new EmulatorSessionActionParser().ParseResponse("<r><attr name=\"scottasessionid\">32769.6</attr></r>").SessionId);
        }

        [Fact]
        public void MalformedOrOutOfRangeResponsesThrow()
        {
            // The elements are never closed, so the XML reader throws XmlException rather than
            // returning a half-filled session.
            Assert.Throws<XmlException>(() => new SgdUserSessionParser().ParseResponse("<result><obj>"));
            // A max instance count of -1 raises FormatException, so negative counts are refused
            // rather than stored.
            Assert.Throws<System.FormatException>(() => new SearchWebtopParser().ParseResponse(
                "<r><obj name=\"webtopitem\"><attr name=\"scottamaxinstances\">-1</attr></obj></r>"));
        }
    }
}
