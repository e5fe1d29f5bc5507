/*
 * Registers the forest element handlers and implements most of them. The handlers mostly call
 * ForestCreator factories or construct forest classes configured from boolean attributes. Where
 * needed, they take a configuration component and a system configuration from interpreted
 * children. CustomForestHierarchy also stores levelled property collections in DataModel and
 * builds saved custom forests from an XML file, and ExtractForestAndFilter supplies inputs to the
 * FilteredForest and FlattenedForest handlers.
 */
using System;
using System.Collections.Generic;

using torneTec.ConfigurationDesk.HCSAccess.Forest;
using torneTec.ConfigurationDesk.HCSAccess.Property;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

using System.Xml;
using torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructures.Property;

using torneTec.Common.Foundation.BasicDataStructures.LevelledForest;

namespace torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter
{
    public partial class Interpreter : DisposableBase
    {
        /// <summary>
        /// This parameterless method registers handlers. The overload taking an XmlNode is the
        /// handler for the AddForest element, and it is the one bound below.
        /// </summary>
        private void AddForestInterpreter()
        {
            sI.AddInterpreterFunctor("SystemConfiguration", SystemConfigurationInterpreter);
            sI.AddInterpreterFunctor("SystemConfigurationComponent", SystemConfigurationComponentInterpreter);
            sI.AddInterpreterFunctor("TreeItemHierForest", TreeItemHierForestInterpreter);
            sI.AddInterpreterFunctor("SubBlockHierForest", SubBlockHierForestInterpreter);
            sI.AddInterpreterFunctor("ConsistentElementHierForest", ConsistenElementHierForestInterpreter);
            sI.AddInterpreterFunctor("SubBlockPortHierForest", SubBlockPortHierForestInterpreter);
            sI.AddInterpreterFunctor("HWResourceForest", HWResourceForestInterpreter);
            sI.AddInterpreterFunctor("HWRequirementsForest", HWRequirementsForestInterpreter);
            sI.AddInterpreterFunctor("HWPinSignalPortForest", HWPinSignalPortForestInterpreter);
            sI.AddInterpreterFunctor("INamedValueForest", INamedValueForestInterpreter);
            sI.AddInterpreterFunctor("WorkingViewHierForest", WorkingViewHierForestInterpreter);
            sI.AddInterpreterFunctor("ContainingWorkingViewForest", ContainingWorkingViewForestInterpreter);
            sI.AddInterpreterFunctor("WorkingNodeHierForest", WorkingNodeHierForestInterpreter);
            sI.AddInterpreterFunctor("PortLinkPortForest", PortLinkPortForestInterpreter);
            sI.AddInterpreterFunctor("PortBlockForest", PortBlockForestInterpreter);
            sI.AddInterpreterFunctor("ParentForest", ParentForestInterpreter);
            sI.AddInterpreterFunctor("RemainBlocksForest", RemainBlocksForestInterpreter);
            sI.AddInterpreterFunctor("PropertyLevelledForestReconverge", PropertyLevelledForestReconvergeInterpreter);
            sI.AddInterpreterFunctor("PropertyLevelledForest", CustomForestHierarchy);
            sI.AddInterpreterFunctor("MappingForest", MappingForestInterpreter);
            sI.AddInterpreterFunctor("ExternalCableHarnessForest", ExternalCableHarnessForestInterpreter);
            sI.AddInterpreterFunctor("ChannelsPinsForest", ChannelsPinsForestInterpreter);
            sI.AddInterpreterFunctor("CombineForests", CombineForestCreatorInterpreter);

            sI.AddInterpreterFunctor("FilteredForest", FilteredForestInterpreter);
            sI.AddInterpreterFunctor("FlattenedForest", FlattenedForestInterpreter);
            sI.AddInterpreterFunctor("DelayedForest", DelayedForestInterpreter);
            sI.AddInterpreterFunctor("TieredLevelledForest", TieredLevelledForestInterpreter);
            sI.AddInterpreterFunctor("AddForest", AddForestInterpreter);
            sI.AddInterpreterFunctor("SetFanInOutForest", SetFanInOutForestInterpreter);
            sI.AddInterpreterFunctor("SetHierarchyForest", SetHierarchyForestInterpreter);
            sI.AddInterpreterFunctor("SetSignalChainForest", SetSignalChainForestInterpreter);
            sI.AddInterpreterFunctor("SimpleTreeInitiallyExpandedFunctor", SimpleTreeInitiallyExpandedFunctorInterpreter);
            sI.AddInterpreterFunctor("SetTreeViewData", SetTreeViewDataInterpreter);
            sI.AddInterpreterFunctor("ContextMenuFromEventArgsFunctor", ContextMenuFromEventArgsFunctorInterpreter);
        }

