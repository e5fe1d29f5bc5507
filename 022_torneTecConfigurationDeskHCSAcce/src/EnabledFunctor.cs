using System;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

namespace torneTec.ConfigurationDesk.HCSAccess
{
    namespace Property
    {
        using torneTec.Common.Foundation.BasicDataStructures.Property;
        using torneTec.Common.Foundation.BasicDataStructures.Containers;

        /// <summary>
        /// Provides functionality around port's "Enabled" property.
        /// </summary>
        /// <typeparam name="T">Type of implicite predecessor</typeparam>
        public class EnabledFunctor<T> : FunctorBase<T>, IFunctor<T, object>
        {
            /// <summary>
            /// Constructor with initialization
            /// </summary>
            /// <param name="sP">Property of parent</param>
			public EnabledFunctor(SimpleProperty<T, object> sP)
				: base(sP) { }

            #region IFunctor<T, object> Members

            /// <summary>
            /// Gets the values of a port's Enable property.
            /// </summary>
            /// <param name="t">Port of <b>HostCoreServer.SystemConfiguration</b> to get "Enabled" property from</param>
            /// <returns>
            /// <see cref="Boolean"/>
            /// </returns>
            public new object Apply(T t)
            {
                // The object is exposed before the type test, so its events are followed even when
                // it is not a port.
                Expose(t);

                IPort iport = t as IPort;

                if (iport != null)
                {
                    // The flag is returned boxed as object. Non-ports yield null.
                    return iport.Enabled;
                }
                return null;
            }

            /// <summary>
            /// Sets <b>HostCoreServer.SystemConfiguration</b> port's "Enabled" property
            /// </summary>
            /// <param name="p">
            /// Pair of target port of <b>HostCoreServer.SystemConfiguration</b> and <see cref="Boolean"/> value
            /// to set.
            /// </param>
            /// <returns>
            /// Always false, as this property does not support to be set
            /// </returns>
            public bool SetValue(Pair<T, object> p)
            {
                T t = p.First;
                // The computed type is discarded; the property is never written.
                ValueType(t);
                return false;
            }

            /// <summary>
            /// Checks, whether port's "Enabled" property can be set to the given value
            /// </summary>
            /// <param name="t">Port instancce of <b>HostCoreServer.SystemConfiguration</b> to check</param>
            /// <param name="v">Value to set</param>
            /// <returns>
            /// Always <code>false</code>
            /// </returns>
            /// <remarks>
            /// As this property does not support to be set, this method always returns <code>false</code>
            /// </remarks>
            public new bool CanSetValue(T t, object v)
            {
                return false;
            }

            /// <summary>
            /// Gets the port's "Enabled" property type
            /// </summary>
            /// <param name="t">Port to get the value from</param>
            /// <returns>
            /// The boolean type for ports, otherwise the unchangeable type
            /// </returns>
            public IType ValueType(T t)
            {
                // Ports report a boolean type although writing always fails. Every other object is
                // unchangeable.
                if (t as IPort != null)
                {
                    return ITypeServicePoint.boolType;
                }
                return ITypeServicePoint.unchangeableType;
            }

            #endregion

            #region FunctorBase<T> abstract members

            /// <summary>
            /// Registers with element's event(s)
            /// </summary>
            /// <param name="t">Object type of PredecessorPort</param>
            public override void RegisterWithElementEvents(T t)
            {
                // This registers on the relevant single system configuration and not on the
                // element. A null configuration at this point throws.
                DataModel.RelevantSingleSystemConfiguration.BlockChanged +=
                    new EventHandler<BlockChangedEventArgs>(this.ElementChanged);
            }

            /// <summary>
            /// Unregisters with element's event(s)
            /// </summary>
            /// <param name="t">Object type of PredecessorPort</param>
            public override void UnregisterWithElementEvents(T t)
            {
                // Unregistering must use the same configuration instance as registering, or the
                // handler stays attached.
                DataModel.RelevantSingleSystemConfiguration.BlockChanged -=
                    new EventHandler<BlockChangedEventArgs>(this.ElementChanged);
            }

            /// <summary>
            /// Implements element changed event handler
            /// </summary>
            /// <param name="sender">Not used</param>
            /// <param name="e">Actual instance of <see cref="BlockChangedEventArgs"/></param>
            public override void ElementChanged(object sender, EventArgs e)
            {
                BlockChangedEventArgs be = e as BlockChangedEventArgs;
                if (be == null)
                    return;

                // Only port modifications count. Block changes without modified ports raise no
                // event.
                if (be.ModifiedPorts.Count > 0)
                {
                    SimplePropertyChangedEventArgs<T, object> spce
                        = new SimplePropertyChangedEventArgs<T, object>();
                    ExtendedDictionaryBiDir<T, bool> v = new ExtendedDictionaryBiDir<T, bool>();
                    foreach (IPort iP in be.ModifiedPorts)
                    {
                        if (be.GetModificationType(iP) == PortModification.EnabledProperty)
                        {
                            // Only ports whose Enabled property changed are marked. The event is
                            // still raised when the set ends up empty.
                            v[(T)(object)iP] = true;
                        }
                    }
                    spce.SetChanged(v);
                    RaiseEvent(spce);
                }
            }

            #endregion
        }
    }
}
