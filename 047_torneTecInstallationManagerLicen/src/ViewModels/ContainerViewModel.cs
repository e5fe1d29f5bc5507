using System.Collections.Generic;
using torneTec.SessionManager.Licensing;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// A container with the tickets the gateway associates with it.
    /// </summary>
    public class ContainerViewModel
    {
        internal ContainerViewModel(CmContainer container)
        {
            WrappedItem = container;
        }

        internal CmContainer WrappedItem { get; }

        public string Serial => WrappedItem.SerialNumber;

        internal List<CmTicket> AssociatedTickets { get; set; } = new List<CmTicket>();
    }
}
