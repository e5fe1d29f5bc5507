/*
 * Declares five XCP actions, listed as a base of IPmXCPonCANPlatformInternal. None of them takes
 * arguments or returns a value.
 */
using System.ComponentModel;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    public interface IPmXCPMethodsInternal
    {
        [Description("")]
        void ActivateDataPageFreezing();
        
        [Description("")]
        void PrepareECUForQuickStart ();

        [Description("")]
        void ClearQuickStartConfiguration ();

        [Description("")]
        void CopyWorkingPageToReferencePage ();

        [Description("")]
        void CopyReferencePageToWorkingPage ();
    }
}
