/*
 * Reports whether a port has any links and raises property-change events when links are created or
 * deleted. The constructor subscribes to ConfigurationElementsChanged on each configuration in
 * DataModel.RelevantSystemConfigurations. It resubscribes whenever that set changes and removes
 * every handler when disposed. The handler gathers the inner and outer port of each affected link
 * and raises one event naming them. The per-element registration overrides do nothing, so
 * notification comes only from the configuration-level events.
 */
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    public class PortConnectedFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {
        /// <summary>
        /// Snapshot of the configurations currently subscribed. Unregistering walks this copy
        /// rather than the live set, which may already have changed.
        /// </summary>
        private IEnumerable<ISystemConfiguration> m_CurrentSystemConfigurations = null;

        private void RegisterLinkCreatedRemovedEventHandlers()
        {
            m_CurrentSystemConfigurations = new List<ISystemConfiguration>(DataModel.RelevantSystemConfigurations);
            foreach (var sC in m_CurrentSystemConfigurations)
                sC.ConfigurationElementsChanged += LinkCreatedRemovedEventHandler;
        }

        private void UnregisterLinkCreatedRemovedEventHandlers()
        {
            if (m_CurrentSystemConfigurations != null)
            {
                foreach (var sC in m_CurrentSystemConfigurations)
                    sC.ConfigurationElementsChanged -= LinkCreatedRemovedEventHandler;
                // Clearing the snapshot makes a second unregister call a no-op, for example
                // dispose after a set change.
                m_CurrentSystemConfigurations = null;
            }
        }

        public PortConnectedFunctor(SimpleProperty<T, object> sP)
          : base(sP)
        {
            // Handle modifactions on links (deletion and creation)
            RegisterLinkCreatedRemovedEventHandlers();
            // On any change to the relevant set, the handlers move from the old snapshot to the
            // new set, so no configuration is left subscribed twice or missed.
            VoidFunctor<IReadSet<ISystemConfiguration>, ReadSetChangedEventArgs<ISystemConfiguration>> sCChangedFunctor =
              delegate
              {
                  UnregisterLinkCreatedRemovedEventHandlers();
                  RegisterLinkCreatedRemovedEventHandlers();
              };
            DataModel.RelevantSystemConfigurations.Changed += sCChangedFunctor;

            DisposeEvent +=
            delegate
            {
                UnregisterLinkCreatedRemovedEventHandlers();
                DataModel.RelevantSystemConfigurations.Changed -= sCChangedFunctor; // Property was disposed -> simply remove event handler
            };
        }

        public object Apply(T t)
        {
            Expose(t);

            if (t is IPort port)
            {
                ICollection links = port.Links;
                // A null or empty link collection both count as not connected.
                return (links != null) && (links.Count > 0);
            }
            // Values that are not ports get null rather than false.
            return null;
        }

        public override void RegisterWithElementEvents(T t)
        {
        }

        public override void UnregisterWithElementEvents(T t)
        {
        }

        /// <summary>
        /// Returns true if the list holds at least one link. Each link marks both of its ports, and
        /// a port hit by several links is written only once as a key.
        /// </summary>
        private bool AddChangedPorts(ExtendedDictionaryBiDir<T, bool> eD, ICollection<ILink> links)
        {
            if (links == null)
                return false;
            bool result = false;
            foreach (ILink l in links)
            {
                result = true;
                eD[(T)l.InnerPort] = true;
                eD[(T)l.OuterPort] = true;
            }
            return result;
        }

        public void LinkCreatedRemovedEventHandler(object sender, ConfigurationElementsChangedEventArgs e)
        {
            SimplePropertyChangedEventArgs<T, object> pPropA = new SimplePropertyChangedEventArgs<T, object>();
            pPropA.SetAdditionalInformationChanged(new ExtendedDictionaryBiDir<string, bool>());

            ExtendedDictionaryBiDir<T, bool> eD = new ExtendedDictionaryBiDir<T, bool>();
            // Uses the non-short-circuit | so deleted links are still added when created links
            // exist. For example, one created and one deleted link mark all four ports.
            if (this.AddChangedPorts(eD, e.CreatedLinks) | this.AddChangedPorts(eD, e.DeletedLinks))
            {
                pPropA.SetChanged(eD);
                // The event is raised only when at least one link was created or deleted.
                this.RaiseEvent(pPropA);
            }
        }
    }
}
