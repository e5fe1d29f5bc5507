/*
 * Supplies static, per-element-type property objects that map an item of type T to a displayable
 * value, each tagged with a caption and often a column width as additional information. Most
 * properties are built on first access and then kept in a static field. A name-keyed dictionary
 * fills itself from registered creator methods, and two more dictionaries cache properties per
 * channel-request path and per data-model path. Many properties wrap a functor that supplies
 * getter, setter and value type, subscribed to change events of
 * DataModel.RelevantSystemConfigurationComponents, with a dispose handler that removes those
 * subscriptions again. Because all state is static in a generic class, each closed type
 * PropertyProvider<T> keeps its own separate caches.
 */
using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Function;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.Translation;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    /// <summary>
    /// No instances are made; callers use the static members with their element type as T, and
    /// other members of this class use PropertyProvider&lt;object&gt; where a property must read an
    /// object-typed intermediate result.
    /// </summary>
    public class PropertyProvider<T>
    {
        /// <summary>
        /// Maps a property name to the creator method that builds it. It is read by the default
        /// function of m_PropertyDict whenever a name is looked up that the dictionary does not
        /// hold.
        /// </summary>
        private static ExtendedDictionary<string, Functor<string, IProperty<T, object>>> m_DefaultCreatorDict;
        /// <summary>
        /// Runs once per closed type T, before any static member of that type is used.
        /// m_DefaultCreatorDict is created before CreatePropertyDict is called. The default
        /// function reads that field at lookup time, so the creators registered after
        /// m_PropertyDict is assigned are still found.
        /// </summary>
        static PropertyProvider()
        {
            m_CSharpTypeProperty = null;
            m_CSharpInterfacesProperty = null;
            m_TypeProperty = null;
            m_TypeIconProperty = null;
            m_StateIconProperty = null;
            m_PinDirectionProperty = null;
            m_PinDirectionProperty1 = null;
            m_PinViewDirectionProperty = null;
            m_PinViewDirectionProperty1 = null;
            // These two caches back CannnelRequestProperty and DataModelProperty, which call
            // ContainsKey on them without a null check, so they must exist before either method
            // runs.
            m_ChannelRequestProperties = new ExtendedDictionary<string, IProperty<T, object>>();
            dataModelProperties = new ExtendedDictionary<Pair<string, TranslatableProperty>, IProperty<T, object>>();
            m_DefaultCreatorDict = new ExtendedDictionary<string, Functor<string, IProperty<T, object>>>();
            m_PropertyDict = CreatePropertyDict();
            // Eight names get creators here. The properties behind them are built only when first
            // requested through PropertyByName, not during static construction. "PortIcon" has no
            // creator.
            m_DefaultCreatorDict["Name"] = CreateNameProperty;
            m_DefaultCreatorDict["HWMapping"] = CreateHWMappingProperty;
            m_DefaultCreatorDict["HWMappingToChannel"] = CreateHWMappingToChannelProperty;
            m_DefaultCreatorDict["HWMappingState"] = CreateHWMappingStateProperty;
            m_DefaultCreatorDict["ChannelAddress"] = CreateChannelAddressProperty;
            m_DefaultCreatorDict["ChannelPins"] = CreateChannelPinsProperty;
            m_DefaultCreatorDict["HWMappingInternalLoad"] = CreateHWMappingInternalLoadProperty;
            m_DefaultCreatorDict["ErrorState"] = CreateErrorStateProperty;
        }

        /// <summary>
        /// Builds the name-keyed property dictionary. Its default function turns a name into a
        /// property by running the creator registered for that name in m_DefaultCreatorDict.
        /// </summary>
        private static ExtendedDictionary<string, IProperty<T, object>> CreatePropertyDict()
        {
            ExtendedDictionary<string, IProperty<T, object>> propertyDict = new ExtendedDictionary<string, IProperty<T, object>>();
            propertyDict.SetDefaultFunction((string name) =>
            {
                // The creator dictionary is read when the lookup happens, not when the lambda is
                // created.
                Functor<string, IProperty<T, object>> f = m_DefaultCreatorDict[name];
                // A name without a registered creator gives a null creator, and the function
                // returns null instead of invoking it.
                if (f == null)
                {
                    return null;
                }
                // The requested name is passed on to the creator, though none of the eight
                // registered creators uses it.
                return f(name);
            });
            propertyDict.CacheCaculatedValue = true;
            return propertyDict;
        }
        /// <summary>
        /// Shared name-keyed cache behind PropertyByName, SetPropertyByName and the named getters
        /// such as NameProperty, ErrorStateProperty and the HW mapping properties.
        /// </summary>
        private static ExtendedDictionary<string, IProperty<T, object>> m_PropertyDict;

        /// <summary>
        /// Returns the property stored under name. Names not stored yet are resolved through the
        /// default function installed by CreatePropertyDict.
        /// </summary>
        public static IProperty<T, object> PropertyByName(string name)
        {
            return m_PropertyDict[name];
        }

        /// <summary>
        /// Stores or replaces the property under name, so a lookup of that name returns it rather
        /// than asking a creator. The PortIconProperty setter is the in-class caller.
        /// </summary>
        public static void SetPropertyByName(string name, IProperty<T, object> prop)
        {
            m_PropertyDict[name] = prop;
        }
        /// <summary>
        /// Removes the entry for name. For a registered name, the default function can supply a
        /// property again on the next lookup. The removed instance is not disposed here.
        /// </summary>
        public static void ClearPropertyByName(string name)
        {
            m_PropertyDict.Remove(name);
        }

        /// <summary>
        /// The name argument is not used: every entry is removed, including ones stored through
        /// SetPropertyByName. Only the name-keyed dictionary is cleared. The lazily built fields
        /// and the channel-request and data-model caches keep their properties.
        /// </summary>
        public static void ClearAllPropertyByName(string name)
        {
            m_PropertyDict.Clear();
        }

        public static IProperty<T, object> NameProperty
        {
            get
            {
                return PropertyByName("Name");
            }
        }

        /// <summary>
        /// Default creator for "Name". It builds a SimpleProperty with caption "Name" and width
        /// 300, whose getter, setter and value type come from a NameFunctor. The functor is hooked
        /// up twice, through RegisterWithConfigurationComponentEvents and through the Changed event
        /// of the same component collection. Its DisposeEvent handler undoes both. The same wiring
        /// recurs in ValueProperty, BlockStateProperty and the other event-bound properties below.
        /// </summary>
        public static IProperty<T, object> CreateNameProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "Name");
            prop.SetAdditionalInformation("Width", 300);
            NameFunctor<T> nF = new NameFunctor<T>(prop);
            nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
            DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
            // The lambda captures nF, so it removes exactly the handler added above. Without it,
            // the component collection would keep a delegate referring to the functor after
            // disposal.
            nF.DisposeEvent += (e, f) =>
            {
                DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
            };
            // DecrementRefCounterNoFree follows the construction and any event wiring of every
            // functor in this class except TypeIconFunctor, PinDirectionFunctor,
            // EnableITreeItemFunctor and DataModelFunctor.
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.Apply);
            prop.SetSetterFunction(nF.SetValue);
            prop.SetValueTypeFunction(nF.ValueType);
            return prop;
        }

        /// <summary>
        /// Built on first access and reused afterwards. The IdFunctor gets no event subscriptions
        /// and supplies only a getter, so the property has neither setter nor value type function.
        /// </summary>
        public static IProperty<T, object> IdProperty
        {
            get
            {
                if (m_IdProperty == null)
                {
                    SimpleProperty<T, object> idProp = SimpleProperty<T, object>.CreateWithDictionary();
                    idProp.SetAdditionalInformation("Caption", "Id");
                    idProp.SetAdditionalInformation("Width", 300);
                    IdFunctor<T> idF = new IdFunctor<T>(idProp);
                    idF.DecrementRefCounterNoFree();
                    idProp.SetGetterFunction(idF.Apply);
                    m_IdProperty = idProp;
                }
                return m_IdProperty;
            }
        }
        /// <summary>
        /// Same construction and event wiring as CreateNameProperty, with a ValueFunctor. It is
        /// cached in m_ValueProperty rather than in the name-keyed dictionary, so
        /// ClearAllPropertyByName does not reset it.
        /// </summary>
        public static IProperty<T, object> ValueProperty
        {
            get
            {
                if (m_ValueProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Value");
                    prop.SetAdditionalInformation("Width", 300);
                    ValueFunctor<T> nF = new ValueFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_ValueProperty = prop;
                }
                return m_ValueProperty;
            }
        }
        /// <summary>
        /// Diagnostic property whose value is the runtime type of the item, supplied by
        /// GetCSharpType. It has no width, no setter and no functor.
        /// </summary>
        public static IProperty<T, object> CSharpTypeProperty
        {
            get
            {
                if (m_CSharpTypeProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "CSharp Type");
                    prop.SetGetterFunction(GetCSharpType);
                    m_CSharpTypeProperty = prop;
                }
                return m_CSharpTypeProperty;
            }
        }
        /// <summary>
        /// Returns the System.Type object itself, not its name. A null t makes GetType throw a
        /// NullReferenceException.
        /// </summary>
        private static object GetCSharpType(T t)
        {
            return t.GetType();
        }
        public static IProperty<T, object> CSharpInterfacesProperty
        {
            get
            {
                if (m_CSharpInterfacesProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "CSharp Interfaces");
                    prop.SetGetterFunction(GetCSharpInterfaces);
                    m_CSharpInterfacesProperty = prop;
                }
                return m_CSharpInterfacesProperty;
            }
        }
        /// <summary>
        /// Joins the interfaces of the runtime type into one comma-separated string, in the order
        /// GetInterfaces returns them. The first flag places ", " only between entries. For
        /// example, a type implementing IDisposable and IComparable gives "System.IDisposable,
        /// System.IComparable". A type with no interfaces gives an empty string, because
        /// GetInterfaces returns an empty array.
        /// </summary>
        private static object GetCSharpInterfaces(T t)
        {
            Type[] intfs = t.GetType().GetInterfaces();
            if (intfs == null)
            {
                return null;
            }
            string s = "";
            bool first = true;
            foreach (Type i in intfs)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    s += ", ";
                }
                s += i.ToString();
            }
            return s;
        }
        /// <summary>
        /// Describes the item by the data-model interfaces and classes it implements, using the
        /// static GetType(T) below, under the caption "HCS Type".
        /// </summary>
        public static IProperty<T, object> TypeProperty
        {
            get
            {
                if (m_TypeProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "HCS Type");
                    prop.SetGetterFunction(GetType);
                    m_TypeProperty = prop;
                }
                return m_TypeProperty;
            }
        }
        /// <summary>
        /// Collects one label per matching check and joins them with ", ". The checks are
        /// independent except for three pairs chained with else. IBlock is reported in place of
        /// ISubBlock, AtomicResource in place of ResourceProvider, and AtomicResourceRequirement in
        /// place of ResourceRequirement, so at most one label of each pair appears. For example, an
        /// item that is an ITreeItem of tree item type X and also an IPort gives "ITreeItem(X),
        /// IPort". An item matching nothing gives an empty string.
        /// </summary>
        private static string GetType(T t)
        {
            List<string> types = new List<string>();
            if (t is ITreeItem treeItem)
            {
                // The label embeds the string form of TreeItemType, so tree items of different
                // kinds produce different text.
                types.Add($"ITreeItem({treeItem.TreeItemType})");
            }
            if (t is IBlock)
            {
                types.Add("IBlock");
            }
            else if (t is ISubBlock)
            {
                types.Add("ISubBlock");
            }
            if (t is IArrangement)
            {
                types.Add("IArrangement");
            }
            if (t is IWorkingNode)
            {
                types.Add("IWorkingNode");
            }
            if (t is IPort)
            {
                types.Add("IPort");
            }
            if (t is ILink)
            {
                types.Add("ILink");
            }
            if (t is AtomicResource)
            {
                types.Add("AtomicResource");
            }
            else if (t is ResourceProvider)
            {
                types.Add("ResourceProvider");
            }
            if (t is AtomicResourceRequirement)
            {
                types.Add("AtomicResourceRequirement");
            }
            else if (t is ResourceRequirement)
            {
                types.Add("ResourceRequirement");
            }
            if (t is ChannelType)
            {
                types.Add("ChannelType");
            }
            if (t is BoardType)
            {
                types.Add("BoardType");
            }
            if (t is INamedValue)
            {
                types.Add("INamedValue");
            }
            if (t is IConsistentNode)
            {
                types.Add("IConsistentNode");
            }
            if (t is IConsistentValue)
            {
                types.Add("IConsistentValue");
            }
            // Same first-flag joining as GetCSharpInterfaces, done with a StringBuilder.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            bool first = true;
            foreach (string i in types)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    s.Append(", ");
                }
                s.Append(i);
            }
            return s.ToString();
        }

        /// <summary>
        /// Built once. TypeIconFunctor is created without the property and without event wiring,
        /// and supplies only the getter and the value type.
        /// </summary>
        public static IProperty<T, object> TypeIconProperty
        {
            get
            {
                if (m_TypeIconProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Type Icon");
                    TypeIconFunctor<T> typeIconF = new TypeIconFunctor<T>();
                    prop.SetGetterFunction(typeIconF.Apply);
                    prop.SetValueTypeFunction(typeIconF.ValueType);
                    m_TypeIconProperty = prop;
                }
                return m_TypeIconProperty;
            }
        }

        /// <summary>
        /// Same event wiring as CreateNameProperty, but SetExposedObjectsManager is called on the
        /// functor before registering. Only a getter is installed, so the property has no setter
        /// and no value type function.
        /// </summary>
        public static IProperty<T, object> StateIconProperty
        {
            get
            {
                if (m_StateIconProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "State Icon");
                    prop.SetAdditionalInformation("Width", 100);
                    StateIconFunctor<T> stateIconF = new StateIconFunctor<T>(prop);
                    // SetExposedObjectsManager precedes RegisterWithConfigurationComponentEvents;
                    // PortSideProperty and PortConnectedProperty keep the same order.
                    stateIconF.SetExposedObjectsManager();
                    stateIconF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += stateIconF.RelevantSystemConfigurationComponentEventHandler;
                    stateIconF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= stateIconF.RelevantSystemConfigurationComponentEventHandler;
                        stateIconF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    stateIconF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(stateIconF.Apply);
                    m_StateIconProperty = prop;
                }
                return m_StateIconProperty;
            }
        }

        /// <summary>
        /// No creator is registered for "PortIcon", so the default function gives null for it until
        /// the setter stores a property. The setter writes into the same name-keyed dictionary, so
        /// ClearPropertyByName("PortIcon") or ClearAllPropertyByName removes the stored property
        /// again.
        /// </summary>
        public static IProperty<T, object> PortIconProperty
        {
            get
            {
                return PropertyByName("PortIcon");
            }
            set
            {
                SetPropertyByName("PortIcon", value);
            }
        }

        /// <summary>
        /// Backing fields for the properties built on first access. Null means not built yet, and
        /// each getter fills its field once.
        /// </summary>
        private static IProperty<T, object> m_CSharpTypeProperty;
        private static IProperty<T, object> m_CSharpInterfacesProperty;
        private static IProperty<T, object> m_TypeProperty;
        private static IProperty<T, object> m_TypeIconProperty;
        private static IProperty<T, object> m_StateIconProperty;
        private static IProperty<T, object> m_IdProperty;
        private static IProperty<T, object> m_ValueProperty;
        /// <summary>
        /// Getter-only property from a PinDirectionFunctor constructed with false; the view
        /// variants below pass true. No width is set and no events are wired.
        /// </summary>
        public static IProperty<T, object> PinDirectionProperty
        {
            get
            {
                if (m_PinDirectionProperty == null)
                {
                    SimpleProperty<T, object> p = SimpleProperty<T, object>.CreateWithDictionary();
                    p.SetAdditionalInformation("Caption", "Pin Direction");
                    PinDirectionFunctor<T> f =
                        new PinDirectionFunctor<T>(false);
                    p.SetGetterFunction(f.Apply);
                    m_PinDirectionProperty = p;
                }
                return m_PinDirectionProperty;
            }
        }
        /// <summary>
        /// Same setup as PinDirectionProperty but typed as IProperty&lt;T, IPinDirection&gt;. It
        /// creates its own functor and uses its own cache field, so the object-typed and typed
        /// variants never share an instance.
        /// </summary>
        public static IProperty<T, IPinDirection> PinDirectionProperty1
        {
            get
            {
                if (m_PinDirectionProperty1 == null)
                {
                    SimpleProperty<T, IPinDirection> p = SimpleProperty<T, IPinDirection>.CreateWithDictionary();
                    p.SetAdditionalInformation("Caption", "Pin Direction");
                    PinDirectionFunctor<T> f =
                        new PinDirectionFunctor<T>(false);
                    p.SetGetterFunction(f.Apply);
                    m_PinDirectionProperty1 = p;
                }
                return m_PinDirectionProperty1;
            }
        }
        /// <summary>
        /// Like PinDirectionProperty, but the functor is constructed with true and the caption is
        /// "Pin View Direction".
        /// </summary>
        public static IProperty<T, object> PinViewDirectionProperty
        {
            get
            {
                if (m_PinViewDirectionProperty == null)
                {
                    SimpleProperty<T, object> p = SimpleProperty<T, object>.CreateWithDictionary();
                    p.SetAdditionalInformation("Caption", "Pin View Direction");
                    PinDirectionFunctor<T> f =
                        new PinDirectionFunctor<T>(true);
                    p.SetGetterFunction(f.Apply);
                    m_PinViewDirectionProperty = p;
                }
                return m_PinViewDirectionProperty;
            }
        }
        /// <summary>
        /// IPinDirection-typed counterpart of PinViewDirectionProperty, again with its own functor
        /// and field.
        /// </summary>
        public static IProperty<T, IPinDirection> PinViewDirectionProperty1
        {
            get
            {
                if (m_PinViewDirectionProperty1 == null)
                {
                    SimpleProperty<T, IPinDirection> p = SimpleProperty<T, IPinDirection>.CreateWithDictionary();
                    p.SetAdditionalInformation("Caption", "Pin View Direction");
                    PinDirectionFunctor<T> f =
                        new PinDirectionFunctor<T>(true);
                    p.SetGetterFunction(f.Apply);
                    m_PinViewDirectionProperty1 = p;
                }
                return m_PinViewDirectionProperty1;
            }
        }
        /// <summary>
        /// Same construction and event wiring as CreateNameProperty, with a BlockStateFunctor
        /// supplying getter, setter and value type.
        /// </summary>
        public static IProperty<T, object> BlockStateProperty
        {
            get
            {
                if (m_BlockStateProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "BlockState");
                    prop.SetAdditionalInformation("Width", 100);
                    BlockStateFunctor<T> nF = new BlockStateFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_BlockStateProperty = prop;
                }
                return m_BlockStateProperty;
            }
        }
        /// <summary>
        /// Same event-bound pattern as CreateNameProperty, with a PluginInstalledFunctor.
        /// </summary>
        public static IProperty<T, object> PluginInstalledProperty
        {
            get
            {
                if (m_PluginInstalledProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "PluginInstalled");
                    prop.SetAdditionalInformation("Width", 100);
                    PluginInstalledFunctor<T> nF = new PluginInstalledFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_PluginInstalledProperty = prop;
                }
                return m_PluginInstalledProperty;
            }
        }
        /// <summary>
        /// Same event-bound pattern as CreateNameProperty, with an UnresolvedFunctor.
        /// </summary>
        public static IProperty<T, object> UnresolvedProperty
        {
            get
            {
                if (m_UnresolvedProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Unresolved");
                    prop.SetAdditionalInformation("Width", 100);
                    UnresolvedFunctor<T> nF = new UnresolvedFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_UnresolvedProperty = prop;
                }
                return m_UnresolvedProperty;
            }
        }
        /// <summary>
        /// Unlike the other event-bound properties, this one does not subscribe to the component
        /// collection directly. Two lambdas are handed to RegisterWithRelevantSystemConfigurations.
        /// The first adds the functor's handler to ConfigurationElementsChanged of a system
        /// configuration sC, and the second removes it. Neither uses fB, and no DisposeEvent
        /// handler is attached here.
        /// </summary>
        public static IProperty<T, object> TraceableProperty
        {
            get
            {
                if (m_TraceableProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Traceable");
                    prop.SetAdditionalInformation("Width", 100);
                    TraceableFunctor<T> nF = new TraceableFunctor<T>(prop);
                    nF.RegisterWithRelevantSystemConfigurations(
                        (fB, sC) => sC.ConfigurationElementsChanged += nF.ConfigurationElementsChangedEventHandler,
                        (fB, sC) => sC.ConfigurationElementsChanged -= nF.ConfigurationElementsChangedEventHandler);
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_TraceableProperty = prop;
                }
                return m_TraceableProperty;
            }
        }
        /// <summary>
        /// Same event-bound pattern as CreateNameProperty, with a BlockUsedFunctor.
        /// </summary>
        public static IProperty<T, object> BlockUsedProperty
        {
            get
            {
                if (m_BlockUsedProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "BlockUsed");
                    prop.SetAdditionalInformation("Width", 100);
                    BlockUsedFunctor<T> nF = new BlockUsedFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_BlockUsedProperty = prop;
                }
                return m_BlockUsedProperty;
            }
        }
        /// <summary>
        /// Getter-only property over GetData, with no functor and no event wiring. The field and
        /// caption keep the spelling "Consitent".
        /// </summary>
        public static IProperty<T, object> ConsitentDataProperty
        {
            get
            {
                if (m_ConsitentDataProperties == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "ConsitentData");
                    prop.SetAdditionalInformation("Width", 100);
                    prop.SetGetterFunction(GetData);
                    m_ConsitentDataProperties = prop;
                }
                return m_ConsitentDataProperties;
            }
        }
        /// <summary>
        /// Returns the Value of an IConsistentValue item. Any other item, including null, gives
        /// null, because the type pattern does not match null.
        /// </summary>
        private static object GetData(T t)
        {
            if (t is IConsistentValue cV)
            {
                return cV.Value;
            }
            return null;
        }
        /// <summary>
        /// Backing fields for the state properties, null until the matching getter first runs.
        /// </summary>
        private static IProperty<T, object> m_BlockStateProperty;
        private static IProperty<T, object> m_PluginInstalledProperty;
        private static IProperty<T, object> m_UnresolvedProperty;
        private static IProperty<T, object> m_TraceableProperty;
        private static IProperty<T, object> m_BlockUsedProperty;
        private static IProperty<T, object> m_ConsitentDataProperties;
        /// <summary>
        /// Wired like StateIconProperty: SetExposedObjectsManager first, then the component events,
        /// then a getter only.
        /// </summary>
        public static IProperty<T, object> PortSideProperty
        {
            get
            {
                if (m_PortSideProperties == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "PortSide");
                    prop.SetAdditionalInformation("Width", 100);
                    PortSideFunctor<T> nF = new PortSideFunctor<T>(prop);
                    nF.SetExposedObjectsManager();
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    m_PortSideProperties = prop;
                }
                return m_PortSideProperties;
            }
        }
        /// <summary>
        /// Cache field for PortSideProperty; the plural in its name does not mean it holds more
        /// than one property.
        /// </summary>
        private static IProperty<T, object> m_PortSideProperties;
        /// <summary>
        /// Cached variant that uses the default IsPortFunctor constructor. It has a getter and a
        /// value type, but no setter and no event wiring.
        /// </summary>
        public static IProperty<T, object> IsPortProperty
        {
            get
            {
                if (m_IsPortProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Is Port");
                    prop.SetAdditionalInformation("Width", 50);
                    IsPortFunctor<T> nF = new IsPortFunctor<T>(prop);
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_IsPortProperty = prop;
                }
                return m_IsPortProperty;
            }
        }
        /// <summary>
        /// Not cached: every call builds a new property and a new IsPortFunctor with the two flags.
        /// Two calls with the same flags therefore return distinct objects, each with its own
        /// functor.
        /// </summary>
        public static IProperty<T, object> IsPortProperty1(bool ignoreInner, bool ignoreOuter)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "Is Port");
            prop.SetAdditionalInformation("Width", 50);
            IsPortFunctor<T> nF = new IsPortFunctor<T>(prop, ignoreInner, ignoreOuter);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.Apply);
            prop.SetValueTypeFunction(nF.ValueType);
            return prop;
        }
        private static IProperty<T, object> m_IsPortProperty;
        /// <summary>
        /// Wired like StateIconProperty, with a PortConnectedFunctor. Its raw object value is what
        /// PortConnectedBoolProperty converts to bool.
        /// </summary>
        public static IProperty<T, object> PortConnectedProperty
        {
            get
            {
                if (m_PortConnectedProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "PortConnected");
                    prop.SetAdditionalInformation("Width", 100);
                    PortConnectedFunctor<T> nF = new PortConnectedFunctor<T>(prop);
                    nF.SetExposedObjectsManager();
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    m_PortConnectedProperty = prop;
                }
                return m_PortConnectedProperty;
            }
        }
        /// <summary>
        /// Turns a PortConnected result into a bool. Null gives false, and a boxed bool gives its
        /// own value. Anything else fails the unboxing cast, which is caught and gives false. For
        /// example, a boxed true gives true. A boxed int 1 gives false, because a boxed int cannot
        /// be unboxed as bool, and the string "true" also gives false.
        /// </summary>
        public static bool ConvertPortConnectedResultToBool(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            try
            {
                return (bool)obj;
            }
            catch 
            {
                return false;
            }
        }
        /// <summary>
        /// Creates a new ConcatPropertyFunction on every access, composing
        /// ConvertPortConnectedResultToBool with PortConnectedProperty. The wrapper is not cached,
        /// but the inner property and its functor are shared by all wrappers.
        /// </summary>
        public static IProperty<T, bool> PortConnectedBoolProperty
        {
            get
            {
                return new ConcatPropertyFunction<T, object, bool>(new SimpleFunction<object, bool>(ConvertPortConnectedResultToBool), PortConnectedProperty);
            }
        }
        private static IProperty<T, object> m_PortConnectedProperty;
        /// <summary>
        /// Same event-bound pattern as CreateNameProperty, with a VisibleFunctor.
        /// </summary>
        public static IProperty<T, object> VisibleProperty
        {
            get
            {
                if (m_VisibleProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Visible");
                    prop.SetAdditionalInformation("Width", 50);
                    VisibleFunctor<T> nF = new VisibleFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_VisibleProperty = prop;
                }
                return m_VisibleProperty;
            }
        }
        /// <summary>
        /// Has no caption, width, event wiring or DecrementRefCounterNoFree call; only a getter
        /// from EnableITreeItemFunctor is installed.
        /// </summary>
        public static IProperty<T, object> EnableITreeItemProperty
        {
            get
            {
                if (m_EnableITreeItemProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    EnableITreeItemFunctor<T> nF = new EnableITreeItemFunctor<T>(prop);
                    prop.SetGetterFunction(nF.Apply);
                    m_EnableITreeItemProperty = prop;
                }
                return m_EnableITreeItemProperty;
            }
        }
        /// <summary>
        /// Same event-bound pattern as CreateNameProperty, with an EnabledFunctor.
        /// </summary>
        public static IProperty<T, object> EnabledProperty
        {
            get
            {
                if (m_EnabledProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Enabled");
                    prop.SetAdditionalInformation("Width", 50);
                    EnabledFunctor<T> nF = new EnabledFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetSetterFunction(nF.SetValue);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_EnabledProperty = prop;
                }
                return m_EnabledProperty;
            }
        }
        /// <summary>
        /// Same event wiring as CreateNameProperty, with a HasSubTreeItemFunctor, but getter only:
        /// it has no setter and no value type function.
        /// </summary>
        public static IProperty<T, object> HasSubTreeItemProperty
        {
            get
            {
                if (m_HasSubTreeItemProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "HasSubTreeItem");
                    prop.SetAdditionalInformation("Width", 50);
                    HasSubTreeItemFunctor<T> nF = new HasSubTreeItemFunctor<T>(prop);
                    nF.RegisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    DataModel.RelevantSystemConfigurationComponents.Changed += nF.RelevantSystemConfigurationComponentEventHandler;
                    nF.DisposeEvent += (e, f) =>
                    {
                        DataModel.RelevantSystemConfigurationComponents.Changed -= nF.RelevantSystemConfigurationComponentEventHandler;
                        nF.UnregisterWithConfigurationComponentEvents(DataModel.RelevantSystemConfigurationComponents);
                    };
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    m_HasSubTreeItemProperty = prop;
                }
                return m_HasSubTreeItemProperty;
            }
        }

        private static IProperty<T, object> m_PinDirectionProperty;
        private static IProperty<T, IPinDirection> m_PinDirectionProperty1;
        private static IProperty<T, object> m_PinViewDirectionProperty;
        private static IProperty<T, IPinDirection> m_PinViewDirectionProperty1;
        private static IProperty<T, object> m_VisibleProperty;
        private static IProperty<T, object> m_EnableITreeItemProperty;
        private static IProperty<T, object> m_EnabledProperty;
        private static IProperty<T, object> m_HasSubTreeItemProperty;


        /// <summary>
        /// Cache of channel-request properties keyed by the requested path string;
        /// CannnelRequestProperty creates each entry once.
        /// </summary>
        private static ExtendedDictionary<string, IProperty<T, object>> m_ChannelRequestProperties;
        /// <summary>
        /// Returns the cached property for path, or builds one whose getter captures path and
        /// passes it to GetChannnelRequestData. For example, CannnelRequestProperty("Role") creates
        /// a property with the caption "ChannelRequest Role", and a second call with "Role" returns
        /// that same object. Any string is accepted and cached, even one the getter does not
        /// recognize.
        /// </summary>
        public static IProperty<T, object> CannnelRequestProperty(string path)
        {
            if (m_ChannelRequestProperties.ContainsKey(path))
            {
                return m_ChannelRequestProperties[path];
            }
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "ChannelRequest " + path);
            prop.SetAdditionalInformation("Width", 100);
            prop.SetGetterFunction((T t) =>
            {
                return GetChannnelRequestData(t, path);
            });
            // The property is stored before it is returned, so later calls with the same path take
            // the ContainsKey branch.
            m_ChannelRequestProperties[path] = prop;
            return prop;
        }
        /// <summary>
        /// Produces a value only for IChannelRequest items and the three paths "Id", "Role" and
        /// "SignalName". Any other item, a null path or an unknown path gives null.
        /// </summary>
        private static object GetChannnelRequestData(T t, string path)
        {
            if (t is IChannelRequest cR && path != null)
            {
                switch (path)
                {
                    case "Id":
                        return cR.Id;
                    case "Role":
                        return cR.Role;
                    case "SignalName":
                        return cR.SignalName;
                }
            }
            return null;
        }
        /// <summary>
        /// Cache for DataModelProperty. The key pairs the joined path names plus the
        /// withAssociateValue flag with the TranslatableProperty.
        /// </summary>
        private static ExtendedDictionary<Pair<string, TranslatableProperty>, IProperty<T, object>> dataModelProperties;
        /// <summary>
        /// Shorthand for TranslatableProperty.Value with the associated-value, read-only and
        /// no-translator flags all false.
        /// </summary>
        public static IProperty<T, object> DataModelProperty(IList<Pair<string, bool>> paths)
        {
            return DataModelProperty(paths, TranslatableProperty.Value, false, false, false);
        }
        /// <summary>
        /// Maps a translatable property name to the enum. Null, or a string not listed, such as
        /// "value" in lower case, falls back to TranslatableProperty.Value, the same result as
        /// "Value" itself.
        /// </summary>
        public static IProperty<T, object> DataModelProperty(IList<Pair<string, bool>> paths, string transProp, bool withAssociateValue, bool readOnly, bool noTranslator)
        {
            TranslatableProperty t = TranslatableProperty.Value;
            if (transProp != null)
            {
                switch (transProp)
                {
                    case "AllValues":
                        t = TranslatableProperty.AllValues;
                        break;
                    case "Description":
                        t = TranslatableProperty.Description;
                        break;
                    case "Icon":
                        t = TranslatableProperty.Icon;
                        break;
                    case "Name":
                        t = TranslatableProperty.Name;
                        break;
                    case "Range":
                        t = TranslatableProperty.Range;
                        break;
                    case "Unit":
                        t = TranslatableProperty.Unit;
                        break;
                    case "Value":
                        t = TranslatableProperty.Value;
                        break;
                }
            }
            return DataModelProperty(paths, t, withAssociateValue, readOnly, noTranslator);
        }
        /// <summary>
        /// Builds or reuses a data-model property for a path list. The caption joins each path's
        /// First with a leading space, so paths "A" and "B" give " A B", and a null list gives an
        /// empty caption. The key appends withAssociateValue as text, giving " A BTrue" in that
        /// example, and pairs it with transProp. readOnly, noTranslator and the bool Second of each
        /// pair are not part of the key, and a call whose key is already present returns the stored
        /// property unchanged.
        /// </summary>
        public static IProperty<T, object> DataModelProperty(IList<Pair<string, bool>> pathList, TranslatableProperty transProp, bool withAssociateValue, bool readOnly, bool noTranslator)
        {
            string caption = "";
            if (pathList != null)
            {
                foreach (Pair<string, bool> p in pathList)
                {
                    caption += " " + p.First;
                }
            }
            Pair<string, TranslatableProperty> pr = new Pair<string, TranslatableProperty>(caption + withAssociateValue.ToString(), transProp);
            if (dataModelProperties.ContainsKey(pr))
            {
                return dataModelProperties[pr];
            }
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", caption);
            prop.SetAdditionalInformation("Width", 100);
            // The functor receives the whole path list, including the bool halves, the
            // translatable property and the property it serves.
            DataModelFunctor<T> nF = new DataModelFunctor<T>(pathList, transProp, prop, withAssociateValue);
            // ReadOnly is assigned before the setter decision, and that decision reads nF.ReadOnly
            // back. The functor's value of the flag therefore decides whether the property gets a
            // setter; with readOnly true, only a getter and a value type function are installed.
            nF.ReadOnly = readOnly;
            if (noTranslator)
            {
                nF.SetNoTranslator();
            }
            prop.SetGetterFunction(nF.Apply);
            if (!nF.ReadOnly)
            {
                prop.SetSetterFunction(nF.SetValue);
            }
            prop.SetValueTypeFunction(nF.ValueType);
            // The property is cached only after all its functions are installed.
            dataModelProperties[pr] = prop;
            return prop;
        }

        /// <summary>
        /// Not cached: each call returns a fresh StateIconProperty that acts as its own getter and
        /// value type source. This is separate from the shared StateIconProperty getter above.
        /// </summary>
        public static StateIconProperty<T> NewStateIconProperty()
        {
            StateIconProperty<T> stateIconProp = new StateIconProperty<T>();
            stateIconProp.SetGetterFunction(stateIconProp.Apply);
            stateIconProp.SetValueTypeFunction(stateIconProp.ValueType);
            return stateIconProp;
        }

        /// <summary>
        /// ILinkOKProperty and ILinkStateProperty each build their own ILinkOKFunctor. The OK
        /// property reads Apply and has a value type function; the state property reads Apply1 and
        /// has none.
        /// </summary>
        private static IProperty<T, object> m_ILinkOKProperty;
        public static IProperty<T, object> ILinkOKProperty
        {
            get
            {
                if (m_ILinkOKProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Link OK");
                    prop.SetAdditionalInformation("Width", 50);
                    ILinkOKFunctor<T> nF = new ILinkOKFunctor<T>(prop);
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    prop.SetValueTypeFunction(nF.ValueType);
                    m_ILinkOKProperty = prop;
                }
                return m_ILinkOKProperty;
            }
        }
        private static IProperty<T, object> m_ILinkStateProperty;
        public static IProperty<T, object> ILinkStateProperty
        {
            get
            {
                if (m_ILinkStateProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Link State");
                    prop.SetAdditionalInformation("Width", 50);
                    ILinkOKFunctor<T> nF = new ILinkOKFunctor<T>(prop);
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply1);
                    m_ILinkStateProperty = prop;
                }
                return m_ILinkStateProperty;
            }
        }

        /// <summary>
        /// Resolved through the name-keyed dictionary, whose default function runs
        /// CreateErrorStateProperty for "ErrorState".
        /// </summary>
        public static IProperty<T, object> ErrorStateProperty
        {
            get
            {
                return PropertyByName("ErrorState");
            }
        }

        /// <summary>
        /// Default creator for "ErrorState": a getter-only property from an ErrorStateFunctor, with
        /// no event wiring. It carries the same caption "Link OK" and width 50 as ILinkOKProperty.
        /// </summary>
        public static IProperty<T, object> CreateErrorStateProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "Link OK");
            prop.SetAdditionalInformation("Width", 50);
            ErrorStateFunctor<T> nF = new ErrorStateFunctor<T>(prop);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.Apply);
            return prop;
        }

        /// <summary>
        /// Resolved through the name-keyed dictionary, so SetPropertyByName("HWMapping", ...) can
        /// replace it and ClearPropertyByName can reset it.
        /// </summary>
        public static IProperty<T, object> HWMappingProperty
        {
            get
            {
                return PropertyByName("HWMapping");
            }
        }

        /// <summary>
        /// Default creator for "HWMapping". Five creators here each build their own
        /// HWMappingFunctor and differ only in caption, width and which functor members they
        /// install. This one installs Apply, SetValue and ValueType.
        /// </summary>
        public static IProperty<T, object> CreateHWMappingProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "HW Assignment");
            prop.SetAdditionalInformation("Width", 200);
            HWMappingFunctor<T> nF = new HWMappingFunctor<T>(prop);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.Apply);
            prop.SetSetterFunction(nF.SetValue);
            prop.SetValueTypeFunction(nF.ValueType);
            return prop;
        }

        public static IProperty<T, object> HWMappingToChannelProperty
        {
            get
            {
                return PropertyByName("HWMappingToChannel");
            }
        }

        /// <summary>
        /// Getter-only: reads AssociatedChannel from the functor. Its result feeds
        /// CreateHWMappingInternalLoadProperty as the inner step.
        /// </summary>
        public static IProperty<T, object> CreateHWMappingToChannelProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "Channel");
            prop.SetAdditionalInformation("Width", 200);
            HWMappingFunctor<T> nF = new HWMappingFunctor<T>(prop);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.AssociatedChannel);
            return prop;
        }

        public static IProperty<T, object> ChannelAddressProperty
        {
            get
            {
                return PropertyByName("ChannelAddress");
            }
        }
        /// <summary>
        /// Same getter and setter as CreateHWMappingProperty. Besides the caption and width 170,
        /// only the value type function differs: it uses AddressValueType.
        /// </summary>
        public static IProperty<T, object> CreateChannelAddressProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "Channel Address");
            prop.SetAdditionalInformation("Width", 170);
            HWMappingFunctor<T> nF = new HWMappingFunctor<T>(prop);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.Apply);
            prop.SetSetterFunction(nF.SetValue);
            prop.SetValueTypeFunction(nF.AddressValueType);
            return prop;
        }

        public static IProperty<T, object> ChannelPinsProperty
        {
            get
            {
                return PropertyByName("ChannelPins");
            }
        }

        /// <summary>
        /// As CreateChannelAddressProperty, except that the value type comes from PinsValueType and
        /// the width is 200.
        /// </summary>
        public static IProperty<T, object> CreateChannelPinsProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "Channel Pins");
            prop.SetAdditionalInformation("Width", 200);
            HWMappingFunctor<T> nF = new HWMappingFunctor<T>(prop);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.Apply);
            prop.SetSetterFunction(nF.SetValue);
            prop.SetValueTypeFunction(nF.PinsValueType);
            return prop;
        }

        public static IProperty<T, object> HWMappingStateProperty
        {
            get
            {
                return PropertyByName("HWMappingState");
            }
        }

        /// <summary>
        /// Getter-only property that reads MappingState from its own HWMappingFunctor.
        /// </summary>
        public static IProperty<T, object> CreateHWMappingStateProperty(string name)
        {
            SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
            prop.SetAdditionalInformation("Caption", "HW Assignment State");
            prop.SetAdditionalInformation("Width", 100);
            HWMappingFunctor<T> nF = new HWMappingFunctor<T>(prop);
            nF.DecrementRefCounterNoFree();
            prop.SetGetterFunction(nF.MappingState);
            return prop;
        }

        public static IProperty<T, object> HWMappingInternalLoadProperty
        {
            get
            {
                return PropertyByName("HWMappingInternalLoad");
            }
        }

        /// <summary>
        /// Chains two properties. The inner HWMappingToChannelProperty maps an item of type T to
        /// its associated channel, and the outer data-model property reads the "INTERNAL_LOAD" path
        /// from that result. The outer one comes from PropertyProvider&lt;object&gt; because the
        /// inner result is typed object. It is therefore cached in that type's data-model
        /// dictionary under the key " INTERNAL_LOADFalse" with TranslatableProperty.Value.
        /// </summary>
        public static IProperty<T, object> CreateHWMappingInternalLoadProperty(string name)
        {
            // Fetched through PropertyByName, so building this property can run the
            // "HWMappingToChannel" creator first.
            IProperty<T, object> hwMappingToChannel = HWMappingToChannelProperty;
            List<Pair<string, bool>> pathList = new List<Pair<string, bool>>();
            pathList.Add(new Pair<string, bool>("INTERNAL_LOAD", false));
            IProperty<object, object> dataModelProp = PropertyProvider<object>.DataModelProperty(pathList);
            ConcatProperties<T, object, object> concatProp = new ConcatProperties<T, object, object>();
            concatProp.SetInnerProperty(hwMappingToChannel);
            concatProp.SetOuterProperty(dataModelProp);
            // Only a caption is set here; no width is given.
            concatProp.SetAdditionalInformation("Caption", "Internal Load");
            return concatProp;
        }

        /// <summary>
        /// Cache field for SelectionContentsProperty, which may also be replaced from outside
        /// through its setter.
        /// </summary>
        private static IProperty<T, object> m_SelectionContentsProperty;
        /// <summary>
        /// Built on first access from a SelectionContentsFunctor, with a getter only. The setter
        /// replaces the cached instance outright, and assigning null makes the next get build a new
        /// one.
        /// </summary>
        public static IProperty<T, object> SelectionContentsProperty
        {
            get
            {
                if (m_SelectionContentsProperty == null)
                {
                    SimpleProperty<T, object> prop = SimpleProperty<T, object>.CreateWithDictionary();
                    prop.SetAdditionalInformation("Caption", "Selection Contents");
                    prop.SetAdditionalInformation("Width", 100);
                    SelectionContentsFunctor<T> nF = new SelectionContentsFunctor<T>(prop);
                    nF.DecrementRefCounterNoFree();
                    prop.SetGetterFunction(nF.Apply);
                    m_SelectionContentsProperty = prop;
                }
                return m_SelectionContentsProperty;
            }
            set
            {
                m_SelectionContentsProperty = value;
            }
        }
    }
}
