/*
 * Registers the context-menu element handlers. Each handler creates an empty list through GetMenu,
 * asks SystemConfigurationChangerMenuItems to add items to it, and returns the list. Selections
 * come from named standard read or change sets in DataModel. Without a name attribute, they come
 * from the "sender" variable that ContextMenuFromEventArgsFunctorInterpreter defines before
 * interpreting the menu node.
 */
using System.Collections.Generic;
using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.ReadSet;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.SignalChain;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter
{
    partial class Interpreter
    {
        private void AddMenuInterpreter()
        {
            sI.AddInterpreterFunctor("ConfigureMenuItem", AddConfigureMenuItemInterpreter);
            sI.AddInterpreterFunctor("TopologyEditMenuItems", AddTopologyEditMenuItemsInterpreter);
            sI.AddInterpreterFunctor("DeleteItemsMenuItem", AddDeleteItemsMenuItemInterpreter);
            sI.AddInterpreterFunctor("PasteToTopologyMenuItem", AddPasteToTopologyMenuItemInterpreter);
            sI.AddInterpreterFunctor("MoveToTopologyMenuItem", AddMoveToTopologyMenuItemInterpreter);
            sI.AddInterpreterFunctor("AssignHWMenuItems", AddAssignHWMenuItemsInterpreter);
            sI.AddInterpreterFunctor("ShowModelPortBlockMenuItem", AddShowModelPortBlockMenuItemInterpreter);
            sI.AddInterpreterFunctor("SelectFanMenuItem", AddSelectFanMenuItemInterpreter);
            sI.AddInterpreterFunctor("ExtendSignalChainMenuItems", AddExtendSignalChainMenuItems);
            sI.AddInterpreterFunctor("TransferDataMenuItems", AddTransferDataMenuItems);
            sI.AddInterpreterFunctor("TransferDataSubMenu", AddTransferDataSubMenu);
            sI.AddInterpreterFunctor("GenerateModelMenuItems", AddGenerateModelMenuItems);
            sI.AddInterpreterFunctor("GenerateModelSubMenu", AddGenerateModelSubMenu);
            sI.AddInterpreterFunctor("CopyMenuItem", AddCopyMenuItem);
            sI.AddInterpreterFunctor("TemporaryWorkingViewOperationsSubMenu", AddTemporaryWorkingViewOperationsSubMenu);
            sI.AddInterpreterFunctor("ClearWorkingViewMenuItem", AddClearWorkingViewMenuItem);
            sI.AddInterpreterFunctor("HighlightMenuItem", AddHighlightMenuItem);
            sI.AddInterpreterFunctor("AnalyzeModelMenuItem", AddAnalyzeModelMenuItem);
            sI.AddInterpreterFunctor("OpenCmdMenuItem", AddOpenCmdMenuItem);
            sI.AddInterpreterFunctor("CreateWorkingViewMenuItem", AddCreateWorkingViewMenuItem);
            sI.AddInterpreterFunctor("RemoveWorkingViewMenuItem", AddRemoveWorkingViewMenuItem);
            sI.AddInterpreterFunctor("HWAssignmentSubMenuItems", AddHWAssignmentSubMenuItem);

        }

        /// <summary>
        /// Reads the "sender" variable from the current scope; a context-menu functor sets it when
        /// it runs.
        /// </summary>
        public object GetSender()
        {
            return sI.CurrentScope.Contents("sender");
        }

        /// <summary>
        /// The event arguments stored in scope by the same functor, or null if the variable holds
        /// another type.
        /// </summary>
        public ViewControllerEventArgs GetEventArgs()
        {
            return sI.CurrentScope.Contents(("ViewControllerEventArgs")) as ViewControllerEventArgs;
        }

        /// <summary>
        /// Precedence: ReadSetName, then TimedReadSetName, then the sender's own selection. In the
        /// last case the sender must implement ISelectionProvider&lt;object&gt;.
        /// </summary>
        public IReadSet<object> GetReadSelection(XmlNode node)
        {
            string readSetName = GetStringAttribute(node, "ReadSetName", null);

            if (readSetName != null)
            {
                return DataModel.StandardReadSet(readSetName);
            }

            string timedReadSetName = GetStringAttribute(node, "TimedReadSetName", null);
            if (timedReadSetName != null)
            {
                return DataModel.StandardTimedReadSet(timedReadSetName);
            }

            ISelectionProvider<object> selectionProvider = GetSender() as ISelectionProvider<object>;
            return selectionProvider.SelectionReadSet;
        }

        /// <summary>
        /// The set is resolved once, at interpretation, and the functor returns that same set on
        /// every call.
        /// </summary>
        public Functor<IReadSet<object>> GetReadSelectionFunctor(XmlNode node)
        {
            IReadSet<object> rS = GetReadSelection(node);

            return delegate
                       {
                           return rS;
                       };
        }

        /// <summary>
        /// Same as GetReadSelectionFunctor, but typed as a sequence for menu helpers that take one.
        /// </summary>
        public Functor<IEnumerable<object>> GetReadSelectionFunctor1(XmlNode node)
        {
            IReadSet<object> rS = GetReadSelection(node);

            return delegate
                       {
                           return rS;
                       };
        }

        /// <summary>
        /// Change-set counterpart of GetReadSelection, using ChangeSetName and TimedChangeSetName.
        /// </summary>
        public IChangeSet<object> GetChangeSelection(XmlNode node)
        {
            string changeSetName = GetStringAttribute(node, "ChangeSetName", null);

            if (changeSetName != null)
            {
                return DataModel.StandardChangeSet(changeSetName);
            }

            string timedChangeSetName = GetStringAttribute(node, "TimedChangeSetName", null);
            if (timedChangeSetName != null)
            {
                return DataModel.StandardTimedChangeSet(timedChangeSetName);
            }

            ISelectionProvider<object> selectionProvider = GetSender() as ISelectionProvider<object>;
            return selectionProvider.SelectionChangeSet;
        }

        /// <summary>
        /// Resolved once at interpretation, like GetReadSelectionFunctor.
        /// </summary>
        public Functor<IChangeSet<object>> GetChangeSelectionFunctor(XmlNode node)
        {
            IChangeSet<object> rS = GetChangeSelection(node);

            return delegate
                       {
                           return rS;
                       };
        }

        /// <summary>
        /// TemporaryWorkingView="true" gives the temporary working view; otherwise the result is
        /// null.
        /// </summary>
        public IArrangement GetWorkingView(XmlNode node)
        {
            IArrangement workingView = null;

            if (GetBoolAttribute(node, "TemporaryWorkingView", false))
            {
                workingView = SystemConfigurationChanger.GetTemporaryWorkingView();
            }

            return workingView;
        }

        /// <summary>
        /// Returns defaultValue; the node is not consulted.
        /// </summary>
        public string GetDynEnv(XmlNode node, string defaultValue)
        {
            return defaultValue;
        }

        /// <summary>
        /// A fresh empty list for each handler; the menu helpers append items into it.
        /// </summary>
        public object GetMenu(XmlNode node)
        {
            return new System.Collections.Generic.List<object>();
        }


        private object AddConfigureMenuItemInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddConfigureMenuItem(retVal, "AddConfigureMenuItemInterpreter", GetReadSelection(node));

            return retVal;
        }

        /// <summary>
        /// BuilderType defaults to "ComponentType", which needs a recognised ComponentType
        /// attribute or the handler returns null. "WorkingViewBuilder" uses the arrangement
        /// builder. Any other value leaves the builder null and keeps the fixed label.
        /// CreateMultiple and ConfirmDelete default to true, HelpContext to -1 and HelpFile to
        /// empty.
        /// </summary>
        private object AddTopologyEditMenuItemsInterpreter(XmlNode node)
        {
            ITopologyBuilder builder = null;

            string builderType = GetStringAttribute(node, "BuilderType", "ComponentType");

            string dynEnv = "AddTopologyEditMenuItemsInterpreter.";
            int helpContext = 0;
            string helpFileName = string.Empty;
            bool confirmDelete = GetBoolAttribute(node, "ConfirmDelete", true);
            bool allowMultiple = false;

            if(GetBoolAttribute(node, "CreateMultiple", true))
            {
                allowMultiple = true;
            }

            helpContext = GetIntAttribute(node, "HelpContext", -1);
            helpFileName = GetStringAttribute(node, "HelpFile", string.Empty);

            if (builderType != null)
            {
                switch (builderType)
                {
                    case "ComponentType":
                        {
                            ComponentType cT = ComponentType.Device;

                            if (!GetComponentTypeAttribute(node, ref cT, "ComponentType"))
                            {
                                return null;
                            }

                            builder = systemConfiguration.GetTopologyBuilder(cT);

                            if (builder != null)
                            {
                                // The label becomes the builder's runtime type name.
                                dynEnv = builder.GetType().Name;
                            }
                        }
                        break;
                    case "WorkingViewBuilder":
                        {
                            builder = systemConfiguration.ArrangementBuilder;
                            dynEnv = builder.GetType().Name;
                        }
                        break;
                }
            }
           

            object menu = GetMenu(node);

            Functor<ITopologyElement, ITopologyElement> func = SystemConfigurationChangerMenuItems.DefaultTopologyElementParent;

            SystemConfigurationChangerMenuItems
                .AddTopologyEditMenuItems(menu, dynEnv, builder, GetReadSelectionFunctor(node), func, allowMultiple, helpContext, helpFileName, confirmDelete);

            return menu;
        }

        private object AddDeleteItemsMenuItemInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .DeleteItemsMenuItem(retVal, "AddDeleteItemsMenuItemInterpreter", GetReadSelectionFunctor1(node), delegate
                                                                                                                      {
                                                                                                                          return
                                                                                                                              systemConfiguration;
                                                                                                                      });

            return retVal;
        }

        private object AddPasteToTopologyMenuItemInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);
            ComponentType cT = ComponentType.Device;

            // Without a recognised ComponentType, the empty list is returned instead of null; the
            // move handler below behaves the same way.
            if (!GetComponentTypeAttribute(node, ref cT, "ComponentType"))
            {
                return retVal;
            }

            ITopologyBuilder builder = systemConfiguration.GetTopologyBuilder(cT);

            SystemConfigurationChangerMenuItems
                .AddPasteToTopologyMenuItem(retVal, "AddPasteToTopologyMenuItemInterpreter", builder, GetReadSelection(node));

            return retVal;
        }

        private object AddMoveToTopologyMenuItemInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);
            ComponentType cT = ComponentType.Device;

            if (!GetComponentTypeAttribute(node, ref cT, "ComponentType"))
            {
                return retVal;
            }

            ITopologyBuilder builder = systemConfiguration.GetTopologyBuilder(cT);

            SystemConfigurationChangerMenuItems
                .AddMoveToTopologyMenuItem(retVal, "AddMoveToTopologyMenuItemInterpreter", builder, GetReadSelection(node));

            return retVal;
        }

        /// <summary>
        /// ReleaseHardwareAssignmentMenuItem and AssignHardwareAutomaticallyMenuItem each add their
        /// item and suppress the fallback. With neither set, BoardAssignment (default true) chooses
        /// between the assignment items and the automatic-assignment items. An element with no
        /// attributes, for example, gets only AddAssignHWMenuItems.
        /// </summary>
        private object AddAssignHWMenuItemsInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);

            bool mark = false;

            if (GetBoolAttribute(node, "ReleaseHardwareAssignmentMenuItem", false))
            {
                mark = true;

                SystemConfigurationChangerMenuItems
                    .AddReleaseHardwareAssignmentMenuItem(retVal, "AddAssignHWAutoMenuItemsInterpreter", delegate
                    { return systemConfiguration; }
                    , GetReadSelectionFunctor(node), false);
            }

            if (GetBoolAttribute(node, "AssignHardwareAutomaticallyMenuItem", false))
            {
                mark = true;

                SystemConfigurationChangerMenuItems
                    .AddAssignHardwareAutomaticallyMenuItem(retVal, "AddAssignHWAutoMenuItemsInterpreter", delegate
                    { return systemConfiguration; }
                    , GetReadSelectionFunctor(node), false);
            }

            if (!mark)
            {
                if (GetBoolAttribute(node, "BoardAssignment", true))
                {
                    SystemConfigurationChangerMenuItems
                        .AddAssignHWMenuItems(retVal, "AddAssignHWAutoMenuItemsInterpreter", delegate
                {return systemConfiguration;}
                , GetReadSelectionFunctor(node));
                }
                else
                {
                    SystemConfigurationChangerMenuItems
                        .AddAssignHWAutoMenuItems(retVal, "AddAssignHWAutoMenuItemsInterpreter", delegate
                                                                                                 {
                                                                                                     return systemConfiguration;
                                                                                                 }
                                                                 , GetReadSelectionFunctor(node), false);
                }
            }

            return retVal;
        }

        private object AddShowModelPortBlockMenuItemInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddShowModelPortBlockMenuItem(retVal, "AddShowModelPortBlockMenuItemInterpreter", GetReadSelectionFunctor1(node), delegate
                                                                                                                                  {
                                                                                                                                      return
                                                                                                                                          systemConfiguration;
                                                                                                                                  });

            return retVal;
        }

        private object AddSelectFanMenuItemInterpreter(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddSelectFanMenuItem(retVal, "AddSelectFanMenuItemInterpreter", GetReadSelectionFunctor(node),
                                      GetChangeSelectionFunctor(node));

            return retVal;
        }

        private object AddExtendSignalChainMenuItems(XmlNode node)
        {
            object retVal = GetMenu(node);

            IArrangement workingView = GetWorkingView(node);

            // AddOrigins defaults to false. The working view is null unless TemporaryWorkingView
            // is set.
            bool addOrigin = GetBoolAttribute(node, "AddOrigins", false);

            SystemConfigurationChangerMenuItems
                .AddExtendSignalChainMenuItems(retVal, "AddExtendSignalChainMenuItems"
                                               , GetReadSelection(node)
                                               , workingView, systemConfiguration, null, addOrigin);

            return retVal;
        }

        private object AddTransferDataMenuItems(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddTransferDataMenuItems(retVal, "AddTransferDataMenuItems", GetReadSelection(node), systemConfiguration);

            return retVal;
        }

        private object AddTransferDataSubMenu(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddTransferDataSubMenu(retVal, "AddTransferDataSubMenu", GetReadSelection(node), systemConfiguration);

            return retVal;
        }

        private object AddGenerateModelMenuItems(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddGenerateModelMenuItems(retVal, "AddGenerateModelMenuItems", GetReadSelection(node), systemConfiguration);

            return retVal;
        }

        private object AddGenerateModelSubMenu(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems
                .AddGenerateModelSubMenu(retVal, "AddGenerateModelSubMenu", GetReadSelection(node), systemConfiguration);

            return retVal;
        }

        private object AddCopyMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            // The sender object itself is handed to the copy item.
            object sender = GetSender();

            SystemConfigurationChangerMenuItems
                .AddCopyMenuItem(retVal, "AddCopyMenuItem", sender);

            return retVal;
        }

        /// <summary>
        /// Needs both scope variables, so it works only while a context-menu functor interprets the
        /// node.
        /// </summary>
        private object AddTemporaryWorkingViewOperationsSubMenu(XmlNode node)
        {
            object sender = GetSender();

            ViewControllerEventArgs eA = GetEventArgs();

            object retVal = GetMenu(node);

            IArrangement workingView = GetWorkingView(node);

            SystemConfigurationChangerMenuItems.AddTemporaryWorkingViewOperationsSubMenu(retVal, GetDynEnv(node, "AddTemporaryWorkingViewOperationsSubMenu"), sender, eA, workingView, GetReadSelection(node), systemConfiguration);

            return retVal;
        }

        private object AddClearWorkingViewMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            IArrangement workingView = GetWorkingView(node);

            SystemConfigurationChangerMenuItems.AddClearWorkingViewMenuItem(retVal, GetDynEnv(node, "AddClearWorkingViewMenuItem"),
                workingView
                );

            return retVal;
        }

        /// <summary>
        /// Reads no attributes. The highlighting provider runs at call time: it takes the standard
        /// "default" read set and collects its fan cone into a new set. The change set is the timed
        /// "default" set, and the selection handler and storage exclusion are passed as null.
        /// </summary>
        private object AddHighlightMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            string dynEnv = GetDynEnv(node, "AddHighlightMenuItem");

            IChangeSet<object> changeSet = null;
            VoidFunctor<IEnumerable<object>> selectionHandler = null;
            Functor<IEnumerable<object>> selectionHighlightingProvider = null;
            System.Collections.Generic.ICollection<string> storageExclusion = null;
                
            if(selectionHighlightingProvider == null)
            {
                selectionHighlightingProvider = delegate
                {
                    IReadSet<object> rS = DataModel.StandardReadSet("default");
                    Set<object> totalSet = new Set<object>();

                    SystemConfigurationChangerMenuItems.AddFanConeToSelection(rS, totalSet); 

                    return totalSet;
                };
            }
            if (selectionHighlightingProvider == null)
            {
                return retVal;
            }

            if(changeSet == null)
            {
                changeSet = DataModel.StandardTimedChangeSet("default");
            }

            SystemConfigurationChangerMenuItems
                .AddHighlightMenuItem(retVal, dynEnv, changeSet, selectionHandler, selectionHighlightingProvider, storageExclusion);

            return retVal;
        }

        private object AddAnalyzeModelMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems.AddAnalyzeModelMenuItem(retVal, GetReadSelectionFunctor1(node));

            return retVal;
        }

        private object AddOpenCmdMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems.AddOpenCmdMenuItem(retVal, GetReadSelectionFunctor1(node));

            return retVal;
        }


        /// <summary>
        /// The configuration is supplied lazily through a delegate, and the second delegate yields
        /// an empty string.
        /// </summary>
        private object AddCreateWorkingViewMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems.AddCreateWorkingViewMenuItem(retVal, "WorkingViewController", delegate
                                                                                                              {
                                                                                                                  return systemConfiguration;
                                                                                                              }, delegate
                                                                                                                     {
                                                                                                                         return
                                                                                                                             "";
                                                                                                                     });

            return retVal;
        }

        private object AddRemoveWorkingViewMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);

            SystemConfigurationChangerMenuItems.AddRemoveWorkingViewMenuItem(retVal, "WorkingViewController", delegate
                                                                                                              {
                                                                                                                  return systemConfiguration;
                                                                                                              },

                                                                             GetReadSelectionFunctor(node));

            return retVal;
        }

        private object AddHWAssignmentSubMenuItem(XmlNode node)
        {
            object retVal = GetMenu(node);


            // Uses the fixed label "WorkingAreaController.ContextMenu". The selection is resolved
            // at interpretation, and the configuration lazily.
            SystemConfigurationChangerMenuItems.AddHardwareAssignmentSubMenu(retVal,
                                                                             "WorkingAreaController.ContextMenu",
                                                                             delegate
                                                                                 {
                                                                                     return systemConfiguration;
                                                                                 }
                                                                             , GetReadSelectionFunctor(node));



            return retVal;
        }
    }
}
