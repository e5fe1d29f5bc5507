using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.Translation;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.MessageHandler;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

namespace torneTec.ConfigurationDesk.HCSAccess
{
    namespace Property
    {
        /// <summary>
        /// Class utilizing functors for HCS's data model
        /// </summary>
        /// <typeparam name="T">Descendant type of <see cref="torneTec.HostCoreServer.SystemConfiguration"/>.IBasicBase</typeparam>
        public class DataModelFunctor<T> : FunctorBase<T>,IFunctor<T,object>
        {

            #region Access to member fields

            /// <summary>
            /// Property for <see cref="torneTec.HostCoreServer.SystemConfiguration"/>PropertyManager path (e.g. subpath  )
            /// </summary>
            public IList<Pair<string, bool>> Paths
            {
                get
                {
                    return paths;
                }
            }

            #endregion

            #region IFunctor<T,object> Members

            /// <summary>
            /// Applies the functor
            /// </summary>
            /// <param name="t">The object whose property is wanted</param>
            /// <returns>
            /// The value of the object's property or <code>null</code>
            /// on failure
            /// </returns>
            public new object Apply(T t)
            {
                // E.g. application of boardFolderType property
                // Possible first invocation of this method occurs already 
                // during uploading of symbols
                if (paths == null && translator != null)
                {
                    // Without paths and with a translator set, the value comes only from the
                    // relevant single system configuration's translation of the object itself. Any
                    // exception here, or an absent configuration, yields null.
                    try
                    {
                        object typed = t;
                        ISystemConfiguration sC = DataModel.RelevantSingleSystemConfiguration;
                        return sC == null ? 
                            null : sC.GetTranslation(typed, TranslationContext(typed), translatableProperty);
                    }
                    catch { }
                    return null;
                }

                IConsistentValue v;
                bool readOnly;
                // Only the first enabled consistent value found over the nodes and paths is read.
                // The read-only flag of its path is reported but not used here.
                object hopp = GetValueAndConsistentValue(out v, out readOnly, t);

                if (v != null)
                {
                    // The consistent value found is exposed so that its events are followed. The
                    // double cast through object is needed because T is open, and it fails if T is
                    // not assignable from the consistent value's type.
                    Expose((T)(object)v);
                }
                return hopp;
            }

            /// <summary>
            /// Sets the working value's property to v.
            /// </summary>
            /// <param name="p">Pair of the predecessor and value to set.</param>
            /// <returns>True on success, else false</returns>
            public bool SetValue(Pair<T, object> p)
            {
                // The functor-wide read-only flag overrides everything else; no lookup is made
                // when it is set.
                if (m_ReadOnly)
                    return false;
                T t = p.First;
                Pair<IConsistentValue, bool> cp = GetConsistentValue(t);
                // A null pair means no enabled value was found under any path. Second being true
                // means the matching path is marked read-only, so nothing is written.
                if (cp == null || cp.Second == true)
                {
                    return false;
                }
                IConsistentValue v = cp.First;

                // The value's own read-only flag is checked in addition to the path flag.
                if (v == null || v.ReadOnly == true)
                {
                    return false;
                }

                IWorkingElement minCheckParentWorking;

                // Writing goes through a working copy, which is created at the minimum required
                // check level and not directly on the consistent value.
                IWorkingValue workingValue = GetWorkingValue(v, out minCheckParentWorking);

                if (workingValue == null)
                {
                    return false;
                }
                // The working copy is passed along because check and commit must run on the
                // element that owns the working value.
                return SetValue(workingValue, minCheckParentWorking, p.Second);
            }

            /// <summary>
            /// Returns the type of a property.
            /// Default: no type at all
            /// </summary>
            /// <param name="t">Object to determine type from</param>
            /// <returns>Type</returns>
            public  IType ValueType(T t)
            {
                // ValueType repeats the read-only checks of SetValue, so the view offers editing
                // only where a write would pass these checks.
                if (m_ReadOnly)
                    return ITypeServicePoint.unchangeableType;
                if (Paths == null)
                    return ITypeServicePoint.unchangeableType;
                // Without paths, GetConsistentValues would enumerate a null list. For that reason
                // the Paths check must stay ahead of this call.
                Pair<IConsistentValue, bool> cVP = GetConsistentValue(t);

                if (cVP == null || cVP.Second == true)
                {
                    return ITypeServicePoint.unchangeableType;
                }
                IConsistentValue cV = cVP.First;
                if (cV == null || cV.ReadOnly == true)
                    return ITypeServicePoint.unchangeableType;
                // null is only dummy here for shortened constructor of type. 
                return new ConsistentValueIType(cV, null);
            }

