/*
 * Integer command identifiers for showing the start page and showing a message.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    static class CommandID
    {
        internal const int ShowStartPage = 55601;
        internal const int ShowMessage = 55100;
    }
}
