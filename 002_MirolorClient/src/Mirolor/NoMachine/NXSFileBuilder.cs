/*
 * Builds a file from a UTF-8 text template by replacing each registered key with its value, then
 * writing the result to a chosen path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mirolor.Utils;

namespace Mirolor.NoMachine
{
  public class NXSFileBuilder
  {
    private readonly string _templateContent;
    
    private readonly IDictionary<string, string> _optionMap = new Dictionary<string, string>();

    private NXSFileBuilder(string templateContent)
    {
      _templateContent = templateContent;
    }

    public static NXSFileBuilder FromBytes(byte[] templateBytes)
    {
      if (!TryGetContentFromBytes(templateBytes, out var content))
        throw new ArgumentException("Template file not found or is inaccessible");

      return new NXSFileBuilder(content);
    }

    private static bool TryGetContentFromBytes(byte[] templateBytes, out string templateContent) =>
        CommonUtils.TryGetOrDefault(() => Encoding.UTF8.GetString(templateBytes), out templateContent, null);

    public NXSFileBuilder AddOption(string key, string value)
    {
      // Adding the same key again overwrites the earlier value; returning this allows chained
      // calls.
      _optionMap[key] = value;
      return this;
    }

    public FileInfo Save(string targetFilename)
    {
      if (string.IsNullOrEmpty(_templateContent))
        throw new ArgumentException("Template seems to be empty or invalid.");

      var sanitizedTemplateContent = _templateContent;

      // Each key is replaced literally wherever it occurs, one key after another, so a value
      // containing a later key is replaced too. Example: template "host=HOST" with HOST mapped to
      // srv1 gives "host=srv1".
      foreach (var e in _optionMap)
        sanitizedTemplateContent = sanitizedTemplateContent.Replace(e.Key, e.Value);

      try
      {
        File.WriteAllText(targetFilename, sanitizedTemplateContent);
        return new FileInfo(targetFilename);
      }
      catch (Exception e)
      {
        // The original exception is reduced to its message and is not kept as the inner exception.
        throw new IOException("Failed to create the NXS file due to an error: " + e.Message);
      }
    }
  }
}
