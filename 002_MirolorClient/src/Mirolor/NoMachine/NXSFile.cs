/*
 * Immutable record of a written file with the server URI and user name it belongs to.
 */
using System;
using System.IO;

namespace Mirolor.NoMachine
{
  public class NXSFile
  {
    public FileInfo FileRef { get; }
    public Uri ServerUrl { get; }
    public string User { get; }

    public NXSFile(FileInfo fileInfo, Uri serverUri, string nxUser)
    {
      FileRef = fileInfo;
      ServerUrl = serverUri;
      User = nxUser;
    }
  }
}
