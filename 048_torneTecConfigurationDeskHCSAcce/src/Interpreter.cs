/*
 * Builds a SimpleInterpreter that turns XML configuration elements into properties, columns,
 * forests, read sets, appearance settings and context-menu builders for the system configuration
 * data model. The constructor registers the basic commands, runs the static initializers, and then
 * binds element names to private handlers. Each handler gets its XmlNode, usually interprets its
 * children through sI, reads options through the attribute helpers, and returns the built object
 * or null. Many handlers also store results in static DataModel registries, so element order in a
 * file matters. Helpers at the end coerce interpreted children into properties, functions,
 * functors, columns and appearance properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

using ArrayList = System.Collections.ArrayList;

using torneTec.Common.Foundation.GraphAlgorithms;
using torneTec.Common.Foundation.GUIDataStructures.GUISimpleInterpreter;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.Forest;
using torneTec.ConfigurationDesk.HCSAccess.Property;
using torneTec.ConfigurationDesk.HCSAccess.SignalChain;
using torneTec.Common.Foundation.FundamentalTypes;

using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;

using torneTec.Common.Foundation.GUIDataStructures.Column;
using torneTec.HostCoreServer.SystemConfiguration;
using ConfigSubBlocks = System.Collections.ObjectModel.Collection<torneTec.HostCoreServer.SystemConfiguration.ISystemConfigurationComponent>;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.Function;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

using torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter;
using torneTec.HostCoreServer.TopologyEditing;
using ConfigSubBlockProperties = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<torneTec.HostCoreServer.SystemConfiguration.ISubBlock, string>>>;
using torneTec.Common.Foundation.BasicDataStructures.LevelledForest;
using torneTec.HostCoreServer.Translation;

namespace torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter
{
    public partial class Interpreter : DisposableBase
    {
        /// <summary>
        /// Delegate types with event-handler signatures.
        /// SystemConfigurationComponentReadSetInterpreter creates instances of the block and
        /// configuration-element variants and turns them into EventHandler instances through
        /// Invoke. It keeps those instances so that exactly the same handlers can be removed again.
        /// </summary>
        private delegate void UpdateSetFromArrangementChanged(object sender, ArrangementsChangedEventArgs eva);
        private delegate void UpdateSetFromBlockChanged(object sender, BlockChangedEventArgs ev);
        private delegate void UpdateSetFromConfigurationElements(object sender, ConfigurationElementsChangedEventArgs e);

        /// <summary>
        /// Filled once in the constructor from DataModel.SystemConfigurationComponents for the
        /// configuration passed in.
        /// </summary>
        private IEnumerable<ISystemConfigurationComponent> systemConfigurationComponents;
        /// <summary>
        /// The configuration given to the constructor. Handlers such as
        /// SystemConfigurationComponentInterpreter and WorkingViewInterpreter return null when it
        /// is null. Others, like the menu and topology-builder handlers, dereference it directly,
        /// so those elements need a non-null configuration.
        /// </summary>
        private ISystemConfiguration systemConfiguration;

        /// <summary>
        /// Static and shared by every Interpreter. Each entry runs against every instance
        /// constructed after it was added. An initializer added late therefore affects only later
        /// instances, including the fresh interpreters built each time a context-menu functor runs.
        /// </summary>
        private static List<VoidFunctor<Interpreter>> m_InterpreterInitializers = new List<VoidFunctor<Interpreter>>();

        /// <summary>
        /// Gives initializers and ContextMenuFromEventArgsFunctorInterpreter access to the
        /// underlying interpreter, so they can register handlers or define scope variables.
        /// </summary>
        public SimpleInterpreter SimpleInterpreter
        {
            get
            {
                return sI;
            }
        }

        /// <summary>
        /// Order matters: basic commands come first, then the static initializers, then the
        /// built-in forest, column, read-set and menu handlers. A static initializer therefore
        /// already sees the basic commands but runs before the built-in element names are bound.
        /// </summary>
        public Interpreter(ISystemConfiguration sC)
        {
            systemConfigurationComponents = DataModel.SystemConfigurationComponents(sC);
            systemConfiguration = sC;
            sI = new SimpleInterpreter();
            AddCommands.AddBasicCommands(sI);
            foreach (VoidFunctor<Interpreter> initializer in m_InterpreterInitializers)
            {
                initializer(this);
            }

            AddForestInterpreter();
            AddColumnInterpreter();
            AddReadSetInterpreter();
            AddMenuInterpreter();
        }

        /// <summary>
        /// Adapts a SimpleInterpreter-level initializer to the Interpreter-level form by passing it
        /// interpreter.SimpleInterpreter. Both overloads feed the one list and run in the order
        /// they were added.
        /// </summary>
        public static void AddInterpreterInitializer(VoidFunctor<SimpleInterpreter> initializer)
        {
            m_InterpreterInitializers.Add(delegate(Interpreter interpreter)
            {
                initializer(interpreter.SimpleInterpreter);
            });
        }

        public static void AddInterpreterInitializer(VoidFunctor<Interpreter> initializer)
        {
            m_InterpreterInitializers.Add(initializer);
        }

        /// <summary>
        /// Binds column and property element names to their handlers. Most handlers return
        /// ready-made properties from PropertyProvider; the rest compose new properties from
        /// interpreted children and attributes.
        /// </summary>
        private void AddColumnInterpreter()
        {
            sI.AddInterpreterFunctor("NameProp", NamePropInterpreter);
            sI.AddInterpreterFunctor("IdProp", IdPropInterpreter);
            sI.AddInterpreterFunctor("TypeProp", TypePropInterpreter);
            sI.AddInterpreterFunctor("CSharpTypeProp", CSharpTypePropInterpreter);
            sI.AddInterpreterFunctor("CSharpInterfacesProp", CSharpInterfacesPropInterpreter);
            sI.AddInterpreterFunctor("TypeIconProp", TypeIconPropInterpreter);
            sI.AddInterpreterFunctor("StateIconProp", StateIconPropInterpreter);
            sI.AddInterpreterFunctor("PinDirectionProp", PinDirectionPropInterpreter);
            sI.AddInterpreterFunctor("BlockStateProp", BlockStatePropInterperter);
            sI.AddInterpreterFunctor("PluginInstalledProp", PluginInstalledPropInterperter);
            sI.AddInterpreterFunctor("UnresolvedProp", UnresolvedPropInterperter);
            sI.AddInterpreterFunctor("TraceableProp", TraceablePropInterpreter);
            sI.AddInterpreterFunctor("BlockUsedProp", BlockUsedPropInterpreter);
            sI.AddInterpreterFunctor("IsPortProp", IsPortPropInterpreter);
            sI.AddInterpreterFunctor("PortSideProp", PortSidePropInterpreter);
            sI.AddInterpreterFunctor("PortConnectedProp", PortConnectedPropInterpreter);
            sI.AddInterpreterFunctor("DataModelProp", DataModelPropInterpreter);
            sI.AddInterpreterFunctor("ValueProp", ValuePropInterpreter);
            sI.AddInterpreterFunctor("ConsitentDataProp", ConsitentDataPropInterpreter);
            sI.AddInterpreterFunctor("VisibleProp", VisiblePropInterpreter);
            sI.AddInterpreterFunctor("EnableITreeItemProp", EnableITreeItemPropInterpreter);
            sI.AddInterpreterFunctor("EnabledProp", EnabledPropInterpreter);
            sI.AddInterpreterFunctor("ILinkOKProp", ILinkOKPropInterpreter);
            sI.AddInterpreterFunctor("SelectionContentsProp", SelectionContentsPropInterpreter);
            sI.AddInterpreterFunctor("GenericCSharpProp", GenericCSharpPropInterpreter);
            sI.AddInterpreterFunctor("ChannelRequest", ChannelRequestPropInterpreter);
            sI.AddInterpreterFunctor("HasSubTreeItemProp", HasSubTreeItemPropInterpreter);
            sI.AddInterpreterFunctor("GenericProp", GenericPropInterpreter);
            sI.AddInterpreterFunctor("AddColumnSequence", AddColumnSequenceInterpreter);
            sI.AddInterpreterFunctor("DeviceUserAttributesFunctor", DeviceUserAttributesFunctorInterpreter);
            sI.AddInterpreterFunctor("SetAdditionalInformation", SetAdditionalInformationInterpreter);
            sI.AddInterpreterFunctor("InheritProp", InheritPropInterpreter);
            sI.AddInterpreterFunctor("InheritProp2", InheritProp2Interpreter);
            sI.AddInterpreterFunctor("NTupleProp", NTuplePropInterpreter);
            sI.AddInterpreterFunctor("ConcatPropertiesProp", ConcatPropertiesPropInterpreter);
            sI.AddInterpreterFunctor("IsLeafProp", IsLeafPropInterpreter);
            sI.AddInterpreterFunctor("FormatProp", FormatPropInterpreter);

            sI.AddInterpreterFunctor("AddToSwitchProp", AddToSwitchPropertyInterpreter);
            sI.AddInterpreterFunctor("FunctionTypeSwitchedProp", FunctionTypeSwitchedPropInterpreter);
            sI.AddInterpreterFunctor("ExtendedSetBasedProp", ExtendedSetBasedPropertyInterpreter);

            torneTec.Common.Foundation.GUIDataStructures.GUISimpleInterpreter.Misc misc = new torneTec.Common.Foundation.GUIDataStructures.GUISimpleInterpreter.Misc(sI);
            // Caption translation for PropertyColumn elements. When the element carries a
            // TranslationDomain attribute, its caption goes through TranslateCaption; without one
            // the caption is used as written.
            misc.InterpretPropertyColumnLocalCaptionTranslatorFunctor = delegate(string s, XmlNode node)
            {
                string translationDomain = sI.GetStringAttribute(node, "TranslationDomain", null);
                if (translationDomain == null)
                {
                    return s;
                }
                else
                {
                    return TranslateCaption(s, translationDomain);
                }
            };

            sI.AddFullInterpreterFunctor("PropertyColumn", misc.InterpretPropertyColumn<object>);

            sI.AddInterpreterFunctor("SetAppearanceAdjuster", SetAppearanceAdjusterInterpreter);
            sI.AddInterpreterFunctor("PenProperty", PenPropertyInterpreter);
            sI.AddInterpreterFunctor("BrushProperty", BrushPropertyInterpreter);

            sI.AddInterpreterFunctor("Identity", IdentityInterpreter);
            sI.AddInterpreterFunctor("CreateDictionary", CreateDictionaryInterpreter);
            sI.AddInterpreterFunctor("AddToDictionary", AddToDictionaryInterpreter);
            sI.AddInterpreterFunctor("ApplyFunctor", ApplyFunctorInterpreter);
            sI.AddInterpreterFunctor("DefaultSet", DefaultSetInterpreter);
        }

        /// <summary>
        /// This handler and the similar ones below ignore the node and return the shared property
        /// instance that PropertyProvider exposes, so every element of the same name yields the
        /// same object.
        /// </summary>
        private object NamePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.NameProperty;
        }

        private object IdPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.IdProperty;
        }

        private object TypePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.TypeProperty;
        }

        private object CSharpTypePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.CSharpTypeProperty;
        }

        private object CSharpInterfacesPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.CSharpInterfacesProperty;
        }

        private object TypeIconPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.TypeIconProperty;
        }

        /// <summary>
        /// Returns the shared state-icon property unless the element asks for a custom one. Default
        /// falls back to true for an empty element and to false when children exist. For example,
        /// &lt;StateIconProp/&gt; gives the shared instance, while one with children builds a new
        /// StateIconProperty and fills the slots its children name.
        /// </summary>
        private object StateIconPropInterpreter(XmlNode node)
        {
            bool hasChildNodes = (node.ChildNodes.Count > 0);
            if (this.GetBoolAttribute(node, "Default", !hasChildNodes))
            {
                return PropertyProvider<object>.StateIconProperty;
            }

            StateIconProperty<object> p = PropertyProvider<object>.NewStateIconProperty();

            foreach (XmlNode child in node.ChildNodes)
            {
                // Every child is interpreted, even if it is then skipped. A child is ignored when
                // its result cannot be coerced to a property, when it lacks StateIconType, or when
                // its value matches none of the five slot names. A later child for the same slot
                // replaces an earlier one.
                object interpretedNode = sI.Interpret(child);
                IProperty<object, object> prop = GetAsProperty(interpretedNode);

                string stateProp;

                if (prop == null)
                {
                    continue;
                }

                if (!HasAttribute(child, "StateIconType", out stateProp))
                {
                    continue;
                }
                if (stateProp == null)
                {
                    continue;
                }

                switch (stateProp)
                {
                    case "Traceable":
                        p.Traceable = prop;
                        break;
                    case "PluginInstalled":
                        p.PluginInstalled = prop;
                        break;
                    case "BlockUsed":
                        p.BlockUsed = prop;
                        break;
                    case "BlockLinked":
                        p.BlockLinked = prop;
                        break;
                    case "HWMapping":
                        p.HWMapping = prop;
                        break;
                }
            }

            return p;
        }

        private object PinDirectionPropInterpreter(XmlNode node)
        {
            // View="true" selects the view-direction variant; an absent or unparsable value
            // selects the plain pin direction.
            if (GetBoolAttribute(node, "View", false))
            {
                return PropertyProvider<object>.PinViewDirectionProperty;
            }
            return PropertyProvider<object>.PinDirectionProperty;
        }

        private object BlockStatePropInterperter(XmlNode node)
        {
            return PropertyProvider<object>.BlockStateProperty;
        }

        private object PluginInstalledPropInterperter(XmlNode node)
        {
            return PropertyProvider<object>.PluginInstalledProperty;
        }

        private object UnresolvedPropInterperter(XmlNode node)
        {
            return PropertyProvider<object>.UnresolvedProperty;
        }

        private object BlockUsedPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.BlockUsedProperty;
        }

        private object TraceablePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.TraceableProperty;
        }

        private object IsPortPropInterpreter(XmlNode node)
        {
            // Both flags default to false and are passed to the property factory unchanged.
            bool ignoreInner = this.GetBoolAttribute(node, "IgnoreInnerPorts", false);
            bool ignoreOuter = this.GetBoolAttribute(node, "IgnoreOuterPorts", false);
            return PropertyProvider<object>.IsPortProperty1(ignoreInner, ignoreOuter);
        }

        private object PortSidePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.PortSideProperty;
        }

        private object PortConnectedPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.PortConnectedProperty;
        }

        /// <summary>
        /// Builds the path list for a data-model property. The element's own Path becomes the first
        /// entry with readOnly false, then each child adds its Path and ReadOnly flag. For example,
        /// &lt;DataModelProp Path="A"&gt;&lt;P Path="B" ReadOnly="true"/&gt;&lt;/DataModelProp&gt;
        /// gives [(A,false),(B,true)]. A child without Path still adds an entry, with a null path.
        /// </summary>
        private object DataModelPropInterpreter(XmlNode node)
        {
            IList<Pair<string, bool>> pathList = new List<Pair<string, bool>>();
            string path = GetStringAttribute(node, "Path", null);
            if (path != null)
            {
                pathList.Add(new Pair<string, bool>(path, false));
            }

            foreach (object o in node.ChildNodes)
            {
                XmlNode child = o as XmlNode;
                if (child == null)
                {
                    return null;
                }
                path = GetStringAttribute(child, "Path", null);
                bool readOnly = GetBoolAttribute(child, "ReadOnly", false);
                pathList.Add(new Pair<string, bool>(path, readOnly));
            }

            // NoPathList="true" discards the collected list and passes null, even when paths were
            // given.
            if (GetBoolAttribute(node, "NoPathList", false))
            {
                pathList = null;
            }

            bool withAssociateValue = GetBoolAttribute(node, "WithAssociateValue", false);

            // The translatable property name defaults to "Value"; WithAssociateValue, ReadOnly and
            // NoTranslator default to false.
            string prop = GetStringAttribute(node, "TranslatableProperty", "Value");

            bool propertyReadOnly = GetBoolAttribute(node, "ReadOnly", false);
            bool noTranslator = GetBoolAttribute(node, "NoTranslator", false);
            return PropertyProvider<object>.DataModelProperty(pathList, prop, withAssociateValue, propertyReadOnly, noTranslator);
        }

        private object ValuePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.ValueProperty;
        }

        private object ConsitentDataPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.ConsitentDataProperty;
        }

        private object VisiblePropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.VisibleProperty;
        }

        private object EnableITreeItemPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.EnableITreeItemProperty;
        }

        private object EnabledPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.EnabledProperty;
        }

        private object ILinkOKPropInterpreter(XmlNode node)
        {
            // State="true" selects the link-state variant instead of the OK flag.
            if (this.GetBoolAttribute(node, "State", false))
            {
                return PropertyProvider<object>.ILinkStateProperty;
            }
            return PropertyProvider<object>.ILinkOKProperty;
        }

        private object SelectionContentsPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.SelectionContentsProperty;
        }

        private object GenericCSharpPropInterpreter(XmlNode node)
        {
            string type;
            // Returns null without a PropertyName attribute; otherwise the attribute text is
            // handed to GenericCSharpFunctor.CreateProperty.
            if (!HasAttribute(node, "PropertyName", out type))
            {
                return null;
            }

            return GenericCSharpFunctor<object>.CreateProperty(type);
        }

        private object ChannelRequestPropInterpreter(XmlNode node)
        {
            // Reads Path straight from the attribute collection; without it the handler returns
            // null.
            XmlNode pathNode = node.Attributes["Path"];
            if (pathNode == null)
            {
                return null;
            }

            return PropertyProvider<object>.CannnelRequestProperty(pathNode.InnerText);
        }

        private object HasSubTreeItemPropInterpreter(XmlNode node)
        {
            return PropertyProvider<object>.HasSubTreeItemProperty;
        }

        /// <summary>
        /// Acts as both lookup and registration by name. With no children it returns whatever
        /// PropertyProvider holds under Name. With children, the first result is stored under Name
        /// and returned, so a later childless GenericProp with that name finds it. Only the first
        /// child is used, and a result that is not an IProperty&lt;object, object&gt; is stored as
        /// null.
        /// </summary>
        private object GenericPropInterpreter(XmlNode node)
        {
            string name;
            if (!HasAttribute(node, "Name", out name))
            {
                return null;
            }

            object[] children = sI.GetInterpretAllChildren(node);

            if (children.Length == 0)
            {
                return PropertyProvider<object>.PropertyByName(name);
            }

            IProperty<object, object> p = children[0] as IProperty<object, object>;
            PropertyProvider<object>.SetPropertyByName(name, p);

            return p;
        }

        /// <summary>
        /// Fills the column sequence of a data model's PropData. Type selects the data model and
        /// Name the entry; without both the handler returns null. The filled PropData is returned.
        /// </summary>
        private object AddColumnSequenceInterpreter(XmlNode node)
        {
            XmlNode nodeType = node.Attributes["Type"];
            XmlNode nodeName = node.Attributes["Name"];

            if (nodeType == null || nodeName == null)
            {
                return null;
            }

            PropData dM = DataModel.GetDataModel(nodeType.InnerText).GetPropData(nodeName.InnerText);

            // ClearColumns defaults to true, so the sequence is rebuilt from scratch. With
            // ClearColumns="false", the children are appended to the existing columns.
            if (GetBoolAttribute(node, "ClearColumns", true))
            {
                dM.ClearColumnFunctorList();
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                object interpretedNode = sI.Interpret(child);

                bool isColumn = true;


                // A child flagged StateIcon, TypeIcon or RowAppearance fills that slot instead of
                // becoming a column. One child may carry several flags and then fills each slot it
                // names.
                if (GetBoolAttribute(child, "StateIcon", false))
                {
                    IProperty<object, object> prop = interpretedNode as IProperty<object, object>;

                    dM.StateIcon = prop;
                    isColumn = false;
                }
                if (GetBoolAttribute(child, "TypeIcon", false))
                {
                    IProperty<object, object> prop = interpretedNode as IProperty<object, object>;

                    dM.TypeIcon = prop;
                    isColumn = false;
                }

                if (GetBoolAttribute(child, "RowAppearance", false))
                {
                    dM.RowAppearance = GetAsTreeAppearanceProperty(interpretedNode);
                    isColumn = false;
                }

                if (!isColumn)
                {
                    continue;
                }

                // Anything coercible to a property becomes a PropertyColumn. Otherwise, a functor
                // that yields columns is added as a whole, and results that are neither are
                // dropped.
                IColumn<object> column = GetAsColumn(interpretedNode);

                if (column != null)
                {
                    dM.AddToColumnFunctorList(column);
                    continue;
                }

                Functor<IEnumerable<IColumn<object>>> columnFunctor = GetAsColumnFunctor(interpretedNode);

                if (columnFunctor != null)
                {
                    dM.AddToColumnFunctorList(columnFunctor);
                }
            }

            return dM;
        }

        /// <summary>
        /// Produces a column functor, not columns. The device user attribute names are read from
        /// the configuration each time the functor runs, so the columns follow attributes added
        /// later. Only the child with Role="InnerProperty" is used (the last one if there are
        /// several); without it the handler returns null.
        /// </summary>
        private object DeviceUserAttributesFunctorInterpreter(XmlNode node)
        {
            string captionStart = GetStringAttribute(node, "CaptionStart", null);
            string captionEnd = GetStringAttribute(node, "CaptionEnd", null);

            IProperty<object, object> innerProp = null;

            foreach (XmlNode child in node.ChildNodes)
            {
                object interpretedNode = sI.Interpret(child);

                string role = GetStringAttribute(child, "Role", null);
                if (role != null)
                {
                    if (role == "InnerProperty")
                    {
                        innerProp = GetAsProperty(interpretedNode);
                    }
                }
            }

            if (innerProp == null)
            {
                return null;
            }

            return new Functor<IEnumerable<IColumn<object>>>(delegate()
            {
                IEnumerable<string> deviceUserAttributeNames = DataModel.GetDeviceUserAttributeNames(systemConfiguration);
                IList<IColumn<object>> res = new List<IColumn<object>>();
                foreach (string s in deviceUserAttributeNames)
                {
                    // Local copy so that each column's delegate captures its own attribute name.
                    string lName = s;
                    ConcatProperties<object, object, object> p = new ConcatProperties<object, object, object>();
                    p.SetterFunction = null;
                    // Outer step: the inner property's value is coerced to a functor (a
                    // dictionary, for example) and called with the attribute name. A value that
                    // cannot be coerced gives null for that cell.
                    p.SetOuterFunction(delegate(object obj)
                    {
                        Functor<object, object> funct = GetAsFunctor(obj);

                        if (funct == null)
                        {
                            return null;
                        }

                        return funct(lName);

                    });
                    p.SetInnerProperty(innerProp);

                    PropertyColumn<object> column = new PropertyColumn<object>(p);
                    // Null caption parts concatenate as empty text. With CaptionStart="Attr: " and
                    // an attribute named Color, the caption is "Attr: Color".
                    column.SetLocalCaption(captionStart + lName + captionEnd);
                    res.Add(column);
                }

                return res;
            });
        }

        /// <summary>
        /// Builds an InheritProperty from interpreted children: [0] is the forest, [1] the leaf
        /// property, and [2] the comparison object when InheritObjectValue is used. Fewer than two
        /// children give null. The combine functor returns the value unchanged.
        /// </summary>
        private object InheritPropInterpreter(XmlNode node)
        {

            object[] children = sI.GetInterpretAllChildren(node);

            if (children.Length < 2)
            {
                return null;
            }

            IForest<object> forest = children[0] as IForest<object>;
            IProperty<object, object> leafProp = children[1] as IProperty<object, object>;

            Functor<object, object, bool> stopFunctor = null;
            Functor<object, object, object> combineFunctor = new Functor<object, object, object>(delegate(object t, object v)
            {
                return v;
            });
            Functor<object, object, object> newInvalidFunctor = new Functor<object, object, object>(delegate(object t, object v)
            {
                return v;
            });

            // Later options overwrite earlier ones: NewInvalidStringValue beats
            // NewInvalidNullValue, which beats NewInvalidBoolValue. With none of them, the
            // new-invalid functor passes the value through.
            bool newInvalidBoolValue;
            if (HasBoolAttribute(node, "NewInvalidBoolValue", out newInvalidBoolValue))
            {
                newInvalidFunctor = delegate(object b, object c)
                {
                    return newInvalidBoolValue;
                };
            }
            if (GetBoolAttribute(node, "NewInvalidNullValue", false))
            {

                newInvalidFunctor = delegate(object b, object c)
                {
                    return null;
                };

            }
            string newInvalidStringValue;
            if (HasAttribute(node, "NewInvalidStringValue", out newInvalidStringValue))
            {

                newInvalidFunctor = delegate(object b, object c)
                {
                    return newInvalidStringValue;
                };
            }

            // The stop test comes from the first matching attribute in the order InheritBoolValue,
            // InheritStringValue, InheritObjectValue. For booleans, MapToBoolFunctor is built with
            // invert = !inheritBool. So InheritBoolValue="false" with a value of true gives true
            // XOR true = false, while null or string values yield NonBoolValidByDefault.
            bool inheritBool;
            if (stopFunctor == null && HasBoolAttribute(node, "InheritBoolValue", out inheritBool))
            {
                bool nonBoolValidByDefault = GetBoolAttribute(node, "NonBoolValidByDefault", false);

                Functor<object, bool> bF = MapToBoolFunctor(nonBoolValidByDefault, !inheritBool);

                stopFunctor = delegate(object t, object v)
                    {
                        return bF(v);
                    };
            }

            string inheritString;

            if (stopFunctor == null && HasAttribute(node, "InheritStringValue", out inheritString))
            {
                stopFunctor = delegate(object t, object v)
                    {
                        // The attribute text is never null, so a value that is not a string
                        // becomes null through the as-cast and never matches.
                        return inheritString == v as string;
                    };
            }

            if (stopFunctor == null && this.GetBoolAttribute(node, "InheritObjectValue", false))
            {
                if (children.Length < 3)
                {
                    return null;
                }

                object inheritObject = children[2];

                stopFunctor = delegate(object t, object v)
                    {
                        // Uses reference comparison on object, so distinct but equal objects, or
                        // separately boxed values, do not match.
                        return inheritObject == v;
                    };
            }

            // Reached without a stop functor when none of the three Inherit attributes is present;
            // no property is built then.
            if (stopFunctor == null || combineFunctor == null || newInvalidFunctor == null)
            {
                return null;
            }
            InheritProperty<object, object, object> retProp = new InheritProperty<object, object, object>(leafProp, stopFunctor, forest, combineFunctor, newInvalidFunctor, null);

            // Each property gets its own dictionary for additional information. This lets
            // SetAdditionalInformation and AdditionalInformation work on it, including the Caption
            // that CustomForestHierarchy reads.
            ExtendedDictionary<string, object> cDic = new ExtendedDictionary<string, object>();
            retProp.AdditionalInformationFunctor = cDic.Apply;
            retProp.SetAdditionalInformationFunctor = cDic.Set;

            return retProp;
        }

        /// <summary>
        /// Role-based variant: children with Role Forest, Parents, LeafProperty or CombineFunctor
        /// fill the matching input, later ones overwriting earlier. Forest and LeafProperty are
        /// required. The property itself comes from CacheProperty.CreateInheritProperty.
        /// </summary>
        private object InheritProp2Interpreter(XmlNode node)
        {
            IForest<object> forest = null;
            IProperty<object, object> leafProperty = null;
            Functor<object, IFunction<object, object>, object> combineFunct = null;
            IForest<object> parentsForest = null;
            foreach (XmlNode child in node.ChildNodes)
            {
                object obj = sI.Interpret(child);

                string role;
                if (!HasAttribute(child, "Role", out role))
                {
                    continue;
                }
                if (role == null)
                {
                    continue;
                }
                switch (role)
                {
                    case "Forest":
                        forest = obj as IForest<object>;
                        break;

                    case "Parents":
                        parentsForest = obj as IForest<object>;
                        break;

                    case "LeafProperty":
                        leafProperty = GetAsProperty(obj);
                        break;
                    case "CombineFunctor":
                        combineFunct = obj as Functor<object, IFunction<object, object>, object>;
                        break;
                }
            }

            if (forest == null || leafProperty == null)
            {
                return null;
            }

            if (combineFunct == null)
            {
                // Default combine: applies f to every child of obj in the forest and returns their
                // common boolean. Children yielding true, true give true, while true, false give
                // null. No children, or any value that does not unbox to bool, also give null.
                combineFunct = delegate(object obj, IFunction<object, object> f)
                {
                    IEnumerator<object> ch = forest.Children(obj).GetEnumerator();

                    if (!ch.MoveNext())
                    {
                        return null;
                    }

                    object v = f.Apply(ch.Current);
                    bool firstBool = false;

                    if (!TryConvertToBool(v, ref firstBool))
                    {
                        return null;
                    }

                    bool nextBool = false;

                    while (ch.MoveNext())
                    {
                        v = f.Apply(ch.Current);
                        if (!TryConvertToBool(v, ref nextBool))
                        {
                            return null;
                        }
                        if (firstBool != nextBool)
                        {
                            return null;
                        }
                    }

                    return firstBool;
                };
            }

            IInheritProperty<object, object, object> retProp = CacheProperty<object, object>.CreateInheritProperty(forest, leafProperty, combineFunct, parentsForest);

            return retProp;
        }

        /// <summary>
        /// Attaches one piece of additional information to the property from the first child and
        /// returns that property, so it can wrap a property in place. Without Name, nothing is
        /// attached. A Value attribute supplies a string value and takes precedence over a second
        /// child; otherwise the second child's interpreted object is used.
        /// </summary>
        private object SetAdditionalInformationInterpreter(XmlNode node)
        {
            object[] children = sI.GetInterpretAllChildren(node);

            if (children.Length < 1)
            {
                return null;
            }

            IProperty<object, object> prop = children[0] as IProperty<object, object>;

            if (prop == null)
            {
                return null;
            }

            string key;

            if (!HasAttribute(node, "Name", out key))
            {
                return prop;
            }

            string keyValue;

            if (HasAttribute(node, "Value", out keyValue))
            {
                prop.SetAdditionalInformation(key, keyValue);
                return prop;
            }

            if (children.Length > 1)
            {
                prop.SetAdditionalInformation(key, children[1]);
                return prop;
            }

            return prop;
        }

        /// <summary>
        /// Adds each child, coerced through GetAsProperty, to the tuple in document order. The
        /// tuple gets its own additional-information dictionary, as InheritProp does.
        /// </summary>
        private object NTuplePropInterpreter(XmlNode node)
        {
            object[] children = sI.GetInterpretAllChildren(node);

            NTupleProperty<object, object, object> retProp = new NTupleProperty<object, object, object>();

            foreach (object o in children)
            {
                retProp.AddProperty(GetAsProperty(o));
            }

            ExtendedDictionary<string, object> cDic = new ExtendedDictionary<string, object>();

            retProp.AdditionalInformationFunctor = cDic.Apply;
            retProp.SetAdditionalInformationFunctor = cDic.Set;

            return retProp;
        }

        /// <summary>
        /// Needs exactly two children: the first becomes the outer property and the second the
        /// inner one. A wrong count, or a child that cannot be coerced to a property, gives null.
        /// </summary>
        private object ConcatPropertiesPropInterpreter(XmlNode node)
        {
            object[] children = sI.GetInterpretAllChildren(node);

            if (children.Length != 2)
            {
                return null;
            }

            object outerChild = children[0];
            object innerChild = children[1];

            ConcatProperties<object, object, object> retProp = null;

            IProperty<object, object> outerProperty = GetAsProperty(outerChild);
            IProperty<object, object> innerProperty = GetAsProperty(innerChild);

            if (outerProperty != null && innerProperty != null)
            {
                retProp = new ConcatProperties<object, object, object>();
                retProp.SetOuterProperty(outerProperty);
                retProp.SetInnerProperty(innerProperty);
            }
            return retProp;
        }

        /// <summary>
        /// Wraps a leaf test over the single forest child. AsBoolProperty="true" returns the
        /// bool-typed property. Otherwise it is wrapped in ConcatProperties whose outer function
        /// boxes the bool, giving an object-valued property that the IProperty&lt;object,
        /// object&gt; casts in other handlers accept.
        /// </summary>
        private object IsLeafPropInterpreter(XmlNode node)
        {
            object[] o = sI.GetInterpretAllChildren(node);

            if (o.Length != 1)
            {
                return null;
            }

            IForest<object> forest = o[0] as IForest<object>;

            if (forest == null)
            {
                return null;
            }

            IsLeafProperty<object> leafProp = new IsLeafProperty<object>(forest);

            bool invert = GetBoolAttribute(node, "Invert", false);

            if (GetBoolAttribute(node, "AsBoolProperty", false))
            {
                return leafProp;
            }

            ConcatProperties<object, bool, object> retProp = new ConcatProperties<object, bool, object>();
            retProp.SetInnerProperty(leafProp);

            retProp.SetOuterFunction(delegate(bool b)
            {
                return b;
            });

            return retProp;
        }

        /// <summary>
        /// Requires Format, and each child must coerce to a property; one failing child makes the
        /// whole result null. Properties are added in child order, and LineBreakString is set only
        /// when that attribute is present.
        /// </summary>
        private object FormatPropInterpreter(XmlNode node)
        {
            string format;

            if (!HasAttribute(node, "Format", out format))
            {
                return null;
            }

            object[] o = sI.GetInterpretAllChildren(node);

            FormatProperty<object, object, object> retProp = new FormatProperty<object, object, object>(format);

            string lineBreakString;

            if (HasAttribute(node, "LineBreakString", out lineBreakString))
            {
                retProp.LineBreakString = lineBreakString;
            }

            foreach (object prop in o)
            {
                IProperty<object, object> p = GetAsProperty(prop);

                if (p == null)
                {
                    return null;
                }

                retProp.AddProperty(p);
            }

            return retProp;
        }

        /// <summary>
        /// Looks captions up in an "en-US" translation context under the key "Name_" plus the
        /// caption. For example, caption "Voltage" in domain D is looked up as "Name_Voltage". A
        /// null caption or domain returns the caption unchanged, and a translation that is not a
        /// string becomes null through the as-cast.
        /// </summary>
        private string TranslateCaption(string caption, string translationDomain)
        {
            if (caption == null || translationDomain == null)
            {
                return caption;
            }

            ITranslationContext translator = TranslatorFactory.CreateTranslationContext("en-US");
            caption = "Name_" + caption;

            return translator.Translate(caption, TranslatableProperty.Name, translationDomain) as string;
        }

        /// <summary>
        /// Registers switch properties in DataModel under Name and returns null, so the element is
        /// used only for its side effect. A child with SwitchName registers its property and
        /// translated Caption under that switch. A child without SwitchName sets the default
        /// property and caption.
        /// </summary>
        private object AddToSwitchPropertyInterpreter(XmlNode node)
        {
            string name = GetStringAttribute(node, "Name", null);
            if (name == null)
            {
                return null;
            }

            foreach (object o in node.ChildNodes)
            {
                XmlNode child = o as XmlNode;
                object interpretedNode = sI.Interpret(child);

                IProperty<object, object> prop = GetAsProperty(interpretedNode);
                string switchName = GetStringAttribute(child, "SwitchName", null);
                string caption = GetStringAttribute(child, "Caption", null);
                string translationDomain = GetStringAttribute(child, "TranslationDomain", null);
                caption = TranslateCaption(caption, translationDomain);

                if (switchName != null)
                {
                    DataModel.AddSwitchProperty(name, switchName, prop);
                    DataModel.AddSwitchCaption(name, switchName, caption);

                }
                else
                {

                    DataModel.SetSwitchPropertyDefault(name, caption, prop);
                }
            }

            return null;
        }

        /// <summary>
        /// Create returns the switched property together with the functor that configures it; the
        /// element's options and children are applied through that functor afterwards.
        /// DefaultFunctionTypeHeader is translated when TranslationDomain is set, while the
        /// per-child FunctionTypeHeader values are used as written.
        /// </summary>
        private object FunctionTypeSwitchedPropInterpreter(XmlNode node)
        {
            FunctionTypeSwitchedFunctor<object> funcTypeFunc;

            IProperty<object, object> switchedProp = FunctionTypeSwitchedFunctor<object>.Create(out funcTypeFunc);

            string defaultFuncTypeHeader = GetStringAttribute(node, "DefaultFunctionTypeHeader", null);
            string translationDomain = GetStringAttribute(node, "TranslationDomain", null);
            defaultFuncTypeHeader = TranslateCaption(defaultFuncTypeHeader, translationDomain);

            funcTypeFunc.SetDefaultFuncTypeValue(defaultFuncTypeHeader);

            string switchPropertyName = GetStringAttribute(node, "SwitchPropertyName", null);
            if (switchPropertyName != null)
            {
                funcTypeFunc.SwitchPropertyName = switchPropertyName;
            }

            foreach (object o in node.ChildNodes)
            {
                XmlNode child = o as XmlNode;
                object interpretedNode = sI.Interpret(child);

                IProperty<object, object> prop = GetAsProperty(interpretedNode);
                string switchName = GetStringAttribute(child, "FunctionType", null);

                // A child with FunctionType sets the property and header for that type; a child
                // without it sets the default property.
                if (switchName != null)
                {
                    funcTypeFunc.AddPropertyForFuncType(switchName, prop);
                    funcTypeFunc.AddValueForFuncType(switchName, GetStringAttribute(child, "FunctionTypeHeader", null));
                }
                else
                {
                    funcTypeFunc.SetDefaultFuncTypeProperty(prop);
                }
            }

            return switchedProp;
        }

        /// <summary>
        /// Collects Functor, Set, InSetValue and NotInSetValue from children by Role. The set is
        /// required, the functor defaults to identity, and missing values stay null.
        /// </summary>
        private object ExtendedSetBasedPropertyInterpreter(XmlNode node)
        {
            Functor<object, object> functor = null;
            IReadSet<object> set = null;

            object inSetValue = null;
            object notInSetValue = null;

            foreach (object o in node.ChildNodes)
            {
                XmlNode child = o as XmlNode;
                object i = sI.Interpret(child);

                string role = GetStringAttribute(child, "Role", null);

                if (role == null)
                {
                    continue;
                }

                switch (role)
                {
                    case "Functor":
                        functor = GetAsFunctor(i);
                        break;

                    case "Set":
                        set = i as IReadSet<object>;
                        break;
                    case "InSetValue":
                        inSetValue = i;
                        break;

                    case "NotInSetValue":
                        notInSetValue = i;
                        break;
                }
            }

            if(functor == null)
            {
                functor = delegate(object o)
                {
                    return o;
                };
            }

            if (set == null)
            {
                return null;
            }

            return new ExtendedSetBasedProperty<object, object, object>(functor, set, inSetValue, notInSetValue);

        }

        /// <summary>
        /// Adapts an object-typed property to the IProperty&lt;Pair&lt;object, V&gt;, V&gt; shape
        /// through BypassProperty. SetAppearanceAdjuster uses it for Image, Pen and Brush values.
        /// </summary>
        private IProperty<Pair<object, V>, V> WrapProperty<V>(IProperty<object, object> prop) where V : class
        {
            return new BypassProperty<object, V, object, object>(prop);
        }

        /// <summary>
        /// Registers an appearance adjuster. Name (default "Default") names the adjuster,
        /// PropertyName names the adjusted property, and the first child supplies the value. When
        /// Type is ImageProperty, PenProperty or BrushProperty and the value is an object property,
        /// it is wrapped for that value type. Otherwise the raw value, possibly null, is stored and
        /// returned.
        /// </summary>
        private object SetAppearanceAdjusterInterpreter(XmlNode node)
        {
            string propertyName = GetStringAttribute(node, "PropertyName", null);
            string adjusterName = GetNameAttribute(node, "Default");

            string type = GetStringAttribute(node, "Type", null);

            object[] children = sI.GetInterpretAllChildren(node);
            object val = null;

            if (children.Length != 0)
            {
                val = children[0];
            }

            if (val != null && type != null)
            {
                IProperty<object, object> prop = val as IProperty<object, object>;
                switch (type)
                {
                    case "ImageProperty":
                        if (prop == null)
                        {
                            break;
                        }

                        val = WrapProperty<Image>(prop);
                        break;
                    case "PenProperty":
                        if (prop == null)
                        {
                            break;
                        }

                        val = WrapProperty<Pen>(prop);
                        break;
                    case "BrushProperty":
                        if (prop == null)
                        {
                            break;
                        }
                        val = WrapProperty<Brush>(prop);
                        break;
                }
            }

            if (GetBoolAttribute(node, "SetAsDefaultAdjuster", false))
            {
                AppearanceConfigurator.DefaultAdjusterName = adjusterName;
            }

            AppearanceConfigurator.SetAdjuster(adjusterName, propertyName, val);

            return val;
        }

        /// <summary>
        /// Mutable colour holder, white by default. Brushes are created from it only after every
        /// colour attribute has been applied.
        /// </summary>
        private class BrushInfo
        {
            public Color Color;

            public BrushInfo()
            {
                Color = Color.White;
            }

            public Brush CreateBrush()
            {
                return new SolidBrush(Color);
            }
        };

        /// <summary>
        /// Strips a known prefix and suffix by length. Key "String3Color" with start "String" and
        /// end "Color" gives Substring(6, 12 - 6 - 5 = 1) = "3". Callers check StartsWith and
        /// EndsWith first.
        /// </summary>
        private string MiddleString(string key, string start, string end)
        {
            return key.Substring(start.Length, key.Length - start.Length - end.Length);
        }

        /// <summary>
        /// Reads nameBase + "Color" and nameBase + "Width". For example, TrueColor="Red"
        /// TrueWidth="2" stores a red pen two units wide under key true. Without the colour
        /// attribute no pen is stored, and the width is ignored.
        /// </summary>
        private void SetDefaultPen(XmlNode node, string nameBase, ExtendedDictionary<object, object> eD, object key)
        {
            Pen p = null;

            string defaultPenColor = GetStringAttribute(node, nameBase + "Color", null);

            if (defaultPenColor != null)
            {
                p = new Pen(Color.FromName(defaultPenColor));
            }

            if (p != null)
            {
                p.Width = GetFloatAttribute(node, nameBase + "Width", p.Width);
                eD[key] = p;
            }
        }

        /// <summary>
        /// Scans every attribute named startString + key + endString and turns the middle part into
        /// a dictionary key through keyFunctor. It creates a black pen for keys that hold no Pen
        /// yet, then applies the attribute text with f.
        /// </summary>
        private void SetPens(XmlNode node, ExtendedDictionary<object, object> eD, string startString, string endString,
                             Functor<string, object> keyFunctor, VoidFunctor<Pen, string> f)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                string name = attr.Name;

                if (name.StartsWith(startString) && name.EndsWith(endString))
                {
                    object mid = keyFunctor(MiddleString(name, startString, endString));

                    Pen p = eD[mid] as Pen;

                    if (p == null)
                    {
                        p = new Pen(Color.Black);
                        eD[mid] = p;
                    }

                    f(p, attr.InnerText);
                }
            }
        }

        /// <summary>
        /// Runs four passes. String&lt;key&gt;Color and String&lt;key&gt;Width use the middle text
        /// as the key. Int&lt;key&gt;Color and Int&lt;key&gt;Width parse it with float.Parse, so
        /// their keys are boxed floats, and a non-numeric middle such as "IntXColor" throws.
        /// </summary>
        private void SetPens(XmlNode node, ExtendedDictionary<object, object> eD)
        {
            VoidFunctor<Pen, string> setPenColor = delegate(Pen pen, string colorName)
                                                       {
                                                           // Accepts "RGB(r, g, b)" with exactly three
                                                           // comma-separated, trimmed parts, so "RGB(255, 0,
                                                           // 0)" gives red. A different part count, or a parse
                                                           // or range error, leaves the pen's colour unchanged.
                                                           // Any other text is taken as a colour name.
                                                           if (colorName.StartsWith("RGB(") && colorName.EndsWith(")"))
                                                           {
                                                               colorName = colorName.Substring(4);
                                                               colorName = colorName.Substring(0, colorName.Length - 1);
                                                               string[] split = colorName.Split(',');

                                                               if (split.Length != 3)
                                                               {
                                                                   return;
                                                               }
                                                               for (int i = 0; i < split.Length; i++)
                                                               {
                                                                   split[i] = split[i].Trim();
                                                               }

                                                               try
                                                               {
                                                                   int r = int.Parse(split[0]);
                                                                   int g = int.Parse(split[1]);
                                                                   int b = int.Parse(split[2]);

                                                                   pen.Color = Color.FromArgb(r, g, b);
                                                               }
                                                               catch
                                                               {
                                                               }

                                                           }
                                                           else
                                                           {
                                                               pen.Color = Color.FromName(colorName);
                                                           }
                                                       };

            VoidFunctor<Pen, string> setPenWidth = delegate(Pen pen, string width)
                                                       {
                                                           // Width goes through int.Parse, so "1.5" throws a
                                                           // FormatException that is not caught here.
                                                           pen.Width = int.Parse(width);
                                                       };

            SetPens(node, eD, "String", "Color", delegate(string s)
                                                     {
                                                         return s;
                                                     },
                    setPenColor);

            SetPens(node, eD, "String", "Width", delegate(string s)
                                                     {
                                                         return s;
                                                     },
                    setPenWidth);

            SetPens(node, eD, "Int", "Color", delegate(string s)
                                                  {
                                                      return float.Parse(s);
                                                  },
                    setPenColor);

            SetPens(node, eD, "Int", "Width", delegate(string s)
                                                  {
                                                      return float.Parse(s);
                                                  },
                    setPenWidth);
        }


        /// <summary>
        /// Only Default="true" builds a pen property; otherwise the result is null. The property's
        /// getter is the dictionary itself, so its value for an object is the pen stored under that
        /// key. Keys are true and false from TrueColor/FalseColor, plus the string and float keys
        /// from the prefixed attributes.
        /// </summary>
        private object PenPropertyInterpreter(XmlNode node)
        {
            if (GetBoolAttribute(node, "Default", false))
            {

                ExtendedDictionary<object, object> eD = new ExtendedDictionary<object, object>();
                SetDefaultPen(node, "True", eD, true);
                SetDefaultPen(node, "False", eD, false);

                SetPens(node, eD);

                SimpleProperty<object, object> p = new SimpleProperty<object, object>();
                p.GetterFunction = eD;

                p.SetValueTypeFunction(delegate(object t)
                                           {
                                               return null;
                                           });

                return p;
            }

             return null;
        }

        /// <summary>
        /// Relies on the caller having set the default function and caching first. eD[key] then
        /// creates and keeps a white BrushInfo, whose colour is changed in place. Without the
        /// colour attribute, the key is not touched.
        /// </summary>
        private void SetDefaultBrush(XmlNode node, string nameBase, ExtendedDictionary<object, BrushInfo> eD, object key)
        {
            string defaultBrushColor = GetStringAttribute(node, nameBase + "Color", null);

            if (defaultBrushColor != null)
            {
                eD[key].Color = Color.FromName(defaultBrushColor);
            }
        }

        /// <summary>
        /// Same attribute scan as SetPens. Every matching key gets a BrushInfo from the
        /// dictionary's default function, and f sets its colour.
        /// </summary>
        private void SetBrushs(XmlNode node, ExtendedDictionary<object, BrushInfo> eD, string startString, string endString,
                             Functor<string, object> keyFunctor, VoidFunctor<BrushInfo, string> f)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                string name = attr.Name;

                if (name.StartsWith(startString) && name.EndsWith(endString))
                {
                    object mid = keyFunctor(MiddleString(name, startString, endString));

                    BrushInfo bI = eD[mid];

                    f(bI, attr.InnerText);
                }
            }
        }

        /// <summary>
        /// Brushes have only a colour. String&lt;key&gt;Color uses the middle text as the key, and
        /// Int&lt;key&gt;Color uses a float parsed from it.
        /// </summary>
        private void SetBrushs(XmlNode node, ExtendedDictionary<object, BrushInfo> eD)
        {
            VoidFunctor<BrushInfo, string> setBrushColor = delegate(BrushInfo bI, string colorName)
            {
                bI.Color = Color.FromName(colorName);
            };

            SetBrushs(node, eD, "String", "Color", delegate(string s)
                                                      {
                                                          return s;
                                                      }, setBrushColor);

            SetBrushs(node, eD, "Int", "Color", delegate(string s)
                                                     {
                                                         return float.Parse(s);
                                                     }, setBrushColor);
        }

        /// <summary>
        /// Only Default="true" builds a brush property; otherwise the result is null. Order
        /// matters: the default function and caching are set before any indexing, so every touched
        /// key keeps a single BrushInfo. Colours are then applied, and each entry becomes a
        /// SolidBrush in a second dictionary that serves as the property's getter.
        /// </summary>
        private object BrushPropertyInterpreter(XmlNode node)
        {
            if (GetBoolAttribute(node, "Default", false))
            {
                ExtendedDictionary<object, BrushInfo> eD = new ExtendedDictionary<object, BrushInfo>();

                eD.SetDefaultFunction(delegate(object b)
                                          {
                                              return new BrushInfo();
                });

                eD.CacheCaculatedValue = true;

                SetDefaultBrush(node, "True", eD, true);
                SetDefaultBrush(node, "False", eD, false);

                SetBrushs(node, eD);

                ExtendedDictionary<object, object> createdBrushes = new ExtendedDictionary<object, object>();

                // Brushes are made once here. Later changes to eD do not reach createdBrushes.
                foreach (object obj in eD.Keys)
                {
                    createdBrushes[obj] = eD[obj].CreateBrush();
                }

                SimpleProperty<object, object> p = new SimpleProperty<object, object>();
                p.GetterFunction = createdBrushes;
                p.SetValueTypeFunction(delegate(object t)
                                           {
                                               return null;
                                           });

                return p;
            }

            return null;
        }

        /// <summary>
        /// Functor that returns its argument unchanged.
        /// </summary>
        private object IdentityInterpreter(XmlNode node)
        {
            return new Functor<object, object>(delegate(object obj)
                                                   {
                                                       return obj;
                                                   });
        }

        /// <summary>
        /// Creates an empty ExtendedDictionary. A child with Role="DefaultFunction" supplies the
        /// function for missing keys, and CacheCaculatedValue (default false) is copied from the
        /// attribute. Entries are added later by AddToDictionary.
        /// </summary>
        private object CreateDictionaryInterpreter(XmlNode node)
        {
            ExtendedDictionary<object, object> res = new ExtendedDictionary<object, object>();

            foreach (object o in node.ChildNodes)
            {
                XmlNode child = o as XmlNode;
                object i = sI.Interpret(child);

                string role = GetStringAttribute(child, "Role", null);
                if (role != null)
                {
                    if (role == "DefaultFunction")
                    {
                        IFunction<object, object> defaultFunction = GetAsFunction(i);
                        res.DefaultFunction = defaultFunction;
                    }
                }
            }

            res.CacheCaculatedValue = GetBoolAttribute(node, "CacheCaculatedValue", false);

            return res;
        }

        /// <summary>
        /// Mutates and returns the dictionary from the first child, reading the remaining children
        /// as key, value pairs. With dict, k1, v1, k2, v2 the loop runs for i = 1 and 3. With dict,
        /// k1, v1, k2 only i = 1 runs, and the unpaired k2 is ignored. A first child that is not an
        /// ExtendedDictionary&lt;object, object&gt; gives null.
        /// </summary>
        private object AddToDictionaryInterpreter(XmlNode node)
        {
            object[] arr = sI.GetInterpretAllChildren(node);

            if (arr.Length == 0)
            {
                return null;
            }

            ExtendedDictionary<object, object> res = arr[0] as ExtendedDictionary<object, object>;

            if (res == null)
            {
                return null;
            }

            for (int i = 1; i + 1 < arr.Length; i += 2)
            {
                res[arr[i]] = arr[i + 1];
            }

            return res;
        }

        /// <summary>
        /// The argument is fixed at interpretation: the Argument attribute text, replaced by the
        /// object of a child with Role="Argument". The returned functor coerces its input to a
        /// functor and applies it to that argument. A dictionary input, for example, is looked up
        /// by the argument; inputs that cannot be coerced give null.
        /// </summary>
        private object ApplyFunctorInterpreter(XmlNode node)
        {
            object argument = GetStringAttribute(node, "Argument", null);

            foreach(XmlNode child in node.ChildNodes)
            {
                object i = sI.Interpret(child);

                string role = GetStringAttribute(child, "Role", null);

                if (role != null)
                {
                    if (role == "Argument")
                    {
                        argument = i;
                    }
                }
            }

            return new Functor<object, object>(delegate(object obj)
                                                   {
                                                       Functor<object, object> funct = GetAsFunctor(obj);

                                                       if (funct == null)
                                                       {
                                                           return null;
                                                       }

                                                       return funct(argument);
                                                   });
        }

        /// <summary>
        /// Returns the standard read set named by Name, or "default" when absent; Timed="true"
        /// selects the timed variant.
        /// </summary>
        private object DefaultSetInterpreter(XmlNode node)
        {
            string outerName = GetNameAttribute(node, "default");

            if (GetBoolAttribute(node, "Timed", false))
            {
                return DataModel.StandardTimedReadSet(outerName);
            }
            else
            {
                return DataModel.StandardReadSet(outerName);
            }
        }


        /// <summary>
        /// Resolves the file against the application base directory. Path.Combine returns fileName
        /// unchanged when it is already rooted.
        /// </summary>
        public object Interpret(string fileName)
        {
            string cfdll = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            return sI.Interpret(System.IO.Path.Combine(cfdll, fileName));
        }

        /// <summary>
        /// Created in the constructor; every handler registers into it and interprets its children
        /// through it.
        /// </summary>
        private SimpleInterpreter sI;


        #region Foresttinterpreter bzw. Baumerzeuger


        /// <summary>
        /// Needs both a forest and a filter from ExtractForestAndFilter; otherwise the result is
        /// null.
        /// </summary>
        private object FilteredForestInterpreter(XmlNode node)
        {
            IForest<object> forest;
            IProperty<object, bool> filter;

            if (!ExtractForestAndFilter(node, out forest, out filter))
            {
                return null;
            }

            return new FilteredForest<object>(forest, filter);
        }


        /// <summary>
        /// Takes the same inputs as FilteredForest and passes them to FlattenedForest.
        /// </summary>
        private object FlattenedForestInterpreter(XmlNode node)
        {
            IForest<object> forest;
            IProperty<object, bool> filter;

            if (!ExtractForestAndFilter(node, out forest, out filter))
            {
                return null;
            }

            return new FlattenedForest<object>(forest, filter);
        }
        
        
        /// <summary>
        /// Wraps the first child forest. CallDelayTicks is in TimeSpan ticks of 100 ns, so 10000000
        /// means one second; the default is 0.
        /// </summary>
        private object DelayedForestInterpreter(XmlNode node)
        {
            object[] o = sI.GetInterpretAllChildren(node);

                if (o.Length < 1)
                {
                    return null;
                }

                IForest<object> forest = o[0] as IForest<object>;

                if (forest == null)
                {
                    return null;
                }

                DelayedForest<object> delayedForest = new DelayedForest<object>(forest);

                delayedForest.CallDelay = new TimeSpan(GetIntAttribute(node, "CallDelayTicks", 0));

                return delayedForest;
            }

        /// <summary>
        /// Each child becomes one level, in child order. Any child that is not a forest makes the
        /// result null, and no children give an empty tiered forest.
        /// </summary>
        private object TieredLevelledForestInterpreter(XmlNode node)
        {
            object[] o = sI.GetInterpretAllChildren(node);

            TieredLevelledForest<object> forest = new TieredLevelledForest<object>();
            foreach (object obj in o)
            {
                IForest<object> lF = obj as IForest<object>;



                if (lF == null)
                {
                    return null;
                }

                forest.AddLevel(lF);
            }

            return forest;
       

        }

        /// <summary>
        /// Registers the single child forest under the element's Name, in the data model named by
        /// Type, and returns it. Levelled forests are tested first, so they go through that
        /// SetForest overload. A child that is neither kind is not registered, and null is
        /// returned; a wrong child count or missing attributes also give null.
        /// </summary>
        private object AddForestInterpreter(XmlNode node)
        {
            object[] o = sI.GetInterpretAllChildren(node);

            if (o.Length != 1)
            {
                return null;
            }

            string type = GetTypeAttribute(node, null);
            string name = GetNameAttribute(node, null);

            if (type == null || name == null)
            {
                return null;
            }

            DataModel pD = DataModel.GetDataModel(type);

            ILevelledForest<object> lF = o[0] as ILevelledForest<object>;

            if (lF != null)
            {
                pD.SetForest(name, lF);
                return lF;
            }

            IForest<object> forest = o[0] as IForest<object>;
            if (forest != null)
            {
                pD.SetForest(name, forest);
            }
            
            return forest;
        }

        /// <summary>
        /// Only children with a Direction attribute are interpreted; In and Out set
        /// DataModel.FanInForest and FanOutForest. Returns the forest of the last child with a
        /// Direction, which may be null.
        /// </summary>
        private object SetFanInOutForestInterpreter(XmlNode node)
        {
            IForest<object> forest = null;

            foreach (object obj in node.ChildNodes)
            {
                XmlNode child = obj as XmlNode;
                string direction = GetStringAttribute(child, "Direction", null);

                if (direction != null)
                {
                    forest = sI.Interpret(child) as IForest<object>;
                    switch (direction)
                    {
                        case "In":

                            DataModel.FanInForest = forest;

                            break;
                        case "Out":
                            DataModel.FanOutForest = forest;
                            break;

                    }
                }
            }

            return forest;
        }

        /// <summary>
        /// Clear="true" empties the hierarchy registry first. Each child with a Name is interpreted
        /// and registered under that name, and children without one are skipped. Returns the last
        /// registered forest.
        /// </summary>
        public object SetHierarchyForestInterpreter(XmlNode node)
        {
            if (GetBoolAttribute(node, "Clear", false))
            {
                DataModel.ClearHierarchyForests();
            }

            IForest<object> forest = null;

            foreach (object obj in node.ChildNodes)
            {
                XmlNode child = obj as XmlNode;
                string type = GetNameAttribute(child, null);

                if (type != null)
                {
                    forest = sI.Interpret(child) as IForest<object>;

                    DataModel.SetHierarchyForest(type, forest);
                }
            }

            return forest;
        }

        /// <summary>
        /// Every child is interpreted, but only Side Left or Right registers its forest, for the
        /// interface named by this element's Name ("Default" when absent). Returns the last child's
        /// forest, whatever its Side.
        /// </summary>
        private object SetSignalChainForestInterpreter(XmlNode node)
        {
            IForest<object> forest = null;

            foreach (object obj in node.ChildNodes)
            {
                XmlNode child = obj as XmlNode;
                string side = GetStringAttribute(child, "Side", null);

                string interfaceName = GetNameAttribute(node, "Default");

                forest = sI.Interpret(child) as IForest<object>;

                if (side != null)
                {
                    switch (side)
                    {
                        case "Left":

                            DataModel.SetLeftPinForest(interfaceName, forest);

                            break;
                        case "Right":
                            DataModel.SetRightPinForest(interfaceName, forest);
                            break;

                    }
                }
            }

            return forest;
        }

        /// <summary>
        /// Returns a functor that is true when the pair's int part is below Depth. With the default
        /// of 1 only 0 passes; with Depth="2" both 0 and 1 pass.
        /// </summary>
        private object SimpleTreeInitiallyExpandedFunctorInterpreter(XmlNode node)
        {
            int expandDepth = SimpleInterpreter.GetIntAttribute(node, "Depth", 1);
            return new Functor<Pair<int, object>, bool>(delegate(Pair<int, object> p)
                                                       {
                                                           return p.First < expandDepth;
                                                       });
        }

        /// <summary>
        /// Attributes give the initial values, and children with a Role override them in document
        /// order. A child with Role="TreeViewData" replaces the whole object: settings made before
        /// it are dropped, and later role children change the replacement. The TopologyBuilder from
        /// ComponentType is set only on the initial object. The result is registered under the
        /// final name, if there is one.
        /// </summary>
        private object SetTreeViewDataInterpreter(XmlNode node)
        {
            string selfInstanceName = GetNameAttribute(node, null);

            ITreeViewData retVal = null;

            TreeViewData tD = new TreeViewData();

            tD.DataModelName = GetStringAttribute(node, "DataModelName", null);
            tD.ForestName = GetStringAttribute(node, "ForestName", null);
            tD.ColumnSequenceName = GetStringAttribute(node, "ColumnSequenceName", null);

            ComponentType cT = ComponentType.Device;
            if (GetComponentTypeAttribute(node, ref cT, "ComponentType"))
            {
                tD.TopologyBuilder = systemConfiguration.GetTopologyBuilder(cT);
            }

            retVal = tD;

            foreach (object obj in node.ChildNodes)
            {
                XmlNode child = obj as XmlNode;
                object interpretedNode = sI.Interpret(child);

                string role = GetStringAttribute(child, "Role", null);
                if (role != null)
                {
                    switch (role)
                    {
                        case "Name":
                            selfInstanceName = interpretedNode as string;
                            break;
                        case "ForestName":
                            tD.ForestName = interpretedNode as string;
                            break;
                        case "DataModelName":
                            tD.DataModelName = interpretedNode as string;
                            break;
                        case "ColumnSequenceName":
                            tD.ColumnSequenceName = interpretedNode as string;
                            break;
                        case "InitializeControlFunctor":
                            tD.InitializeControlFunctor = interpretedNode as VoidFunctor<object>;
                            break;
                        case "ContextMenuFunctor":
                            tD.ContextMenuFunctor = interpretedNode as Functor<object, ViewControllerEventArgs, ContextMenuStrip>;
                            break;
                        case "TreeInitiallyExpandedFunctor":
                            tD.TreeInitiallyExpandedFunctor = interpretedNode as Functor<Pair<int, object>, bool>;
                            break;
                        case "TreeViewData":
                            TreeViewData ret = interpretedNode as TreeViewData;
                            if (ret != null)
                            {
                                tD = ret;
                                retVal = ret;
                            }
                            break;
                    }
                }
            }

            if (selfInstanceName != null)
            {
                DataModel.SetTreeViewData(selfInstanceName, retVal);
            }

            return retVal;
        }

        
        /// <summary>
        /// Expects one child whose interpreted result is itself an XmlNode, and keeps that node.
        /// Each call of the returned functor builds a fresh Interpreter over
        /// DataModel.RelevantSingleSystemConfiguration. It defines the variables sender and
        /// ViewControllerEventArgs, which GetSender and GetEventArgs read, and interprets the kept
        /// node into a ContextMenuStrip; any other result gives null.
        /// </summary>
        private object ContextMenuFromEventArgsFunctorInterpreter(XmlNode node)
        {
            object[] obj = sI.GetInterpretAllChildren(node);

            if (obj.Length != 1)
            {
                return null;
            }

            XmlNode child = obj[0] as XmlNode;

            if (child == null)
            {
                return null;
            }

            return new Functor<object, ViewControllerEventArgs, ContextMenuStrip>(delegate(object sender, ViewControllerEventArgs eA)
            {
                Interpreter interpreter = new Interpreter(DataModel.RelevantSingleSystemConfiguration);
                interpreter.SimpleInterpreter.CreateVariable("sender", sender);
                interpreter.SimpleInterpreter.CreateVariable("ViewControllerEventArgs", eA);
                return interpreter.SimpleInterpreter.Interpret(child) as ContextMenuStrip;
            });
        }

        #endregion

        #region Attribute and conversion helpers

        /// <summary>
        /// Falls back to defaultValue when the node has no attribute collection, lacks the
        /// attribute, or bool.TryParse rejects the text. "True" and "false" parse; "1" does not.
        /// </summary>
        private bool GetBoolAttribute(XmlNode node, string attrName, bool defaultValue)
        {
            if (node.Attributes == null)
            {
                return defaultValue;
            }

            XmlNode attr = node.Attributes[attrName];
            if (attr == null)
            {
                return defaultValue;
            }

            bool value;
            if (!bool.TryParse(attr.InnerText, out value))
            {
                return defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Reports whether the attribute exists and parses; v is false in every other case. It
        /// reads node.Attributes directly, so it needs an element node.
        /// </summary>
        private bool HasBoolAttribute(XmlNode node, string attrName, out bool v)
        {
            v = false;

            XmlAttribute attr = node.Attributes[attrName];
            if (attr == null)
            {
                return false;
            }

            return bool.TryParse(attr.InnerText, out v);
        }

        /// <summary>
        /// Integer counterpart of GetBoolAttribute, with the same fallbacks.
        /// </summary>
        private int GetIntAttribute(XmlNode node, string attrName, int defaultValue)
        {
            if (node.Attributes == null)
            {
                return defaultValue;
            }

            XmlNode attr = node.Attributes[attrName];
            if (attr == null)
            {
                return defaultValue;
            }

            int value;
            if (!int.TryParse(attr.InnerText, out value))
            {
                return defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Integer counterpart of HasBoolAttribute; v is 0 when the attribute is missing or does
        /// not parse.
        /// </summary>
        private bool HasIntAttribute(XmlNode node, string attrName, out int v)
        {
            v = 0;

            XmlAttribute attr = node.Attributes[attrName];
            if (attr == null)
            {
                return false;
            }

            return int.TryParse(attr.InnerText, out v);
        }

        /// <summary>
        /// Float counterpart of GetBoolAttribute, with the same fallbacks.
        /// </summary>
        private float GetFloatAttribute(XmlNode node, string attrName, float defaultValue)
        {
            if (node.Attributes == null)
            {
                return defaultValue;
            }

            XmlNode attr = node.Attributes[attrName];
            if (attr == null)
            {
                return defaultValue;
            }

            float value;
            if (!float.TryParse(attr.InnerText, out value))
            {
                return defaultValue;
            }

            return value;
        }

        private bool HasFloatAttribute(XmlNode node, string attrName, out float v)
        {
            v = 0f;

            XmlAttribute attr = node.Attributes[attrName];
            if (attr == null)
            {
                return false;
            }

            return float.TryParse(attr.InnerText, out v);
        }

        /// <summary>
        /// An empty attribute returns "" rather than defaultValue; only a missing attribute gives
        /// the default.
        /// </summary>
        private string GetStringAttribute(XmlNode node, string attrName, string defaultValue)
        {
            string value;
            if (HasAttribute(node, attrName, out value))
            {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Exact, case-sensitive match on four names. Any other name leaves cT as passed in and
        /// returns false.
        /// </summary>
        private bool ConvertStringToComponentType(ref ComponentType cT, string name)
        {
            bool converted = false;

            switch (name)
            {
                case "Module":
                    cT = ComponentType.Module;
                    converted = true;
                    break;
                case "Function":
                    cT = ComponentType.Function;
                    converted = true;
                    break;
                case "Model":
                    cT = ComponentType.Model;
                    converted = true;
                    break;
                case "Device":
                    cT = ComponentType.Device;
                    converted = true;
                    break;
            }

            return converted;
        }

        /// <summary>
        /// False when the attribute is missing or names none of the four component types; cT
        /// changes only on success.
        /// </summary>
        private bool GetComponentTypeAttribute(XmlNode node, ref ComponentType cT, string attrName)
        {
            string name;
            if (!HasAttribute(node, attrName, out name))
            {
                return false;
            }

            return ConvertStringToComponentType(ref cT, name);
        }

        /// <summary>
        /// Shared presence test: v is the attribute text when present and null when missing. It
        /// reads node.Attributes directly, so node must be an element.
        /// </summary>
        private bool HasAttribute(XmlNode node, string attrName, out string v)
        {
            v = null;

            XmlAttribute attr = node.Attributes[attrName];
            if (attr == null)
            {
                return false;
            }

            v = attr.InnerText;
            return true;
        }

        private string GetNameAttribute(XmlNode node, string defaultValue)
        {
            XmlNode attr = node.Attributes["Name"];
            if (attr == null)
            {
                return defaultValue;
            }

            return attr.InnerText;
        }

        private string GetTypeAttribute(XmlNode node, string defaultValue)
        {
            XmlNode attr = node.Attributes["Type"];
            if (attr == null)
            {
                return defaultValue;
            }

            return attr.InnerText;
        }

        private bool GetWithTopNodesAttribute(XmlNode node, bool defaultValue)
        {
            return GetBoolAttribute(node, "WithTopNodes", defaultValue);
        }

        /// <summary>
        /// Nulls and strings map to defaultValue. A boxed bool maps to its value XOR invert, so
        /// true with invert gives false. Anything else, such as 5, fails the unboxing cast and also
        /// gives defaultValue.
        /// </summary>
        private Functor<object, bool> MapToBoolFunctor(bool defaultValue, bool invert)
        {
            return delegate(object v)
            {
                if (v == null || v is string)
                {
                    return defaultValue;
                }

                try
                {
                    return (bool)v ^ invert;
                }
                catch
                {
                }

                return defaultValue;
            };
        }

        /// <summary>
        /// Same mapping, with the DefaultBoolValue and Invert attributes overriding the arguments.
        /// </summary>
        private Functor<object, bool> MapToBoolFunctor(XmlNode node, bool defaultValue, bool invert)
        {
            return MapToBoolFunctor(GetBoolAttribute(node, "DefaultBoolValue", defaultValue), GetBoolAttribute(node, "Invert", invert));
        }

        /// <summary>
        /// Unboxing cast that succeeds only for a boxed bool. Null or other types throw inside the
        /// try, and b keeps its previous value.
        /// </summary>
        private bool TryConvertToBool(object v, ref bool b)
        {
            try
            {
                b = (bool)v;
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Tries a direct property first. Otherwise, anything GetAsFunction can read is wrapped in
        /// a SimpleProperty that has only a getter.
        /// </summary>
        private IProperty<object, object> GetAsProperty(object obj)
        {
            IProperty<object, object> prop = obj as IProperty<object, object>;
            if (prop != null)
            {
                return prop;
            }

            IFunction<object, object> function = GetAsFunction(obj);
            if (function != null)
            {
                SimpleProperty<object, object> simpleProp = new SimpleProperty<object, object>();
                simpleProp.GetterFunction = function;
                return simpleProp;
            }

            return null;
        }

        /// <summary>
        /// Order: an IFunction itself, then a property's getter, then a functor wrapped in
        /// SimpleFunction. The functor lookup passes tryFunction false, so GetAsFunctor does not
        /// call back into this method.
        /// </summary>
        private IFunction<object, object> GetAsFunction(object obj)
        {
            IFunction<object, object> function = obj as IFunction<object, object>;
            if (function != null)
            {
                return function;
            }

            IProperty<object, object> prop = obj as IProperty<object, object>;
            if (prop != null)
            {
                return prop.GetterFunction;
            }

            Functor<object, object> functor = GetAsFunctor(obj, false);
            if (functor != null)
            {
                return new SimpleFunction<object, object>(functor);
            }

            return null;
        }

        private Functor<object, object> GetAsFunctor(object obj)
        {
            return GetAsFunctor(obj, true);
        }

        /// <summary>
        /// Order: a functor as is; then dictionaries as lookup delegates (generic object-keyed,
        /// non-generic, then string-keyed, where the key is turned into text so key 5 looks up
        /// "5"); finally, when tryFunction is set, anything GetAsFunction accepts. Missing keys
        /// give null, and so does a null key for the first two dictionary kinds.
        /// </summary>
        private Functor<object, object> GetAsFunctor(object obj, bool tryFunction)
        {
            Functor<object, object> functor = obj as Functor<object, object>;
            if (functor != null)
            {
                return functor;
            }

            IDictionary<object, object> objectDictionary = obj as IDictionary<object, object>;
            if (objectDictionary != null)
            {
                return delegate(object key)
                {
                    if (key == null)
                    {
                        return null;
                    }

                    object value;
                    if (objectDictionary.TryGetValue(key, out value))
                    {
                        return value;
                    }

                    return null;
                };
            }

            IDictionary dictionary = obj as IDictionary;
            if (dictionary != null)
            {
                return delegate(object key)
                {
                    if (key == null)
                    {
                        return null;
                    }

                    if (!dictionary.Contains(key))
                    {
                        return null;
                    }

                    return dictionary[key];
                };
            }

            IDictionary<string, object> stringDictionary = obj as IDictionary<string, object>;
            if (stringDictionary != null)
            {
                return delegate(object key)
                {
                    string keyString = null;
                    if (key != null)
                    {
                        keyString = key.ToString();
                    }

                    object value;
                    if (stringDictionary.TryGetValue(keyString, out value))
                    {
                        return value;
                    }

                    return null;
                };
            }

            if (tryFunction)
            {
                IFunction<object, object> function = GetAsFunction(obj);
                if (function != null)
                {
                    return new Functor<object, object>(function.Apply);
                }
            }

            return null;
        }

        /// <summary>
        /// Columns pass through; anything coercible to a property becomes a PropertyColumn;
        /// everything else gives null.
        /// </summary>
        private IColumn<object> GetAsColumn(object obj)
        {
            IColumn<object> column = obj as IColumn<object>;
            if (column == null)
            {
                IProperty<object, object> prop = GetAsProperty(obj);
                if (prop != null)
                {
                    column = new PropertyColumn<object>(prop);
                }
            }

            return column;
        }

        /// <summary>
        /// Only an exact column-producing functor is accepted; no other shape is converted.
        /// </summary>
        private Functor<IEnumerable<IColumn<object>>> GetAsColumnFunctor(object obj)
        {
            Functor<IEnumerable<IColumn<object>>> columnFunctor = obj as Functor<IEnumerable<IColumn<object>>>;
            if (columnFunctor != null)
            {
                return columnFunctor;
            }

            return null;
        }

        private IReadSet<object> GetAsReadSet(object obj)
        {
            return obj as IReadSet<object>;
        }

        /// <summary>
        /// Accepts three shapes. A property keyed by Pair&lt;int, object&gt; is returned as is. One
        /// keyed by object is fed the pair's second component, so the int part is ignored. A plain
        /// object property is first converted to yield VoidFunctor&lt;IAppearance&gt; values (other
        /// values become null) and then handled as the second shape.
        /// </summary>
        private IProperty<Pair<int, object>, VoidFunctor<IAppearance>> GetAsTreeAppearanceProperty(object obj)
        {
            IProperty<Pair<int, object>, VoidFunctor<IAppearance>> treeProp = obj as IProperty<Pair<int, object>, VoidFunctor<IAppearance>>;
            if (treeProp != null)
            {
                return treeProp;
            }

            IProperty<object, VoidFunctor<IAppearance>> appearanceProp = obj as IProperty<object, VoidFunctor<IAppearance>>;
            if (appearanceProp != null)
            {
                ConcatProperties<Pair<int, object>, object, VoidFunctor<IAppearance>> concatProp = new ConcatProperties<Pair<int, object>, object, VoidFunctor<IAppearance>>();
                concatProp.SetInnerFunction(new Functor<Pair<int, object>, object>(Pair<int, object>.SecondComponent));
                concatProp.SetOuterProperty(appearanceProp);
                return concatProp;
            }

            IProperty<object, object> prop = obj as IProperty<object, object>;
            if (prop != null)
            {
                ConcatProperties<object, object, VoidFunctor<IAppearance>> converter = new ConcatProperties<object, object, VoidFunctor<IAppearance>>();
                converter.SetInnerProperty(prop);
                converter.SetOuterFunction(delegate(object o)
                {
                    return o as VoidFunctor<IAppearance>;
                });
                return GetAsTreeAppearanceProperty(converter);
            }

            return null;
        }

        /// <summary>
        /// Strings are treated as colour names and a boxed Color is unboxed. Null or other types
        /// fail the cast and return false with the default colour.
        /// </summary>
        private bool GetAsColor(object obj, out Color c)
        {
            string colorName = obj as string;
            if (colorName != null)
            {
                c = Color.FromName(colorName);
                return true;
            }

            try
            {
                c = (Color)obj;
                return true;
            }
            catch
            {
            }

            c = default(Color);
            return false;
        }

        /// <summary>
        /// Unboxes obj as FontStyle, which throws for null or other types; callers catch that. Only
        /// the four single styles succeed. Regular and combinations such as Bold | Italic return
        /// false with Regular.
        /// </summary>
        private bool GetAsFontStyle(object obj, out FontStyle fS)
        {
            switch ((FontStyle)obj)
            {
                case FontStyle.Bold:
                    fS = FontStyle.Bold;
                    return true;
                case FontStyle.Italic:
                    fS = FontStyle.Italic;
                    return true;
                case FontStyle.Strikeout:
                    fS = FontStyle.Strikeout;
                    return true;
                case FontStyle.Underline:
                    fS = FontStyle.Underline;
                    return true;
                default:
                    fS = FontStyle.Regular;
                    return false;
            }
        }

        #endregion
    }
}