        #region Forestinterpreters

        /// <summary>
        /// Returns the constructor's configuration, which may be null.
        /// </summary>
        private object SystemConfigurationInterpreter(XmlNode node)
        {
            return systemConfiguration;
        }

        /// <summary>
        /// The Name attribute must be one of the four component-type names. A null configuration or
        /// an unknown name gives null.
        /// </summary>
        private object SystemConfigurationComponentInterpreter(XmlNode node)
        {
            if (systemConfiguration == null)
            {
                return null;
            }

            torneTec.HostCoreServer.SystemConfiguration.ComponentType cT = ComponentType.Device;

            if (!GetComponentTypeAttribute(node, ref cT,"Name"))
            {
                return null;
            }


            return systemConfiguration.GetComponent(cT);
        }


        /// <summary>
        /// Children [0] and [1] supply the component and the configuration. The rooted hierarchy is
        /// built only when both are present and WithTopNodes (default true) holds; otherwise the
        /// parameterless hierarchy is returned.
        /// </summary>
        private object TreeItemHierForestInterpreter(XmlNode node)
        {
            ISystemConfigurationComponent component = null;
            ISystemConfiguration sC = null;
            object[] o = sI.GetInterpretAllChildren(node);
            if (o.Length > 0)
            {
                component = o[0] as ISystemConfigurationComponent;
            }
            if (o.Length > 1)
            {
                sC = o[1] as ISystemConfiguration;
            }

            bool withTopNodes = GetWithTopNodesAttribute(node, true);

            if (component != null && sC != null && withTopNodes)
            {
                return ForestCreator.TreeItemHierarchy<object>(component, sC);
            }

            return ForestCreator.TreeItemHierarchy<object>();
        }

        private object ConsistenElementHierForestInterpreter(XmlNode node)
        {
            return ForestCreator.ConsistentElementHierarchy<object>();
        }

        /// <summary>
        /// LeftToRight defaults to true, as in the port-block variant below.
        /// </summary>
        private object PortLinkPortForestInterpreter(XmlNode node)
        {
            return ForestCreator.PortLinkPortHierarchy<object>(GetBoolAttribute(node, "LeftToRight", true));
        }

        private object PortBlockForestInterpreter(XmlNode node)
        {
            return ForestCreator.PortBlockHierarchy<object>(GetBoolAttribute(node, "LeftToRight", true));
        }

        /// <summary>
        /// Takes the component and configuration only when there are exactly two children. Without
        /// both, all four flags are forced to false, so their attributes have no effect. With both,
        /// WithTopNodes defaults to true.
        /// </summary>
        private object SubBlockHierForestInterpreter(XmlNode node)
        {
            ISystemConfigurationComponent component = null;
            ISystemConfiguration sC = null;
            object[] o = sI.GetInterpretAllChildren(node);
            if (o.Length == 2)
            {
                component = o[0] as ISystemConfigurationComponent;
                sC = o[1] as ISystemConfiguration;
            }

            bool nonConfigTopNodes = GetBoolAttribute(node, "NonConfigTopNodes", false);
            bool withITreeItemBlocks = GetBoolAttribute(node, "WithITreeItemBlocks", false);
            bool onlyMainBlock = GetBoolAttribute(node, "OnlyMainBlock", false);
            bool withTopNodes = GetWithTopNodesAttribute(node, true);

