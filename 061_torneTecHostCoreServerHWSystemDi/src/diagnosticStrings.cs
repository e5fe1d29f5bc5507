/*
 * Builds the readable text for a DiagnosticEntry. It works out a message ID from the entry, looks
 * that ID up in an XML message file in the application directory, and fills the found text's %n
 * placeholders with the given parameters. If the file, the node or the text is missing, it falls
 * back to built-in English templates. DiagnosticEntry.Message passes the parameters as module
 * name, slot, layer and channel number, which match %1 to %4 in the file and {0} to {3} in the
 * templates.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
  /// <summary>
  /// Blob containing the diagnostic strings.
  /// </summary>
  internal class diagnosticStrings
  {
    /// <summary>
    /// The fallback templates use {0} to {3} for module name, slot, layer and channel; the module
    /// templates do not use {3}.
    /// </summary>
    private const string moduleDiag =
      "Module {0} at slot {1} on layer {2}: Unknown Diagnosis";

    private const string moduleAck =
      "Acknowledged: Module {0} at slot {1} on layer {2}: Unknown Diagnosis";

    private const string moduleShutdown = "Module {0} at slot {1} on layer {2}: Shutdown";

    private const string channelDiag =
      "Channel {3} of module {0} at slot {1} on layer {2}: Unknown Diagnosis";

    private const string channelAck =
      "Acknowledged: Channel {3} of module {0} at slot {1} on layer {2}: Unknown Diagnosis";

    private const string channelShutdown =
      "Channel {3} of module {0} at slot {1} on layer {2}: Shutdown";

    private readonly string hLibraryInstance;
    private const string Filename = "CmnDSDiagnosticErr20.en-US.msgres";

    public diagnosticStrings()
    {
      // The path is resolved against the application base directory, so it does not depend on the
      // current working directory.
      hLibraryInstance = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Filename);
    }

    /// <summary>
    /// reads the msgid from file / xml and replaces parameter
    /// returns string containig the diagnostic message
    /// </summary>
    /// <param name="entry">the diagnosticentry</param>
    /// <param name="paramObjects">arra of parameter to insert in the string</param>
    /// <returns>diagnostic message</returns>
    internal string GetDiagnosticString(DiagnosticEntry entry, object[] paramObjects)
    {
      string message = "";

      if (File.Exists(hLibraryInstance))
      {
        var xguiXml = new XmlDocument();
        // With no resolver, the loader does not fetch external DTDs or entities named in the file.
        xguiXml.XmlResolver = null;
        xguiXml.Load(hLibraryInstance);

        // The uint code is formatted in decimal, so the file's ID attributes must be decimal
        // numbers.
        XmlNode localnode =
          xguiXml.SelectSingleNode(string.Format("//Message[@ID='{0}']/MessageBlock/MessageText",
            CreateMessageCode(entry)));

        // If no node is found or it has no text child, message stays empty and the fallback below
        // is used.
        if (localnode != null && localnode.HasChildNodes)
        {
          string strMessage = localnode.FirstChild.Value;
          string[] parameter = new string[paramObjects.Length];
          for (int index = 0; index < paramObjects.Length; index++)
          {
            parameter[index] = paramObjects[index].ToString();
          }

          // Each %n becomes parameter n-1; for example, "%2" becomes the slot.
          message = paramPattern.Replace(strMessage,
            (match => parameter[int.Parse(match.Value.Remove(0, 1)) - 1]));
        }
      }

      if (string.IsNullOrEmpty(message))
        message = CreateUnknownMessageString(entry, paramObjects);

      return message;
    }

    /// <summary>
    /// Creates the message ID of the diagnostic entry
    /// </summary>
    /// <param name="entry">the diagnosticentry</param>
    /// <returns>message ID</returns>
    private static uint CreateMessageCode(DiagnosticEntry entry)
    {
      // Example: error code 5 on a module (ChannelFlag 0) in Acknowledged state gives 5 + 0xd000 +
      // 0x200 + 0x400 = 0xd605, which is 54789.
      uint messageCode = entry.ErrorCode + 0xd000;
      if (entry.ChannelFlag == 0)
      {
        messageCode += 0x0200;
      }
      if (entry.State == DiagnosticTriggerStatus.Acknowledged)
      {
        messageCode += 0x0400;
      }
      return messageCode;
    }

    /// <summary>
    /// Creates a string of diagnostic message, if message is not found in the message file.
    /// </summary>
    /// <param name="paramObjects">objects to insert in Messageblock</param>
    /// <returns>complete message</returns>
    private static string CreateUnknownMessageString(DiagnosticEntry entry,
      object[] paramObjects)
    {
      // Any formatting exception is swallowed below, and the empty string is returned.
      string message = string.Empty;

      try
      {
        // Error code 1 selects the shutdown text whatever the state; other codes choose between
        // the acknowledged and the plain text.
        if (entry.ChannelFlag == 0)
        {
          if (entry.ErrorCode == 1)
          {
            message = string.Format(moduleShutdown, paramObjects);
          }
          else
          {
            if (entry.State == DiagnosticTriggerStatus.Acknowledged)
            {
              message = string.Format(moduleAck, paramObjects);
            }
            else
            {
              message = string.Format(moduleDiag, paramObjects);
            }
          }
        }
        else if (entry.ChannelFlag != 0)
        {
          if (entry.ErrorCode == 1)
          {
            message = string.Format(channelShutdown, paramObjects);
          }
          else
          {
            if (entry.State == DiagnosticTriggerStatus.Acknowledged)
            {
              message = string.Format(channelAck, paramObjects);
            }
            else
            {
              message = string.Format(channelDiag, paramObjects);
            }
          }
        }
      }
      catch
      {
      }

      return message;
    }

    /// <summary>
    /// Matches % followed by a number with no leading zero, such as %1 or %12; %0 is left as it is.
    /// </summary>
    private static readonly Regex paramPattern = new Regex("%[1-9][0-9]*",RegexOptions.Compiled);
  }
}
