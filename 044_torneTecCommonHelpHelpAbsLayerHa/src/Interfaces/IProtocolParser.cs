/*
 * Declares parsing a protocol string into a supplied command and reporting success.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IProtocolParser
    {
        bool Parse(string protocol, ICommand command);
    }
}