            if (sC == null || component == null)
            {
                withTopNodes = false;
                nonConfigTopNodes = false;
                withITreeItemBlocks = false;
                onlyMainBlock = false;
            }

            return ForestCreator.BlockSubBlockHierarchy<object>(sC, component, withTopNodes, nonConfigTopNodes, withITreeItemBlocks, onlyMainBlock);
        }

        private object SubBlockPortHierForestInterpreter(XmlNode node)
        {
            ISystemConfigurationComponent component = null;
            ISystemConfiguration sC = null;
            object[] o = sI.GetInterpretAllChildren(node);
            if (o.Length == 2)
            {
                component = o[0] as ISystemConfigurationComponent;
                sC = o[1] as ISystemConfiguration;
            }

            bool nonConfigTopNodes = GetBoolAttribute(node, "NonConfigTopNodes", false);
            bool withITreeItemBlocks = GetBoolAttribute(node, "WithITreeItemBlocks", false);
            bool withTopNodes = GetWithTopNodesAttribute(node, true);

            if (sC == null || component == null)
            {
                withTopNodes = false;
                nonConfigTopNodes = false;
                withITreeItemBlocks = false;
            }

            // The port flags default to true and, unlike the other flags, are not reset when the
            // component or configuration is missing.
            bool innerPorts = GetBoolAttribute(node, "InnerPorts", true);
            bool outerPorts = GetBoolAttribute(node, "OuterPorts", true);

            return ForestCreator.BlockSubBlockPortHierarchy<object>(sC, component, innerPorts, outerPorts, withTopNodes, nonConfigTopNodes, withITreeItemBlocks);
        }

        private object HWResourceForestInterpreter(XmlNode node)
        {
            bool includeAbstractRequirementTree = GetBoolAttribute(node, "IncludeAbstractRequirementTree", false);
            bool includeConcreteRequirementTree = GetBoolAttribute(node, "IncludeConcreteRequirementTree", false);

            // WithProviderTopNodes takes precedence and ignores the two Include flags.
            if (GetBoolAttribute(node, "WithProviderTopNodes", false))
            {
                return ForestCreator.HWResourceProviderHierarchy<object>(systemConfiguration);
            }
            else
            {
                return ForestCreator.HWResourceHierarchy<object>(includeAbstractRequirementTree, includeConcreteRequirementTree);

            }
        }

        private object HWRequirementsForestInterpreter(XmlNode node)
        {
            return new HWRequirementsForest<object>(null);
        }

        /// <summary>
        /// The configuration comes only from a child with Role="SystemConfiguration", not from the
        /// interpreter's field; without such a child, null is passed. ConnectedSignalPorts defaults
        /// to true, and the other two flags to false.
        /// </summary>
        private object HWPinSignalPortForestInterpreter(XmlNode node)
        {
            ISystemConfiguration sC = null;

            bool bridgedPins = SimpleInterpreter.GetBoolAttribute(node, "BridgedPins", false);
            bool pinToChannel = SimpleInterpreter.GetBoolAttribute(node, "ConnectedChannels", false);
            bool pinToSignalPort = SimpleInterpreter.GetBoolAttribute(node, "ConnectedSignalPorts", true);

            foreach (XmlNode child in node.ChildNodes)
            {
                object interpretedNode = SimpleInterpreter.Interpret(child);

                string role = SimpleInterpreter.GetRoleAttribute(child);

                if (role != null)
                {
                    if (role == "SystemConfiguration")
                    {
                        sC = interpretedNode as ISystemConfiguration;
                    }
                }
            }

            return new HWPinSignalPortForest<object>(sC)
                       {
                           HWPinBridgedPins = bridgedPins,
                           HWPinToChannel = pinToChannel,
                           HWPinToSignalPort = pinToSignalPort
                       };
        }

        private object INamedValueForestInterpreter(XmlNode node)
        {
            return new INamedValueForest<object>();
        }

        /// <summary>
        /// Needs exactly one child that is a system configuration. Both Include flags default to
        /// false.
        /// </summary>
        private object WorkingViewHierForestInterpreter(XmlNode node)
        {
            object[] o = sI.GetInterpretAllChildren(node);

