/*
 * Describes one platform page: its access type, active flag and page type, plus Activate. It
 * carries no COM interface attributes, so its COM exposure follows the assembly defaults.
 */
using torneTec.Common.Metadata;
using System;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// IXACalibrationPlatformPage Interface
    /// </summary>
    public interface IPmPlatformPage
    {
        PageAccessType AccessType
        {
            get;
        }

        bool Active
        {
            get;
        }

        PageType Type
        {
            get;
        }

        void Activate();
    }
}
