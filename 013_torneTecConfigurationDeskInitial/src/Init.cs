/*
 * Runs the common start-up of ConfigurationDesk solutions through Apply. It registers types,
 * copy/paste defaults, a column-schematic image property for the XML interpreter, menu license
 * checks, localization, optional menu logging and the type factories, and then calls the solution
 * initializer. The license part fills a dictionary keyed by (original menu text, static
 * environment) with the license each menu item needs, and hooks ExecutionLicenseAvailable into
 * GeneralMenuItem. Each execution looks up its item, falls back to per-environment default entries
 * and compares the result with HcsProviderLicenseHelper's current license. Shortfalls are reported
 * through that helper's LicenseMessage event, while adding items to menus is never restricted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Xml;

using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter;
using torneTec.Common.Foundation.BasicDataStructures.ITypeImpl;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.Misc;

using torneTec.Common.Foundation.FundamentalTypes;

using torneTec.Common.Foundation.GUIDataStructures.Misc;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.Common.Foundation.GUIDataStructures.CopyPasteHelper;

using torneTec.Common.LicenseSet;
using torneTec.Common.ServiceProvider;

using torneTec.Common.AssemblyLoader;
using torneTec.Common.TreeView;

using torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter;

namespace torneTec.ConfigurationDesk.Initialize
{
    public static class Init
    {
        /// <summary>
        /// Stores the last value under a tuple key built from the preceding values
        /// </summary>
        /// <param name="eD"></param>
        /// <param name="objs"></param>
        private static void AddValue(ExtendedDictionary<object, object> eD, params object[] objs)
        {
            // Every argument but the last forms the key and the last is the value: AddValue(eD, a,
            // b, "Error", img) stores img under the tuple (a, b, "Error"). At least one argument
            // is needed, since objs.Length - 1 indexes the value. A single argument is stored
            // under an empty tuple.
            NTuple<object> nTuple = new NTuple<object>();
            for (int i = 0; i < objs.Length - 1; i++)
            {
                nTuple.Add(objs[i]);
            }
            eD[nTuple] = objs[objs.Length - 1];
        }

        /// <summary>
        /// Sets values based on keys key0 and key1
        /// </summary>
        /// <param name="eD"></param>
        /// <param name="key0"></param>
        /// <param name="key1"></param>
        /// <param name="errorImage"></param>
        /// <param name="warningImage"></param>
        private static void AddSeverityValues(ExtendedDictionary<object, object> eD, object key0, object key1, Image errorImage, Image warningImage)
        {
            // Warning and Unresolved share warningImage, so three keys (key0, key1, severity) map
            // to two images.
            string error = "Error";
            string warning = "Warning";
            string unres = "Unresolved";

            AddValue(eD, key0, key1, error, errorImage);
            AddValue(eD, key0, key1, warning, warningImage);
            AddValue(eD, key0, key1, unres, warningImage);

        }

        /// <summary>
        /// Initialize Column Schematic
        /// </summary>
        private static void InitForColumnSchematic()
        {
            SimpleProperty<object, object> exactProperty = new SimpleProperty<object, object>();

            ExtendedDictionary<object, object> eD = new ExtendedDictionary<object, object>();
            // Both properties read the same dictionary eD, so values added to it are visible
            // through either one; exactProperty looks up the exact key only.
            exactProperty.GetterFunction = eD;
            /*  Hier wird der ValueTypeFunction Property gesetzt dass man nun
             *  exactProperty.ValueType abfragen kann und es den Wert ITypeServicePoint.imageType
             *  dann steht.
             * */
            exactProperty.SetValueTypeFunction(delegate { return ITypeServicePoint.imageType; });

            SimpleProperty<object, object> inheritingProperty = new SimpleProperty<object, object>();
            // inheritingProperty gets its own getter delegate instead of the dictionary; the
            // delegate only reads eD and never stores the values it falls back to.
            inheritingProperty.SetGetterFunction(
                delegate(object key)
                {
                    // Non-tuple keys get a plain lookup. A tuple key is looked up and, while the
                    // result is null, shortened by one element and tried again. A key (a, b,
                    // "Warning") with nothing stored tries lengths 3, 2, 1 and then the empty
                    // tuple, returning null only if all four miss. A stored null counts as
                    // missing.
                    NTuple<object> nTuple = key as NTuple<object>;
                    if (nTuple == null)
                    {
                        return eD[key];
                    }
                    while (true)
                    {
                        object value = eD[nTuple];
                        if (value != null)
                        {
                            return value;
                        }
                        int count = nTuple.Count;
                        if (count <= 0)
                        {
                            break;
                        }
                        // The count falls by one each pass, so the loop ends at the latest after
                        // the empty tuple is checked.
                        nTuple = new NTuple<object>(nTuple.ValueList, count - 1);
                    }
                    return null;
                }
            );

            // This sets the value type on inheritingProperty.
            inheritingProperty.SetValueTypeFunction(delegate { return ITypeServicePoint.imageType; });

            // The delegate runs when an interpreter is initialized, not now; it adds the standard
            // commands and the PinDirectionIconProp functor to that interpreter.
            Interpreter.AddInterpreterInitializer(
                delegate(SimpleInterpreter simpleInterpreter)
                {
                    new SimpleInterpreterCommands<object>(simpleInterpreter).AddCommands();

                    simpleInterpreter.AddInterpreterFunctor("PinDirectionIconProp", 
                        delegate(XmlNode node) 
                    {
                        // An XML node with Inherit="true" gets the falling-back property; a
                        // missing or false attribute gets exactProperty.
                        return (simpleInterpreter.GetBoolAttribute(node, "Inherit", false) ? (IProperty<object, object>) inheritingProperty : (IProperty<object, object>) exactProperty);
                    }
                    );
                }
            );
        }

        /// <summary>
        /// Common initialize for ConfigurationDesk solutions
        /// </summary>
        public static void Apply()
        {
            DSPerformanceTimer.Init("ConfigurationDesk");

            SimpleType.RegisterStandardTypes();

            torneTec.Common.Foundation.GUIDataStructures.Misc.ITypes.Register();
            CopyPasteHelper.InitCopyPasteDefault();

            InitForColumnSchematic();
            InitLicensing();

            LocalizationImpl.Initialize();
            LocalizationImpl.InterpretDefaultLocalization();

            // Menu timing is logged only when LogMenuItems.log already exists in the application's
            // start-up folder; without that file no functor is installed.
            if (UseLogFile("LogMenuItems"))
            {
                GeneralMenuItem.MenuItemExecutedFunctor = LogMenuExecution;
            }

            InitTypeFactory();

            // The solution-specific initializer runs last, after types, licensing, localization
            // and factories are in place.
            torneTec.ApplicationManagement.CfgDeskSolutionDefault.Initializer.Init();
        }

        /// <summary>
        /// Allows every menu item to be added to a menu
        /// </summary>
        /// <param name="tSI"></param>
        /// <returns></returns>
        private static bool AddToMenuLicenseAvailable(ToolStripItem tSI)
        {             
            // Returning true for every item means no item is kept out of a menu; licenses are
            // enforced only when an item is executed.
            return true;
        }

        /// <summary>
        /// Checks if Licences are available for the given menu item
        /// </summary>
        /// <param name="gMI"></param>
        /// <returns></returns>
        private static bool ExecutionLicenseAvailable(GeneralMenuItem gMI)
        {
            
            // OriginalText and StaticEnv form the lookup key; the displayed Text is only passed on
            // for the message.
            string originalText = gMI.OriginalText;
            string staticEnv = gMI.StaticEnv;
            string menuText = gMI.Text;
            
            return ExecutionLicenseAvailable(originalText, staticEnv, menuText);
        }

        /// <summary>
        /// Checks the Licensestatus and sends LicenseMessage messages if insufficient
        /// </summary>
        /// <param name="originalText"></param>
        /// <param name="staticEnv"></param>
        /// <param name="menuText"></param>
        /// <returns></returns>
        private static bool ExecutionLicenseAvailable(string originalText, string staticEnv, string menuText)
        {
            // Lookup order is the exact (text, staticEnv) pair, then the default entries for the
            // same staticEnv: Loader, Configuration, Implementation, ConfigurationImplementation.
            // It stops at the first result that is not Undefined, and unregistered pairs come back
            // as Undefined through the dictionary's default function. Example: an item with text
            // "X" in "AddTransferDataMenuItems" has no own entry. (Default Implementation License,
            // AddTransferDataMenuItems) is registered, so that item needs the Implementation
            // license.
            OneOfRequiredLicenses requiredLicense = OneOfRequiredLicenses.Undefined;

            // check item specific required license
            requiredLicense = s_OneOfLicensesDict[new Pair<string, string>(originalText, staticEnv)];

            // check if it's a menu of loader package which is default
            // check for predefined default parameters of Loader
            if (requiredLicense == OneOfRequiredLicenses.Undefined)
            {
                requiredLicense = s_OneOfLicensesDict[new Pair<string, string>(DEFAULTLICENSE_LOADER, staticEnv )];
                
            }
            
            // if the menu item is "Undefined" set the default license to Configuration license
            if (requiredLicense == OneOfRequiredLicenses.Undefined)
            {
                requiredLicense = s_OneOfLicensesDict[new Pair<string, string>( DEFAULTLICENSE_CONFIGURATION, staticEnv )];
            }

            // if the menu item is still "Undefined" set the default license to Implementation license
            if (requiredLicense == OneOfRequiredLicenses.Undefined)
            {
                requiredLicense = s_OneOfLicensesDict[new Pair<string, string>(DEFAULTLICENSE_IMPLEMENTATION, staticEnv)];
            }

            if (requiredLicense == OneOfRequiredLicenses.Undefined)
            {
                requiredLicense = s_OneOfLicensesDict[new Pair<string, string>(DEFAULTLICENSE_CONFIGURATIONIMPLEMENTATION, staticEnv)];
            }

            // The current license is queried on every execution rather than cached here.
            OneOfRequiredLicenses currentLicense = HcsProviderLicenseHelper.LicenseHelper.GetCurrentLicenseEnum();


            // Undefined and None allow execution, and Undefined also raises a warning message. The
            // other cases test bits of the current license's integer value: Configuration needs
            // bit 2, Implementation bit 4, ConfigurationImplementation either. A value that
            // matches no case, or fails its test, reaches the error message and false.
            switch (requiredLicense)
            {
                case OneOfRequiredLicenses.Undefined:
                   
                    // Unregistered items still run; the warning lets listeners see which menu text
                    // had no license entry.
                    HcsProviderLicenseHelper.LicenseHelper.SubmitMessage(requiredLicense, menuText);
                    return true;
                case OneOfRequiredLicenses.None:
                    return true;
                case OneOfRequiredLicenses.Implementation:
                    {
                        if ((int)CfgDeskLicense.Implementation == ((int)CfgDeskLicense.Implementation & (int)currentLicense))
                        {
                            return true;
                        }
                        break;
                    }
                case OneOfRequiredLicenses.Configuration:
                    // Equality after the mask checks that the bit is set: a current value of 6
                    // gives 6 & 2 = 2 and passes, while 4 gives 4 & 2 = 0 and fails.
                    if ((int)CfgDeskLicense.Configuration == ((int)CfgDeskLicense.Configuration & (int)currentLicense))
                    {
                        return true;
                    }
                    break;
                case OneOfRequiredLicenses.ConfigurationImplementation:
                    if ((int)CfgDeskLicense.Configuration == ((int)CfgDeskLicense.Configuration & (int)currentLicense))
                    {
                        return true;
                    }
                    if ((int)CfgDeskLicense.Implementation == ((int)CfgDeskLicense.Implementation & (int)currentLicense))
                    {
                        return true;
                    }
                    break;
            };

            // Reached only for a failed check; SubmitMessage picks the message kind that names the
            // missing license.
            HcsProviderLicenseHelper.LicenseHelper.SubmitMessage(requiredLicense, menuText);
            return false;
        }

        /// <summary>
        /// contains a list of all menu items and the banning licensing package
        /// </summary>
        private static ExtendedDictionary<Pair<string, string>, OneOfRequiredLicenses> s_OneOfLicensesDict = null;

        // Give scpedific information about default licenses that are not initialized 
        private static readonly string DEFAULTLICENSE_LOADER = "Default Loader License";
        /// <summary>
        /// Paired with a staticEnv, each of these texts forms a key for every item of that
        /// environment lacking an entry of its own; only ExecutionLicenseAvailable looks them up.
        /// </summary>
        private static readonly string DEFAULTLICENSE_CONFIGURATION = "Default Configuration License";
        private static readonly string DEFAULTLICENSE_IMPLEMENTATION = "Default Implementation License";
        private static readonly string DEFAULTLICENSE_CONFIGURATIONIMPLEMENTATION = "Default ConfigurationImplementation License";

        /// <summary>
        /// Takes text, staticEnv pair and saves then in
        /// a dictionary
        /// </summary>
        private static void LoaderVersion(string originalText, string staticEnv)
        {
            // A Loader entry maps to None, meaning the item runs without any license check.
            s_OneOfLicensesDict[new Pair<string, string>(originalText, staticEnv)] = OneOfRequiredLicenses.None;
        }

        private static void ImplementationVersion(string originalText, string staticEnv)
        {
            // Each registration assigns through the indexer, so registering the same pair again
            // replaces the earlier license.
            s_OneOfLicensesDict[new Pair<string, string>(originalText, staticEnv)] = OneOfRequiredLicenses.Implementation;
        }

        private static void ConfigurationVersion(string originalText, string staticEnv)
        {
            s_OneOfLicensesDict[new Pair<string, string>(originalText, staticEnv)] = OneOfRequiredLicenses.Configuration;
        }

        private static void ImplementationOrConfigurationVersion(string originalText, string staticEnv)
        {
            // ConfigurationImplementation lets either license run the item.
            s_OneOfLicensesDict[new Pair<string, string>(originalText, staticEnv)] = OneOfRequiredLicenses.ConfigurationImplementation;
        }

        /// <summary>
        /// Initialize the licences
        /// </summary>
        private static void InitLicensing()
        {
            // MenuHelper receives the always-true check and GeneralMenuItem receives the
            // table-based check ExecutionLicenseAvailable.
            MenuHelper.LicenseAvailableFunctor = AddToMenuLicenseAvailable;
            GeneralMenuItem.LicenseAvailableFunctor = ExecutionLicenseAvailable;

            // Initially every Menuoption is undefined
            s_OneOfLicensesDict = new ExtendedDictionary<Pair<string, string>, OneOfRequiredLicenses>();
            // The default function makes a lookup of any unregistered pair return Undefined, which
            // drives the fallback chain in ExecutionLicenseAvailable.
            s_OneOfLicensesDict.SetDefaultFunction( delegate(Pair<string, string> pair ) 
                { return OneOfRequiredLicenses.Undefined; }
            );

            LoaderVersion("Collapse", "torneTec.Common.TreeView");
            LoaderVersion("Collapse", "ControllerBase");
            LoaderVersion("Copy", "AddCopyMenuItem");
            LoaderVersion("DecreaseHeight", "WorkingAreaController.AddFitToHeightMenusItems");
            LoaderVersion("DecreaseWidth", "WorkingAreaController.AddFitToWidthMenusItems");
            LoaderVersion("DefaultHeight", "WorkingAreaController.AddFitToHeightMenusItems");
            LoaderVersion("Expand", "ControllerBase");
            LoaderVersion("Expand", "torneTec.Common.TreeView");
            LoaderVersion("FitToHeight", "WorkingAreaController.AddFitToHeightMenusItems");
            LoaderVersion("FitToWidth", "WorkingAreaController");
            LoaderVersion("FitToWidthMode", "WorkingAreaController.AddFitToWidthMenusItems");
            LoaderVersion("IncreaseHeight", "WorkingAreaController.AddFitToHeightMenusItems");
            LoaderVersion("IncreaseWidth", "WorkingAreaController.AddFitToWidthMenusItems");

                   
            // Entries using DEFAULTLICENSE_IMPLEMENTATION as text set the license for every item
            // of that staticEnv that has no entry of its own.
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddCreateChildTopologyElementSubMenu");
            ImplementationVersion("AddConnected", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger.AddConnectedItemsMenuItem");
            ImplementationVersion("AddToWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("AddWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("Align Blocks Mode", "ColumnSchematicAlignBlocksMode");
            ImplementationVersion("AllConstructedBlocks", "AddGenerateModelMenuItems");
            ImplementationVersion("Analyze Model Interfaces", "ModelController");
            ImplementationVersion("Appearances", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceSubMenu");
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "HCSAccess.AddMenuItemsForForest");
            ImplementationVersion("AssignHardwareAutomatically", "AddAssignHardwareAutomaticallyMenuItem");
            ImplementationVersion("CalculateCableHarness", "AddCalculateCableHarnessMenuItems");
            ImplementationVersion("ClearWorkingView", "HCSAccess.AddClearWorkingViewMenuItem");
            ImplementationVersion("CollapseAllBlocks", "WorkingAreaController.AddExpandBlocksMenuItems");
            ImplementationVersion("Connected Pins", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.SignalChainMenuItems.AddSetSignalChainForestMenuItems");
            ImplementationVersion("Create suitable model port", "");
            ImplementationVersion("CreateChild", "AddCreateChildTopologyElementSubMenu");
            ImplementationVersion("CreateLink", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("Default", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems");
            ImplementationVersion("DeleteFromTopology", "AddDeleteFromTopologyMenuItem");
            ImplementationVersion("Edit Model Initialization Command...", "ModelController");
            ImplementationVersion("ExpandAllBlocks", "WorkingAreaController.AddExpandBlocksMenuItems");
            ImplementationVersion("ExportModel", "AddGenerateModelSubMenu");
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddExtendSignalChainSubMenu");
            ImplementationVersion("ExtendSignalChain: ", "AddExtendSignalChainMenuItems");
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddExtendSignalChainMenuItems");
            ImplementationVersion("Fill Down", "CommonTreeView");
            ImplementationVersion("HardwareAssignment", "AddHardwareAssignmentSubMenu");
            ImplementationVersion("Has Connected", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems");
            ImplementationVersion("Has Unconnected", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems");
            ImplementationVersion("Incremental Align Mode", "ColumnSchematicIncrementalAlignMode");
            ImplementationVersion("Keep Layout Mode", "ColumnSchematicKeepLayoutMode");
            ImplementationVersion("ManageWorkingViews", "WorkingViewController");
            ImplementationVersion("ManageWorkingViewsInNewWindow", "WorkingViewController");
            ImplementationVersion("MoveBefore", "HCSAccess.AddPasteToTopologyMenuItem");
            ImplementationVersion("MoveTo", "HCSAccess.AddPasteToTopologyMenuItem");
            ImplementationVersion("No Hierarchy", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.SignalChainMenuItems.AddSetSignalChainForestMenuItems");
            ImplementationVersion("NoHighlight", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems");
            ImplementationVersion("Open", "ConfigurationManager.WindowManager");
            ImplementationVersion("Open in new Window", "ConfigurationManager.WindowManager");
            ImplementationVersion("Open Model Interface", "ConfigurationManager.WindowManager");
            ImplementationVersion("Open Model Interface in new Window", "ConfigurationManager.WindowManager");
            ImplementationVersion("Open Physical Interface", "ConfigurationManager.WindowManager");
            ImplementationVersion("Open Physical Interface in new Window", "ConfigurationManager.WindowManager");
            ImplementationVersion("PasteBefore", "HCSAccess.AddPasteToTopologyMenuItem");
            ImplementationVersion("PasteTo", "HCSAccess.AddPasteToTopologyMenuItem");
            ImplementationVersion("PasteToWorkingView", "HCSAccess.AddPasteIntoWorkingViewMenuItem");
            ImplementationVersion("PasteToWorkingView", "WorkingAreaController.AddPasteIntoWorkingViewMenuItem");
            ImplementationVersion("PluginInstalled", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems");
            ImplementationVersion("Push Blocks Up Mode", "ColumnSchematicPushBlocksUpMode");
            ImplementationVersion("Refresh", "CommonTreeView");
            ImplementationVersion("Relayout Now", "ColumnSchematicAlignRelayoutnow");
            ImplementationVersion("ReleaseHardwareAssignment", "AddReleaseHardwareAssignmentMenuItem");
            ImplementationVersion("RemoveFromWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("RemoveWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("Rename", "WorkingViewController");
            ImplementationVersion("RestorePorts", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("Select all blocks", "WorkingAreaController.AddSelectAllBlocksMenuItem");
            ImplementationVersion("SelectConnected", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger.AddSelectFanMenuItem");
            ImplementationVersion("SelectedBlocks", "AddGenerateModelMenuItems");
            ImplementationVersion("ShowInNewTableWindow", "WorkingAreaController.AddShowInTableMenuItems");
            ImplementationVersion("ShowInTableWindow", "WorkingAreaController.AddShowInTableMenuItems");
            ImplementationVersion("ShowModelPortBlock", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationVersion("ShowWorkingView", "WorkingViewController");
            ImplementationVersion("SignalChainPortFilters", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.SignalChainMenuItems.AddSetSignalChainForestSubMenu");
            ImplementationVersion("Store into new WorkingView", "WorkingAreaController.AddStoreIntoNewWorkingViewMenuItem");
            ImplementationVersion("TemporaryWorkingView", "AddTemporaryWorkingViewOperationsSubMenu");
            ImplementationVersion("TransferData", "AddTransferDataSubMenu");
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddTransferDataMenuItems");
            ImplementationVersion("Unconnected Pins", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.SignalChainMenuItems.AddSetSignalChainForestMenuItems");
            ImplementationVersion("Visualize", "WorkingAreaController.ContextMenu");
            ImplementationVersion("Warnings", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems");
            ImplementationVersion("WorkingViewOpenInNewWindow", "WorkingViewController");
            ImplementationVersion("Zoom", "WorkingAreaController.AddZoomMenu");

            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddCreateMultipleChildsTopologyElementSubMenu");
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddPasteMultipleToTopologyMenuItem");
            ImplementationVersion(DEFAULTLICENSE_IMPLEMENTATION, "AddPasteMultipleBeforeTopologyMenuItem");

            ImplementationVersion("Strong Align Blocks Mode", "ColumnSchematicStrongAlignBlocksMode");
            // The text "Default" is also registered for the appearance-menu staticEnv above; the
            // staticEnv keeps the two keys apart.
            ImplementationVersion("Default", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.SignalChainMenuItems.AddSetSignalChainForestMenuItems");

            // These items require the Configuration license, bit 2 of the current license value.
            ConfigurationVersion("&Refresh", "Channellist");
            ConfigurationVersion("&Show in HWResources Browser", "Channellist");
            ConfigurationVersion("Show Selected Channels Only", "Channellist");
            ConfigurationVersion("ShowConfigureDialog", "torneTec.ConfigurationDesk.PropertiesMenuItem.PsscApplication");

            // These items run with either the Configuration or the Implementation license.
            ImplementationOrConfigurationVersion("DeleteFromApplication", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger");
            ImplementationOrConfigurationVersion("Apply Original Order", "CommonTreeView");
            ImplementationOrConfigurationVersion("ShowPropertiesDialog", "HCSAccess.AddConfigureMenuItem");

        }

        private static bool UseLogFile(string name)
        {
            // The log file is StartupPath\<name>.log; only its existence is checked, and its
            // content is not read.
            return (new System.IO.FileInfo(Application.StartupPath + "\\" + name + ".log")).Exists;
        }

        private static System.IO.StreamWriter OpenLogFile(string name)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(Application.StartupPath + "\\" + name + ".log");
            // AppendText creates the file if needed and appends otherwise; the caller owns the
            // writer and must close it.
            return fi.AppendText();
        }

        private static void LogMenuExecution(GeneralMenuItem gMI, TimeSpan tS)
        {
            // The file is opened and closed for every executed item. Each call writes one line
            // with the current time, original text, static and dynamic environment, displayed text
            // and elapsed time.
            System.IO.StreamWriter sw = OpenLogFile("LogMenuItems");
            sw.WriteLine("({0}) 'text=\"{1}\" staticEnv=\"{2}\" dynEnv=\"{3}\" ({4})': {5}", DateTime.Now.ToString(), gMI.OriginalText, gMI.StaticEnv, gMI.DynamicEnv, gMI.Text, tS.ToString());
            sw.Close();
        }

        private static void InitTypeFactory()
        {
            // Plain and extended factory requests both resolve to the one shared
            // AssemblyLoaderTypeFactory.Instance.
            TypeFactories.SetFactory(SetFactory);
            TypeFactories.SetExtendedFactory(SetFactory);
        }

        private static IExtendedTypeFactory SetFactory()
        {
            return AssemblyLoaderTypeFactory.Instance;
        }


    }
}