            if (o.Length != 1)
            {
                return null;
            }

            ISystemConfiguration sC = o[0] as ISystemConfiguration;

            if (sC == null)
            {
                return null;
            }

            return new WorkingViewForest(sC)
                       {
                           IncludeContainedBlocks = GetBoolAttribute(node, "IncludeContainedBlocks", false),
                           IncludeContainedLinks = GetBoolAttribute(node, "IncludeContainedLinks", false)
                       };
        }

        private object ContainingWorkingViewForestInterpreter(XmlNode node)
        {
            return new ContainingWorkingViewForest<object>(systemConfiguration);
        }

        private object WorkingNodeHierForestInterpreter(XmlNode node)
        {
            return new IWorkingNodeForest<object>();
        }

        /// <summary>
        /// All three exclusion flags default to false.
        /// </summary>
        private object ParentForestInterpreter(XmlNode node)
        {
            return new ParentForest<object>
                       {
                           ExcludeISubBlock = GetBoolAttribute(node, "ExcludeISubBlock", false),
                           ExcludeInnerPorts = GetBoolAttribute(node, "ExcludeInnerPorts", false),
                           ExcludeOuterPorts = GetBoolAttribute(node, "ExcludeOuterPorts", false)
                       };
        }


        /// <summary>
        /// Needs exactly two children, the component and then the configuration. The forest is
        /// named from the element's Name.
        /// </summary>
        private object RemainBlocksForestInterpreter(XmlNode node)
        {                       
            object[] o = sI.GetInterpretAllChildren(node);
            if (o.Length != 2)
            {
                return null;
            }

            ISystemConfigurationComponent component = o[0] as ISystemConfigurationComponent;
            ISystemConfiguration sC = o[1] as ISystemConfiguration;

            if (sC == null || component == null)
            {
                return null;
            }

            return new RemainBlocksForest<object>(component, sC){ Name = sI.GetNameAttribute(node,null)};
         
        }

     
        private object MappingForestInterpreter(XmlNode node)
        {
            return ForestCreator.MappingHierarchy<object>(GetBoolAttribute(node, "IsConnectionToInnerPort", false));
        }

        /// <summary>
        /// All four direction flags default to false.
        /// </summary>
        private object ExternalCableHarnessForestInterpreter(XmlNode node)
        {
            return new ExternalCableHarnessForest<object>(systemConfiguration)
                       {
                           DeviceToDeviceDirection = GetBoolAttribute(node, "DeviceToDeviceDirection", false),
                           DeviceToHWDirection = GetBoolAttribute(node, "DeviceToHWDirection", false),
                           HWToDeviceDirection = GetBoolAttribute(node, "HWToDeviceDirection", false),
                           HWToHWDirection = GetBoolAttribute(node, "HWToHWDirection", false)
                       };
        }

        /// <summary>
        /// ChannelToPinDirection defaults to true.
        /// </summary>
        private object ChannelsPinsForestInterpreter(XmlNode node)
        {
            return new ChannelsPinsForest<object>(GetBoolAttribute(node, "ChannelToPinDirection", true));
        }

        /// <summary>
        /// The data model name is the Type attribute of the parent element, so this element must
        /// sit inside one that has Type; otherwise the result is null. Child properties that carry
        /// a Caption in their additional information are collected by caption, and the first read
        /// set becomes the object pool. When there are children, the collection is registered for
        /// that data model, and so is the pool if one was found. The return value is a new standard
        /// custom forest with no properties.
        /// </summary>
        private object CustomForestHierarchy(XmlNode node)
        {
           
            ExtendedDictionaryInjective<string, object> customProperties = new ExtendedDictionaryInjective<string, object>();
            
            string dataModelName = null;
            {
                dataModelName = GetTypeAttribute(node.ParentNode, null);
            }

            if (dataModelName == null || dataModelName.Length <= 0)
                return null;