            #endregion

            #region own methods

            /// <summary>
            /// Implements <see cref="torneTec.HostCoreServer.SystemConfiguration"/>IConsistentValue event handler
            /// </summary>
            /// <param name="sender">
            /// <see cref="torneTec.HostCoreServer.SystemConfiguration"/>IConsistentValue instance
            /// </param>
            /// <param name="e">Event arguments</param>
            [torneTec.HostCoreServer.DataModelActions.Action(torneTec.HostCoreServer.DataModelActions.ActionTarget.PropertyOnly)]
            public void ConsistentValueEventHandler(object sender, torneTec.HostCoreServer.DataModelActions.ActionEventArgs e)
            {
                // Any action on the watched value is passed on as a change with no detail, so the
                // view re-reads everything.
                RaiseEvent(null);
            }

            /// <summary>
            /// Registers with element's event(s)
            /// </summary>
            /// <param name="t">Object type</param>
            public override void RegisterWithElementEvents(T t)
            {
                //The minimum available level of a T is an IConsistentValue
                //So we only need to wait for events of that HCS base
                IConsistentValue r = t as IConsistentValue;
                if (r != null)
                {
                    // Only consistent values are hooked. Other element types get no element event
                    // from this functor.
                    r.ActionEvent += ConsistentValueEventHandler;
                }
            }

