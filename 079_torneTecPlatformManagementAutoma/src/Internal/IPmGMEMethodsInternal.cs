using System.ComponentModel;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    ///  Declaration of the Internal IPmGMEMethods
    /// </summary>
    [Description("")]
    public interface IPmGMEMethodsInternal
    {
        /// <summary>
        /// Takes the page to use as the source for flashing the start page.
        /// </summary>
        [Description("")]
        void FlashStartPage(PageType SourcePage);

    } // End Of Interface IPmGMEMethodsInternal
}
