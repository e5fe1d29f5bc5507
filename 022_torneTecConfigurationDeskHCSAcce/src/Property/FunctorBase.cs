using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Property;

using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    /// <summary>
    /// Base class used for many functors. Provides methods for connecting with system configurations and elements events.
    /// </summary>
    /// <typeparam name="T">Type of object on which the functor works.</typeparam>
    public class FunctorBase<T> : DisposableBase
    {

        /// <summary>
        /// Property whose RaiseEvent receives every change this functor reports; cleared in
        /// Dispose, so RaiseEvent after disposal has no target.
        /// </summary>
        private SimpleProperty<T, object> m_ParentProperty;
        /// <summary>
        /// <see cref="ExposedObjectsManager{T}"/> holding the ready object.
        /// </summary>
        private ExposedObjectsManager<T> m_ExposedObjectsManager = null;
        /// <summary>
        /// <see cref="ExposedObjectsManager{T}"/> holding the ready object.
        /// </summary>
        public ExposedObjectsManager<T> ExposedObjectsManager
        {
            set { m_ExposedObjectsManager = value; }
            get { return m_ExposedObjectsManager; }
        }

        /// <summary>
        /// Exposes the given element.
        /// </summary>
        /// <remarks>
        /// ExposedObjectsManager.Expose is called.
        /// This causes the functor to call the <see cref="VoidFunctor{Gen1}"/> specified during initialization.
        /// Generally the functor connects an event handler. 
        /// </remarks>
        /// <param name="t">Element to expose</param>
        public void Expose(T t)
        {
            // Null after Dispose or before SetExposedObjectsManager runs; exposing then does
            // nothing instead of throwing.
            if (ExposedObjectsManager != null)
            {
                ExposedObjectsManager.Expose(t);
            }
        }
        /// <summary>
        /// Initializes the <see cref="ExposedObjectsManager{T}"/> so it calls the appropriate methods of the functor.
        /// Usually calls <see cref="RegisterWithElementEvents"/> and <see cref="UnregisterWithElementEvents"/>.
        /// </summary>
        /// <param name="eOM"></param>
        public void InitExposedObjectManager(ExposedObjectsManager<T> eOM)
        {
            // The manager calls these virtuals, so overrides in derived functors decide which
            // element events get connected on Expose and disconnected on UnExpose.
            eOM.ExposeFunctor = RegisterWithElementEvents;
            eOM.UnExposeFunctor = UnregisterWithElementEvents;
        }
        /// <summary>
        /// Creates a new <see cref="ExposedObjectsManager{T}"/> and initializes it appropriately.
        /// </summary>
        public void SetExposedObjectsManager()
        {
            // Built from scratch each time, so calling this again replaces the previous manager
            // without unexposing the objects it still holds.
            ExposedObjectsManager<T> eOM = new ExposedObjectsManager<T>();
            InitExposedObjectManager(eOM);
            ExposedObjectsManager = eOM;
        }

        /// <summary>
        /// Constructor, every functor must implement this.
        /// Inializes m_ParentProperty with the parameter, other members are set to their default value.
        /// </summary>
        /// <param name="sP">Simple property on which the functor works.</param>
        public FunctorBase(SimpleProperty<T, object> sP)
        {
            m_ParentProperty = sP;
            // Must exist before the next call, which checks and adds to this set.
            m_CurrentSystemConfigurationComponents = new Set<ISystemConfigurationComponent>();
            // Only set the <see cref="ExposedObjectManager"/> here, if it does not depend on the Relevant System Configurations,
            // otherwise set it in the "RegisterWithRelevantSystemConfigurations" method
            RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
            // Runs in the base constructor, before a derived constructor body; a derived class
            // that needs state for exposing must not rely on it being set here.
            SetExposedObjectsManager();
        }

        /// <summary>
        /// Calls the <see cref="SimpleProperty{T, I}">parent SimpleProperty</see> <see cref="PropertyBase{Gen, Info}.RaiseEvent(PropertyChangedEventArgs{Gen, Info})"/> method 
        /// with <paramref name="eA"/> to raise the event corresponding to <paramref name="eA"/>, if there is one.
        /// </summary>
        /// <param name="eA">PropertyChangedEventArgs</param>
        public virtual void RaiseEvent(PropertyChangedEventArgs<T, object> eA)
        {
            // A null argument is passed through unchanged; ConfigurationComponentChanged uses this
            // to signal that the whole property changed.
            m_ParentProperty.RaiseEvent(eA);
        }

        /// <summary>
        /// Get the current system configurations for which event handlers are currently registered.
        /// </summary>
        public IEnumerable<ISystemConfiguration> CurrentSystemConfigurations
        {
            get
            {
                // Null until the register functor has been applied once, and again after
                // unregistering.
                return m_CurrentSystemConfigurations;
            }
        }

        /// <summary>
        /// Register the event handlers specified with <see cref="RegisterWithRelevantSystemConfigurations(VoidFunctor{FunctorBase{T}, ISystemConfiguration}, VoidFunctor{FunctorBase{T}, ISystemConfiguration})"/> with the
        /// current relevant system configurations.
        /// </summary>
        private void RegisterEventHandlersWithSystemConfigurations()
        {
            // Unregister first so a second registration never connects the same handlers twice to
            // a configuration that stays relevant.
            if (m_CurrentSystemConfigurations != null)
            {
                UnregisterEventHandlersWithSystemConfigurations();
            }
            // If this doesn´t work, the property is never updated automatically again.
            VoidFunctor<FunctorBase<T>, ISystemConfiguration> registerEvent = m_RegisterEventHandlersFunctor;
            // Without a register functor, nothing is connected and the snapshot stays null, so
            // later unregistering has nothing to do.
            if (registerEvent == null)
            {
                return;
            }
            // Get a copy of the current system configurations to be able to unregister from those even if the set of the relevant
            // system configurations changes while connected.
            m_CurrentSystemConfigurations = new List<ISystemConfiguration>(DataModel.RelevantSystemConfigurations);
            foreach (ISystemConfiguration sC in m_CurrentSystemConfigurations)
            {
                registerEvent(this, sC);
                foreach (ISystemConfigurationComponent sCC in m_CurrentSystemConfigurationComponents)
                {
                    sC.TreesChanged += ConfigurationComponentChanged;
                }
            }
        }
        /// <summary>
        /// Unregister the event handlers specified with <see cref="RegisterWithRelevantSystemConfigurations(VoidFunctor{FunctorBase{T}, ISystemConfiguration}, VoidFunctor{FunctorBase{T}, ISystemConfiguration})"/> from the
        /// current relevant system configurations.
        /// </summary>
        private void UnregisterEventHandlersWithSystemConfigurations()
        {
            if (m_CurrentSystemConfigurations == null)
            {
                return;
            }
            foreach (ISystemConfiguration sC in m_CurrentSystemConfigurations)
            {
                foreach (ISystemConfigurationComponent sCC in m_CurrentSystemConfigurationComponents)
                {
                    sC.TreesChanged -= ConfigurationComponentChanged;
                }
            }
            // If no unregister functor was given, the snapshot is kept, and the next registration
            // connects handlers on top of the old ones.
            VoidFunctor<FunctorBase<T>, ISystemConfiguration> unregisterEvent = m_UnregisterEventHandlersFunctor;
            if (unregisterEvent == null)
            {
                return;
            }
            //unregister from all current system configurations, even if they are not relevant any more.
            foreach (ISystemConfiguration sC in m_CurrentSystemConfigurations)
            {
                unregisterEvent(this, sC);
            }
            // Null marks "nothing connected", which both register and unregister test for.
            m_CurrentSystemConfigurations = null;
        }

        // set with the functor for registering for events from the given system configuration
        private VoidFunctor<FunctorBase<T>, ISystemConfiguration> m_RegisterEventHandlersFunctor;
        // set with the functor for unregistering from events from the given system configuration
        private VoidFunctor<FunctorBase<T>, ISystemConfiguration> m_UnregisterEventHandlersFunctor;
        // current system configurations. Is a copy of currently set system configurations to avoid inconsistency
        // while registering or unregistering.
        private IEnumerable<ISystemConfiguration> m_CurrentSystemConfigurations;

        /// <summary>
        /// <para>
        /// Register the given event handlers with the current relevant system configurations and again each time
        /// the relevant system configurations of the DataModel change.
        /// </para>
        /// </summary>
        /// <param name="registerFunctor">Functor calling the functions to register the functors event handlers with the given ISystemConfiguration</param>
        /// <param name="unregisterFunctor">Functor calling the functions to unregister the functors event handlers with the given ISystemConfiguration</param>
        public void RegisterWithRelevantSystemConfigurations(VoidFunctor<FunctorBase<T>, ISystemConfiguration> registerFunctor,
            VoidFunctor<FunctorBase<T>, ISystemConfiguration> unregisterFunctor)
        {
            // Stored before registering because RegisterEventHandlersWithSystemConfigurations and
            // the Changed handler read these fields instead of the parameters.
            m_RegisterEventHandlersFunctor = registerFunctor;
            m_UnregisterEventHandlersFunctor = unregisterFunctor;

            RegisterEventHandlersWithSystemConfigurations();

            // for events when the relevant system configurations changes, connect the event handlers
            // appropriately to the new system configurations
            VoidFunctor<IReadSet<ISystemConfiguration>, ReadSetChangedEventArgs<ISystemConfiguration>> sCChangedFunctor =
                (IReadSet<ISystemConfiguration> e, ReadSetChangedEventArgs<ISystemConfiguration> f) =>
                {
                    RegisterEventHandlersWithSystemConfigurations();
                };
            // The lambda is held in a local so the same delegate instance can be removed in the
            // dispose handler.
            DataModel.RelevantSystemConfigurations.Changed += sCChangedFunctor;
            // and unregister from the current relevant system configurations of the data model, when this is disposed 
            DisposeEvent += (DisposableBase e, EventArgs f) =>
            {
                // Both steps are needed on dispose; otherwise the data model keeps this functor
                // alive through its event lists.
                UnregisterEventHandlersWithSystemConfigurations();
                DataModel.RelevantSystemConfigurations.Changed -= sCChangedFunctor;
            };
        }

        /// <summary>
        /// Connects <see cref="ConfigurationComponentChanged(object, EventArgs)"/> with the given
        /// system configurations.
        /// </summary>
        /// <param name="sCCs">System configurations to connect to. They may be related to a block.</param>
        public void RegisterWithConfigurationComponentEvents(IEnumerable<ISystemConfigurationComponent> sCCs)
        {
            if (sCCs == null)
            {
                return;
            }
            foreach (ISystemConfigurationComponent sCC in sCCs)
            {
                // Duplicates are skipped, so each component adds handlers only once.
                if (!m_CurrentSystemConfigurationComponents.IsIn(sCC))
                {
                    m_CurrentSystemConfigurationComponents.Add(sCC);
                    if (CurrentSystemConfigurations != null)
                    {
                        foreach (ISystemConfiguration sC in CurrentSystemConfigurations)
                        {
                            // Attaches to every current configuration, not to the component
                            // itself, so each newly added component adds one more TreesChanged
                            // subscription per configuration.
                            sC.TreesChanged += ConfigurationComponentChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects the <see cref="ConfigurationComponentChanged(object, EventArgs)"/> from the given
        /// System configurations.
        /// </summary>
        /// <param name="sCCs">System configurations to disconnect from. They may be related to a block.</param>
        public void UnregisterWithConfigurationComponentEvents(IEnumerable<ISystemConfigurationComponent> sCCs)
        {
            if (sCCs == null)
            {
                return;
            }
            foreach (ISystemConfigurationComponent sCC in sCCs)
            {
                // Only components recorded earlier remove a handler, keeping subscriptions matched
                // one to one with additions.
                if (m_CurrentSystemConfigurationComponents.IsIn(sCC))
                {
                    m_CurrentSystemConfigurationComponents.Remove(sCC);
                    if (CurrentSystemConfigurations != null)
                    {
                        foreach (ISystemConfiguration sC in CurrentSystemConfigurations)
                        {
                            sC.TreesChanged -= ConfigurationComponentChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fired when a system configuration or one of its configuration components changed.
        /// </summary>
        /// <remarks>
        /// Should be overwritten if increased efficiency is required (for example evaluate which 
        /// exposed ISystemConfigurationComponent is included in the <see cref="IEnumerableExtensions.IsElementOf{Gen}(IEnumerable{Gen}, Gen)">of</see> the changed ones.
        /// However, connecting an unknown event handler has the advantage
        /// <list>
        /// <item><description>
        ///   One does not need a different event handler for each possible event 
        /// </description>
        /// </item>
        /// <item><description>
        ///   Custom events raised in the functors do not need to be considered
        ///  </description>
        /// </item>
        /// <item><description>
        ///   When a block is created with a block creator using a temporary system configuration a TreesChanged event is 
        ///   sent instead of a BlockChanged event.
        /// </description>
        /// </item>
        /// </list>
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void ConfigurationComponentChanged(object sender, EventArgs e)
        {
            // No change detail is computed; the null arguments make the parent treat everything as
            // changed.
            RaiseEvent(null);
        }
        // collection of the exposed elements for which the functor is connected with events
        private Set<ISystemConfigurationComponent> m_CurrentSystemConfigurationComponents;


        /// <summary>
        /// Called to determine,
        /// which events should be connected with the event handler, which should be disconnected from it and which system configurations 
        /// need to be exposed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eA"></param>
        public void RelevantSystemConfigurationComponentEventHandler(IReadSet<ISystemConfigurationComponent> sender,
                                                            ReadSetChangedEventArgs<ISystemConfigurationComponent> eA)
        {
            // Connect all previously connected conf. components and all newly referenced ones.
            IEnumerable<ISystemConfigurationComponent> relatedEvents;
            // when this is a change to a block, connect to all elements that are contained in the block 
            if (eA?.Changed != null)
            {
                // For a block change, only the block's backward-related components are considered,
                // not the whole set.
                relatedEvents = eA.Changed.GetRelatedBackward(true);
            }
            else
            {
                List<ISystemConfigurationComponent> listOfObjectsOfInterest = new List<ISystemConfigurationComponent>();
                // Without change details, current members and previously tracked ones are both
                // checked, so removed ones still get found and disconnected.
                listOfObjectsOfInterest.AddRange(sender);
                listOfObjectsOfInterest.AddRange(m_CurrentSystemConfigurationComponents);
                relatedEvents = listOfObjectsOfInterest;
            }
            List<ISystemConfigurationComponent> stillPresent = new List<ISystemConfigurationComponent>();
            List<ISystemConfigurationComponent> outdated = new List<ISystemConfigurationComponent>();
            foreach (ISystemConfigurationComponent sCC in relatedEvents)
            {
                // Being in the sender set decides whether a component stays connected or is
                // dropped.
                if (sender.IsIn(sCC))
                {
                    stillPresent.Add(sCC);
                }
                else
                {
                    outdated.Add(sCC);
                }
            }

            // Registering first and unregistering second; the two lists never share a component,
            // so the order changes no subscription.
            RegisterWithConfigurationComponentEvents(stillPresent);
            UnregisterWithConfigurationComponentEvents(outdated);
        }


        /// <summary>
        /// Connects events from the given <typeparamref name="T"/> object of the functor.
        /// </summary>
        /// <param name="t"></param>
        public virtual void RegisterWithElementEvents(T t)
        {
            // no elements of type T are exposed.
            // if T is a system configuration object (for example a topmodel or a position), the
            // appropriate events are connected in the RegisterWithRelevantSystemConfigurations.
        }
        /// <summary>
        /// Disconnects events from the given <typeparamref name="T"/> object from the functor.
        /// </summary>
        /// <param name="t"></param>
        public virtual void UnregisterWithElementEvents(T t)
        {
            // no elements of type T are exposed.
            // if T is a system configuration object (for example a topmodel or a position), the 
            // appropriate events are disconnected in the RegisterWithRelevantSystemConfigurations.
        }

        /// <summary>
        /// Event handler that handles changes of the given simple property.
        /// All event handlers, where the the functor with RegisterWithElementEvents and 
        /// unregisters them with UnregisterWithElementEvents are connected to it, therefore providing
        /// a generic event hander to use whenever a simple property event handler is required.
        /// This event handler raises an event of its parent simple property, 
        /// which is determined by this <see cref="FunctorBase{T}"/>. Due to this connection a change of the element results in a
        /// a change of the whole simple property. All information from the changed event is lost, hence this should be preferred 
        /// only when the exposed element is a non-composite or composite type and all its content is required for the provided information.
        /// </summary>
        /// <param name="sender">Object the event handler is connected to.</param>
        /// <param name="e">Event arguments.</param>
        public virtual void ElementChanged(object sender, EventArgs e)
        {
            // Only the sender is marked changed, so just that element refreshes instead of the
            // whole property.
            var eA = new SimplePropertyChangedEventArgs<T, object>();
            var changed = new ExtendedDictionaryBiDir<T, bool>();
            eA.SetChanged(changed);
            // Raise the event for the sender. The sender should have the type T or something that is implicitly convertible to it (other object would result in a cast exception)
            changed[(T)sender] = true;
            RaiseEvent(eA);
        }


        /// <summary>
        /// Called when Dispose of this functor is called.
        /// Disconnects from all exposed elements and dereferences all objects that are might be not required
        /// any more.
        /// </summary>
        /// <param name="dB"></param>
        /// <param name="e"></param>
        public void UnExposeAll(DisposableBase dB, EventArgs e)
        {
            // Throws if called after Dispose, which sets the manager to null.
            ExposedObjectsManager.UnExposeAll();
        }
        // Not necessary. Could be used to increase speed if implicitly called by GC.
        public override void Dispose()
        {
            // The base dispose runs first and raises DisposeEvent; its handlers still need the
            // fields cleared below.
            base.Dispose();
            m_ParentProperty = null;
            m_ExposedObjectsManager = null;
        }
    }
}