            /// <summary>
            /// Unregisters with element's event(s)
            /// </summary>
            /// <param name="t">Object type</param>
            public override void UnregisterWithElementEvents(T t)
            {
                //The minimum available level of a T is an IConsistentValue
                //So we only need to wait for events of that HCS base
                IConsistentValue r = t as IConsistentValue;
                if (r != null)
                {
                    r.ActionEvent -= ConsistentValueEventHandler;
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="DataModelFunctor&lt;T&gt;"/> class.
            /// </summary>
            /// <param name="p">The paths.</param>
            /// <param name="sP">The sP.</param>
            public DataModelFunctor(IList<Pair<string, bool>> p,
                SimpleProperty<T, object> sP )
                : this(p, TranslatableProperty.Value,
                sP,
                false)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="DataModelFunctor&lt;T&gt;"/> class.
            /// </summary>
            /// <param name="p">The paths.</param>
            /// <param name="tP">The tP.</param>
            /// <param name="sP">The sP.</param>
            /// <param name="withAssociateValue">if set to <c>true</c> [with associate value].</param>
			public DataModelFunctor(IList<Pair<string, bool>> p,
               TranslatableProperty tP,
                SimpleProperty<T, object> sP,
                bool withAssociateValue)
                : this(tP, sP, withAssociateValue)
            {
                // Paths must be assigned before DoInit, because DoInit decides on system
                // configuration registration by whether paths is null.
                this.paths = p;
                DoInit();
            }

         
            /// <summary>
            /// Initializes a new instance of the <see cref="DataModelFunctor&lt;T&gt;"/> class.
            /// </summary>
            /// <param name="tP">The tP.</param>
            /// <param name="sP">The sP.</param>
            /// <param name="withAssociateValue">if set to <c>true</c> [with associate value].</param>
            private DataModelFunctor(
                TranslatableProperty tP,
                SimpleProperty<T, object> sP,
                bool withAssociateValue)
                : base(sP)
            {
                translatableProperty = tP;
                translator = TranslatorFactory.TranslatorInstance;
                // The translation context is fixed to the US English culture for every translation
                // made by this functor.
                translationContext = TranslatorFactory.CreateTranslationContext("en-US");
                m_connectedPorts = new ExtendedDictionary<IPort, AssociateValue<IPort, IPort>>();
                m_WithAssociateValue = withAssociateValue;
            }

            /// <summary>
            /// Does the init.
            /// </summary>
			private void DoInit()
			{
				// Does it basically have to do something with system configuration?
				if (paths == null)
				{
					// Registers the SystemConfigurationEvents.
					// This must mainly be done by DataModelFunctor here as the SystemConfiguration
					// may not yet exist by the time DataModelFactory is created and initialized with
					// the correspondent HCS-path. The latter happens while registering with entire
					// SimpleProperty<IUiConfig, object> at IUiConfig's side. That is in turn been done
					// by partner.
					RegisterWithRelevantSystemConfigurations(
							RegisterWithSystemConfigurationEvents,
							UnRegisterWithSystemConfigurationEvents);
				}
			}

        /// <summary>
        /// Gets the consistent nodes.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns></returns>
        private IList<IConsistentNode> GetConsistentNodes(T t)
            {
                // Nodes are collected in a fixed order: sub-block config data, then tree item
                // properties, then port properties. Since only the first match is used, this order
                // decides which value wins.
                List<IConsistentNode> consNodes = new List<IConsistentNode>();

                ISubBlock sBL = t as ISubBlock;
                if (sBL != null && sBL.ConfigData != null)
                {
                    consNodes.Add(sBL.ConfigData);
                }

                ITreeItem tI = t as ITreeItem;
                if (tI != null && tI.Properties != null)
                {
                    consNodes.Add(tI.Properties);
                }

                IPort iPort = t as IPort;
                if (iPort != null && iPort.Properties != null)
                {
                    if (!m_WithAssociateValue)
                        consNodes.Add(iPort.Properties);
                    else
                    {
                        // In associate mode a port reads the properties of its associated port
                        // once that pairing is known. On the first call with an unknown port, no
                        // node is added for it.
                        if (m_connectedPorts.ContainsKey(iPort))
                            consNodes.Add(m_connectedPorts[iPort].Associated.Properties);
                        else if (iPort.Links.Count >= 1)
                        {
                            foreach (ILink link in iPort.Links)
                            {
                                // Each linked inner port other than this one is mapped back to
                                // this port. A later query for that inner port then reads this
                                // port's properties. Where several ports link the same inner port,
                                // the last one written wins.
                                if (link.InnerPort != iPort)
                                {
                                    m_connectedPorts[link.InnerPort] = new AssociateValue<IPort, IPort>();
                                    m_connectedPorts[link.InnerPort].Value = link.InnerPort;
                                    m_connectedPorts[link.InnerPort].Associated = iPort;
                                }
                            }
                        }
                    }
                }

                return consNodes;
            }

            /// <summary>
            /// Determines whether the specified CE is enabled.
            /// </summary>
            /// <param name="cE">The c E.</param>
            /// <returns>
            /// 	<c>true</c> if the specified c E is enabled; otherwise, <c>false</c>.
            /// </returns>
            private bool IsEnabled(IConsistentElement cE)
            {
                // A null parent ends the walk upward, so an element counts as enabled unless it or
                // some ancestor is disabled.
                if (cE == null)
                {
                    return true;
                }
                if (cE.Enabled == false)
                {
                    return false;
                }
                return IsEnabled(cE.Parent);
            }

            /// <summary>
            /// Gets the consistent values.
            /// </summary>
            /// <param name="t">The t.</param>
            /// <returns></returns>
            private IEnumerable<Pair<IConsistentValue, bool>> GetConsistentValues(T t)
            {
                IList<IConsistentNode> consNodes = GetConsistentNodes(t);

                IConsistentValue cv;
                foreach (IConsistentNode cN in consNodes)
                {
                    foreach (Pair<string, bool> path in Paths)
                    {
                        // Every path is tried on every node, node first. Each enabled hit is
                        // yielded with its path's read-only flag. The enumeration is lazy, so the
                        // nodes are only gathered when it is consumed.
                        if (cN.TryGetValue(path.First, out cv))
                        {
                            if(IsEnabled(cv))
                                yield return new Pair<IConsistentValue, bool>(cv, path.Second);
                        }
                    }
                }
            }

            /// <summary>
            /// Gets the consistent value.
            /// </summary>
            /// <param name="t">The t.</param>
            /// <returns></returns>
            private Pair<IConsistentValue, bool> GetConsistentValue(T t)
            {
                foreach (Pair<IConsistentValue, bool> cvp in GetConsistentValues(t))
                {
                    // Only the first element of the lazy sequence is taken. Later nodes and paths
                    // are not searched once a match is found.
                    return cvp;
                }
                return null;
            }

            /// <summary>
            /// Determines TranslationContext for specified HCS general object.
            /// </summary>
            /// <param name="obj">Specified HCS general object</param>
            /// <returns>
            /// <see cref="torneTec.HostCoreServer.Translation"/>TranslationContext
            /// </returns>
            private torneTec.HostCoreServer.Translation.ITranslationContext TranslationContext(object obj)
            {
                    return translationContext;
            }

            /// <summary>
            /// Gets the value and the owning consistent value
            /// </summary>
            /// <param name="cV">Owning consistent value</param>
            /// <param name="readOnly">Read only flag of the path</param>
            /// <param name="t">Predecessor</param>
            /// <returns>Value of property or <code>null</code> on failure.</returns>
            private object GetValueAndConsistentValue(out IConsistentValue cV, out bool readOnly, T t)
            {
                Pair<IConsistentValue, bool> cvp = GetConsistentValue(t);
                // The out values are reset first, so callers see null and false on every failure
                // path.
                cV = null;
                readOnly = false;
                if (cvp == null)
                {
                    return null;
                }
                try
                {
                    cV = cvp.First;
                    readOnly = cvp.Second;

                    if (translator != null)
                    {
                        // With a translator, the result is the translated text of the selected
                        // property and not the raw value.
                        return translator.Translate(cV, translatableProperty,
                            TranslationContext(cV));
                    }
                    else
                    {
                        // Without a translator, only the Value property is returned raw. Every
                        // other property yields null.
                        if (translatableProperty == TranslatableProperty.Value)
                        {
                            return cV.Value;
                        }
                    }
                }
                catch (Exception ) { }
                return null;
            }

            /// <summary>
            /// Gets a suitable working value and a working parent for this
            /// consistent value. This working parent is the minimum required working
            /// check element for the consistent value.
            /// </summary>
            /// <param name="myConsistentValue">
            /// A <see cref="IConsistentValue"/>
            /// </param>
            /// <param name="myMinWorkingParent">
            /// A <see cref="IWorkingElement"/>
            /// </param>
            /// <returns>
            /// A <see cref="IWorkingValue"/>
            /// </returns>
            public static IWorkingValue GetWorkingValue(IConsistentValue myConsistentValue,
                                                 out IWorkingElement myMinWorkingParent)
            {
                // When the minimum check element lies above the value, the working copy is created
                // for that element. The value is then fetched by its path relative to that
                // element, so that checks cover the whole element.
                IConsistentElement myConsistentParent = myConsistentValue.GetMinReqCheckElement();
                if (myConsistentParent != myConsistentValue)
                {
                    string path = myConsistentValue.GetRelativePath(myConsistentParent);

                    // Check level is higher than value
                    myMinWorkingParent = myConsistentParent.CreateWorking();
                    // This cast assumes that a check element above a value is a node. Otherwise it
                    // throws.
                    return ((IWorkingNode)myMinWorkingParent).GetValue(path);
                }
                myMinWorkingParent = myConsistentValue.CreateWorking();
                return myMinWorkingParent as IWorkingValue;
            }

            /// <summary>
            /// Parses a translated text and returns the corresponding value.
            /// </summary>
            /// <param name="workingValue">IWorkingValue</param>
            /// <param name="translatedText"></param>
            /// <returns>The corresponding value of the given text or null if the corresponding value is not found.</returns>
            private static object ParseTranslatedText(IWorkingValue workingValue, string translatedText)
            {
                // The allowed-values dictionary maps raw values to their displayed texts. It is
                // searched by text, and the first entry that matches is returned. Null means that
                // no allowed value has this text.
                Dictionary<object, object> availableValues = TranslatorFactory.CreateTranslationContext().Translate(
                    workingValue, TranslatableProperty.AllowedValues) as Dictionary<object, object>;
                if (availableValues != null)
                {
                    foreach (KeyValuePair<object, object> kvp in availableValues)
                    {
                        if (kvp.Value.Equals(translatedText))
                            return kvp.Key;
                    }
                }
                return null;
            }

            /// <summary>
            /// Sets the value of a working value.
            /// </summary>
            /// <param name="wV">Working value to set value of.</param>
            /// <param name="cVP">A <see cref="IWorkingElement"/> required for setting and checking.</param>
            /// <param name="v">Working value to set.</param>
            /// <returns>True, if succeeded.</returns>
            private bool SetValue(IWorkingValue wV, IWorkingElement cVP, object v)
            {
                bool retVal = false;
                // No case sets retVal, so it stays false for every translatable property, and the
                // check and commit below are not reached.
                switch (translatableProperty)
                {
                    case TranslatableProperty.AllowedValues:
                        break;
                    case TranslatableProperty.Comment:
                        break;
                    case TranslatableProperty.DetailedName:
                        break;
                    case TranslatableProperty.Name:
                        break;
                    case TranslatableProperty.Number:
                        break;
                    case TranslatableProperty.Unit:
                        break;
                    case TranslatableProperty.Value:
                        break;
                    default:
                        // Do nothing
                        break;
                }

                if (retVal)
                {
                    try
                    {
                        // Check has to be done
                        if (cVP.Check() == CheckResultCode.None)
                        {
                            retVal = cVP.Commit();
                        }
                        else
                        {
                            retVal = false;
                        }
                    }
                    catch
                    {
                        retVal = false;
                    }
                }

                return retVal;
            }

            /// <summary>
            /// Called, when any translation within SystemConfiguration has changed
            /// </summary>
            /// <param name="sender">Not used</param>
            /// <param name="e">Not used</param>
            /// <remarks>
            /// A translation change may have, for example, the following reason:
            /// - There were translatations made for some knot points and no translation 
            ///   was given for the overall breakpoint group
            /// - The user translates entire break point group
            /// </remarks>
            public void TranslationChangedEventHandler(object sender, EventArgs e)
            {
                RaiseEvent(null);
            }

            #endregion 

            #region own members

            #region own methods

            /// <summary>
            /// Registers with the specified system configuration.
            /// </summary>
            /// <param name="fB">The f B.</param>
            /// <param name="sC">The s C.</param>
            public void RegisterWithSystemConfigurationEvents(
                FunctorBase<T> fB, ISystemConfiguration sC)
            {
                // A change of translation in the configuration is passed on as a full refresh,
                // because any displayed text may differ.
                sC.TranslationChanged += TranslationChangedEventHandler;
            }

            /// <summary>
            /// Unregisters the specified system configuration.
            /// </summary>
            /// <param name="fB">The f B.</param>
            /// <param name="sC">The s C.</param>
            public void UnRegisterWithSystemConfigurationEvents(FunctorBase<T> fB, ISystemConfiguration sC)
            {
                sC.TranslationChanged -= TranslationChangedEventHandler;
            }
            #endregion

            #endregion

		/// <summary>
		/// True, if object is read only else false.
		/// </summary>
        private bool m_ReadOnly;

        /// <summary>
        /// Flag to indicate Readonly Status
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                m_ReadOnly = value;
            }
        }

        /// <summary>
        /// Set translator to null
        /// </summary>
        public void SetNoTranslator()
        {
            // Once the translator is null, reads fall back to raw values. In that state Apply
            // without paths returns null without trying the configuration.
            this.translator = null;
        }

        /// <summary>
        /// Disposes this object
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Path to value to set/ get.
        /// Sequence must be from root to leaf.
        /// </summary>
        IList<Pair<string, bool>> paths = null;

        /// <summary>
        /// Constant defining which attribute is to be displayed
        /// </summary>
        torneTec.HostCoreServer.Translation.TranslatableProperty translatableProperty;

        /// <summary>
        /// Translator for TranslatableProperty translation
        /// </summary>
        torneTec.HostCoreServer.Translation.ITranslator translator;

        /// <summary>
        /// Translation Context
        /// </summary>
        torneTec.HostCoreServer.Translation.ITranslationContext translationContext;

        /// <summary>
        /// Ports connected to associated ports
        /// </summary>
        ExtendedDictionary<IPort, AssociateValue<IPort, IPort>> m_connectedPorts;

        /// <summary>
        /// indicates whether the linked port are taken
        /// </summary>
        bool m_WithAssociateValue;

      }
    }
}
