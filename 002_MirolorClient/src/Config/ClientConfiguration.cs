/*
 * Plain settings objects for client checks: OsCheck and RamCheck extend CheckViolation and inherit
 * its three message texts and its enabled flag, while ActivationCodeCheck stands apart and has
 * only a message.
 */
using System.Collections.Generic;

namespace Mirolor.Client.Config
{
    public class OsCheck : CheckViolation
    {
        /// <summary>
        /// Starts as an empty list, so code reading it finds no entries rather than null unless a
        /// null is assigned.
        /// </summary>
        public IList<string> Blacklist { get; set; } = new List<string>();

        public OsCheck() : base()
        {
        }
    }

    public class RamCheck : CheckViolation
    {
        public int MinimumRam { get; set; }

        public RamCheck() : base()
        {
        }
    }
    public class ActivationCodeCheck
    {
        public string Message { get; set; }

        public ActivationCodeCheck()
        {
        }
    }

    public class CheckViolation
    {
        public string Message { get; set; }
        public string HtmlMessage { get; set; }
        public string HtmlMessageWhenAlone { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// Every argument is optional; derived classes call base() and so start enabled, with all
        /// three messages null.
        /// </summary>
        public CheckViolation(string message = null, string htmlMessage = null, string htmlMessageWhenAlone = null, bool enabled = true)
        {
            Message = message;
            HtmlMessage = htmlMessage;
            HtmlMessageWhenAlone = htmlMessageWhenAlone;
            Enabled = enabled;
        }
    }
}