            object[] o = sI.GetInterpretAllChildren(node);
            if (o.Length > 0)
            {
                IReadSet<object> objectPool = null;
                foreach (object obj in o)
                {
                    IProperty<object, object> p = obj as IProperty<object, object>;

                    if (p != null)
                    {
                        object cap = p.AdditionalInformation("Caption");

                        if (cap != null)
                        {
                            // The caption is cast directly, so a non-string Caption throws.
                            string s = (string)cap;

                            customProperties[s] = p;
                        }
                    }

                    if (objectPool == null)
                    {
                        objectPool = obj as IReadSet<object>;
                    }
                }
                DataModel.AddLevelledPropertyCollection(dataModelName, customProperties);
                if (objectPool != null)
                {
                    DataModel.AddLevelledPropertyReadSet(dataModelName, objectPool);
                }
            }

            DataModel pD = DataModel.GetDataModel(dataModelName);

        
            // When a saved file exists for the data model, it is searched for CustomConfiguration
            // (the root or a descendant), then CustomForests, then every descendant element whose
            // name equals the data model name. Each such element defines one custom forest.
            if ((pD != null) && SerializeHelper.FileExists(dataModelName))
            {
                XmlDocument xmlDoc = SerializeHelper.OpenXmlDocumentFromFile(dataModelName);
                if (xmlDoc != null)
                {
                    XmlNode rootNode = xmlDoc.DocumentElement;
                    XmlNode currentNode = null;
                    XmlNode forestsNode = null;
                    XmlNodeList forestNodes = null;

                    if (rootNode.Name == "CustomConfiguration")
                    {
                        currentNode = rootNode;
                    }
                    else
                    {
                        currentNode = rootNode.SelectSingleNode("descendant::CustomConfiguration");
                    }
                    if (currentNode != null)
                    {
                        forestsNode = currentNode.SelectSingleNode("descendant::CustomForests");
                        if ((forestsNode != null) && forestsNode.HasChildNodes)
                        {
                            // For example, data model "Signals" gives the XPath
                            // "descendant::Signals".
                            string selectionString = "descendant::" + dataModelName;
                            forestNodes = forestsNode.SelectNodes(selectionString);
                            if (forestNodes != null)
                            {
                                foreach (XmlNode fNode in forestNodes)
                                {
                                    string forestName = "";
                                    // A missing Name gives an empty forest name, and a missing or
                                    // unparsable CustomType keeps Standard.
                                    CustomForestType forestType = CustomForestType.Standard;
                                    if (fNode.Attributes != null)
                                    {
                                        XmlNode nameNode = fNode.Attributes.GetNamedItem("Name");
                                        if (nameNode != null)
                                        {
                                            forestName = nameNode.InnerText;
                                        }
                                        XmlNode typeNode = fNode.Attributes.GetNamedItem("CustomType");
                                        if (typeNode != null)
                                        {
                                            try
                                            {
                                                forestType = (CustomForestType)Enum.Parse(typeof(CustomForestType), typeNode.InnerText);
                                            }
                                            catch(ArgumentException)
                                            {
                                            }
                                        }
                                    }
                                    List<object> properties = new List<object>();
                                    // Property children are resolved by caption through
                                    // GetPropertyObjectByString. Unknown captions are skipped, so
                                    // the forest may get fewer levels than are listed.
                                    foreach (XmlNode xmlProperty in fNode.ChildNodes)
                                    {
                                        if (xmlProperty.Name == "Property")
                                        {
                                            object dataModelProperty = GetPropertyObjectByString(dataModelName, xmlProperty.InnerText);
                                            if (dataModelProperty != null)
                                            {
                                                properties.Add(dataModelProperty);
                                            }
                                        }
                                    }
                                    ILevelledForest<object> newLevelledForest = null;
                                    newLevelledForest = DataModel.CreateCustomForest(properties, dataModelName, forestType);
                                    // Forests that the factory returns as null are not registered.
                                    if (newLevelledForest != null)
                                    {
                                        pD.SetForest(forestName, newLevelledForest);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return DataModel.CreateCustomForest(new List<object>(), dataModelName, CustomForestType.Standard);
        }

        /// <summary>
        /// Looks the caption up in the collection registered for the data model. Returns null when
        /// the collection or the key is absent.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        private object GetPropertyObjectByString(string type, string s)
        {
            ExtendedDictionaryInjective<string, object> properties = DataModel.GetLevelledPropertyCollection(type);
            if ((properties != null) && properties.ContainsKey(s))
            {
                return properties[s];
            }
            return null;
        }        

        #endregion
        
        #region Specialforests
        /// <summary>
        /// Properties are added in child order. Each read-set child replaces the object pool, so
        /// the last one wins. The converter maps null values to the empty string and leaves others
        /// unchanged.
        /// </summary>
        private object PropertyLevelledForestReconvergeInterpreter(XmlNode node)
        {
            PropertyLevelledForestReconverge<object, object> retVal = new PropertyLevelledForestReconverge<object, object>();

            Set<object> level = new Set<object>();

            object[] children = sI.GetInterpretAllChildren(node);

            if (children.Length > 0)
            {
                foreach (object o in children)
                {
                    IProperty<object,object> p = o as IProperty<object, object>;


                    if (p != null)
                    {
                        retVal.AddProperty(p);
                    }

                    IReadSet<object> objectPool = o as IReadSet<object>;

                    if (objectPool != null)
                    {
                        retVal.ObjectPool = objectPool;
                    }
                }
            }


            retVal.Converter = delegate(object ob)
                                   {
                                       if (ob == null)
                                       {
                                           return "";
                                       }
                                       return ob;
                                   };
            return retVal;
        }

        /// <summary>
        /// Adds every child forest in order; children of other kinds are skipped.
        /// </summary>
        private object CombineForestCreatorInterpreter(XmlNode node)
        {
            object[] o = sI.GetInterpretAllChildren(node);

            if (o == null)
            {
                return null;
            }

            CombineForestsForest<object> newForest = new CombineForestsForest<object>();

            foreach (object obj in o)
            {
                IForest<object> forest = obj as IForest<object>;
                if (forest != null)
                {
                    newForest.AddForest(forest);
                }
            }

            return newForest;
        }

        #endregion

        #region Forestassociated interpreters

        /// <summary>
        /// Children without Role that are forests, and children with Role="Forest", set the forest;
        /// Role="FilterProperty" sets the filter. Later children overwrite earlier ones. Returns
        /// true only when both were found.
        /// </summary>
        private bool ExtractForestAndFilter(XmlNode node, out IForest<object> forest, out IProperty<object, bool> filter)
        {
            forest = null;
            filter = null;

            foreach (object obj in node.ChildNodes)
            {
                XmlNode child = obj as XmlNode;

                object retValue = sI.Interpret(child);

                string role;
                if (!HasAttribute(child, "Role", out role))
                {
                    IForest<object> childForest = retValue as IForest<object>;
                    if (childForest != null)
                    {
                        forest = childForest;
                    }
                    continue;
                }

                if (role == null)
                {
                    continue;
                }

                switch (role)
                {
                    case "Forest":
                        IForest<object> roleForest = retValue as IForest<object>;
                        if (roleForest != null)
                        {
                            forest = roleForest;
                        }
                        break;

                    case "FilterProperty":

                        IProperty<object, bool> boolFilter = retValue as IProperty<object, bool>;

                        // An object-valued filter is mapped to bool. Null or string values give
                        // FilterDefaultBoolValue (default true), and booleans are XORed with
                        // FilterInvert (default false). For example, with FilterInvert="true" a
                        // value of true filters as false.
                        if (boolFilter == null)
                        {
                            IProperty<object, object> prop = retValue as IProperty<object, object>;

                            if (prop != null)
                            {
                                ConcatProperties<object, object, bool> conv = new ConcatProperties<object, object, bool>();
                                conv.SetInnerProperty(prop);

                                conv.SetOuterFunction(MapToBoolFunctor(
                                    GetBoolAttribute(child, "FilterDefaultBoolValue", true),
                                    GetBoolAttribute(child, "FilterInvert", false)));

                                boolFilter = conv;
                            }
                        }

                        if (boolFilter != null)
                        {
                            filter = boolFilter;
                        }

                        break;
                }
            }

            return forest != null && filter != null;
        }

      
        #endregion
    }
}
