namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    public partial interface IPmDS1005BoardDetails : IPmBoardDetailsWithPortAddress
    {
    }
}
