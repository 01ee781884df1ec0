/*
 * Pairs a session file name with a template resource name; Desktop and Web are the predefined
 * pairs. The names are constants, so both static fields get them even though they are declared
 * above them.
 */
namespace Mirolor.Client.NoMachine
{
    public class NXViewType
    {
        public static readonly NXViewType Desktop = new NXViewType(DefaultNxsFileName, @"MirolorDesktopNxsTemplate");
        public static readonly NXViewType Web = new NXViewType(WebSessionNxsFileName, @"MirolorWebNxsTemplate");

        private const string DefaultNxsFileName = "mirolor.nxs";
        private const string WebSessionNxsFileName = "mirolor_web.nxs";

        public string Filename { get; }

        public string TemplateResourceName { get; }

        public NXViewType(string filename, string templateResName) {
            Filename = filename;
            TemplateResourceName = templateResName;
        }
    }
}
