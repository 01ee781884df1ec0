/*
 * Declares the settings contract implemented by both the JSON-backed local configuration and the
 * merging hybrid configuration, so callers can read and assign settings without knowing where a
 * value comes from. Members with only a getter are computed by the implementation rather than
 * stored, and SaveConfiguration persists whatever the implementation keeps locally.
 */
using System;
using System.Collections.Generic;

namespace Mirolor.Client.Config {
  public interface IClientConfiguration {
    string BackupRootPath { get; set; }
    int BackupDirDaysTTLS { get; set; }
    bool AutoDezipOnSave { get; set; }

    bool DebugEnabled { get; set; }

    ICollection<UploadFolder> UploadFolders { get; set; }

    string ESignPath { get; set; }
    IDictionary<string, string> SgdHostVersions { get; set; }
    string SgdCustomClientVersion { get; set; }
    string SgdDefaultClientVersion { get; }
    string SgdClientsPath { get; set; }

    Uri SgdUrl { get; set; }
    Uri PctOtpUrl { get; set; }

    string TempRootPath { get; set; }
    string ClientId { get; set; }
    string SisterFolderPath { get; set; }
    string TextToSpeechCommand { get; set; }
        
    int TempDirDaysTTL { get; set; }
    
    string SippBrokerUrl { get; set; }
    TimeSpan SippClientHandshakeTimer { get; set; }
    int SippMessageTTL { get; set; }
    
    string PhoneCallCommand { get; set; }
    string LogServerBaseUrl { get; set; }
    string TeamviewerCommand { get; set; }
    ICollection<Printer> Printers { get; set; }
    
    bool SgdAutostartMainApplication { get; set; }
    int SgdAutostartMaxRetries { get; set; }
    TimeSpan SgdAutostartRetryDelay { get; set; }
    string SgdMainApplicationName { get; set; }

    string ClientActivationCode { get; set; }

    /// <summary>
    /// Its ConfigurationUri is the address the hybrid configuration passes when it builds its
    /// remote side.
    /// </summary>
    IUpdateServerHelper UpdateServerHelper { get; }

    void SaveConfiguration();

    /// <summary>
    /// Some implementations reject assignment here; the hybrid one throws NotSupportedException.
    /// </summary>
    ChecksConfiguration ChecksConfiguration { get; set; }

    IList<string> CloudNxServerList { get; set; }

    string CloudServerType { get; set; }
  }

  public interface IUpdateServerHelper {
    Uri UpdateUri { get; }
    Uri ConfigurationUri { get; }
  }
}
