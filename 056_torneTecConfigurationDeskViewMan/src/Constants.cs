/*
 * Public constants for an options page help ID, popup panel height and width, and a memory update
 * interval bounded to 500 through 1000000 with a default of 2000.
 */
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public static class Constants
    {
        public const int configOptionsPageHelpId = 55199;
        public const int minMemoryUpdateInterval = 500;
        public const int maxMemoryUpdateInterval = 1000000;
        public const int defaultMemoryUpdateInterval = 2000;
        public const int popupPanelHeight = 70;
        public const int popupPanelWidth = 250;
    }
}
