using System.Runtime.InteropServices;

namespace torneTec.Common.HelpAccess
{
    /// <summary>How a help topic is shown.</summary>
    public enum HelpCommands
    {
        HtmlTopic = 0,
        Finder = 1,
        Context = 2,
    }

    /// <summary>The help service of the frame: shows the topic of a help id.</summary>
    [Guid("b50e7fb1-37dd-4a91-a0fc-cbf3a98a0c2c")]
    public interface IHelpManager
    {
        void DisplayHelp(string helpFile, int helpId, HelpCommands command, int data);
    }
}
