/*
 * Plain settings classes. ChecksConfiguration groups a hardware check and an activation code
 * check. HardwareCheck carries header, footer and HTML pieces for a message, plus one check each
 * for CPU, RAM and OS. CpuCheck adds a list of blacklisted strings.
 */
using System.Collections.Generic;

namespace Mirolor.Client.Config
{
    public class ChecksConfiguration
    {
        public HardwareCheck HardwareCheck { get; set; }
        public ActivationCodeCheck ActivationCodeCheck { get; set; }
    }


    /// <summary>
    /// Check per inconsistenze hardware
    /// </summary>
    public class HardwareCheck
    {
        /// <summary>
        /// Nullable, so a missing value stays distinct from zero.
        /// </summary>
        public int? Days { get; set; }
        public string Header { get; set; }
        public string HtmlBodyHeader { get; set; }

        public CpuCheck CpuCheck { get; set; }
        public RamCheck RamCheck { get; set; }
        public OsCheck OsCheck { get; set; }

        public string Footer { get; set; }
        public string HtmlBodyFooter { get; set; }
        public string HtmlStyle { get; set; }
        public bool? HtmlEnabled { get; set; }
    }

    public class CpuCheck: CheckViolation
    {
        /// <summary>
        /// Starts as an empty list, so callers can enumerate it even when no blacklist is set.
        /// </summary>
        public IList<string> Blacklist { get; set; } = new List<string>();

        public CpuCheck() : base(null, null, null, true)
        {
        }
    }
}
