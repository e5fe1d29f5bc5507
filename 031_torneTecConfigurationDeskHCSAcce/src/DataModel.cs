namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Timers;
    using System.Windows.Forms;
    using System.Xml;
    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
    using torneTec.Common.Foundation.BasicDataStructureInterfaces;
    using torneTec.Common.Foundation.BasicDataStructures.Containers;
    using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
    using torneTec.Common.Foundation.BasicDataStructures.LevelledForest;
    using torneTec.Common.Foundation.BasicDataStructures.ReadSet;
    using torneTec.Common.Foundation.FundamentalTypes;
    using torneTec.Common.Foundation.GraphAlgorithms;
    using torneTec.Common.Foundation.GUIDataStructures.Controls;
    using torneTec.Common.Foundation.GUIInterfaces;
    using torneTec.HostCoreServer;
    using torneTec.HostCoreServer.SystemConfiguration;


    /// <summary>
    /// Data model class providing access to all relevant information that should be drawn in views. All accessible information through the data model can
    /// us easily be added to a view.
    /// <para>It is designed as a singleton class.</para>
    /// </summary>
    /// <exclude/>
    /// <remarks>
    /// <para>The data model stores always all unanonymous information of the created 
    /// objects to have a better access to this values for setting up forests and or property viewers.</para>
    /// </remarks>
    public class DataModel
    {
        private static object lockObj = new object();
        private static ExtendedDictionary<string, Set<object>> selectionSetDict = null;
        private static ExtendedDictionary<string, Set<object>> timedSelectionSetDict = null;

        //used for access to the only instance of the class
        private static ExtendedDictionary<string, DataModel> modelForType = new ExtendedDictionary<string, DataModel>();

        private ExtendedDictionary<string, ILevelledForest<object>> forestDict;
        private ExtendedDictionary<string, PropData> columnSeqDict;

        /// <summary>
        /// a global working view name 
        /// </summary>
        public static string GlobalWorkingViewName
        {
            get { return "Global"; }
        }

        /// <summary>
        /// a temporary working view name (only for one session)
        /// </summary>
        public static string TemporaryWorkingViewName
        {
            get
            {
                return "Temporary";
            }
        }

        /// <summary>
        /// Static function to get the only instance of the data model.
        /// </summary>
        /// <returns> the only instance of the data model.</returns>
        public static DataModel GetDataModel(string type)
        {
            // Check and insert are not locked. Only the instance fields of a new model are created
            // outside the shared lock.
            if (modelForType.ContainsKey(type))
            {
                return modelForType[type];
            }

            DataModel dm;
            dm = new DataModel(type);
            // One model per type string, for the life of the process. Models are never removed.
            modelForType[type] = dm;
            return dm;
        }

        /// <summary>
        /// A representation of the type.
        /// </summary>
        private string m_Type;

        /// <summary>
        /// Constructor of the singleton class.
        /// </summary>
        private DataModel(string type)
        {
            m_Type = type;
            forestDict = new ExtendedDictionary<string, ILevelledForest<object>>();
            columnSeqDict = new ExtendedDictionary<string, PropData>();

            // The selection-set dictionaries are static and shared by every DataModel type. The
            // lock plus null checks create them once, even when constructors run on several
            // threads.
            lock (lockObj)
            {
                if (selectionSetDict == null)
                {
                    selectionSetDict = new ExtendedDictionary<string, Set<object>>();
                    // Caching keeps the same Set instance per name. Without it, every lookup would
                    // create a new empty set, and selections would not be shared.
                    selectionSetDict.CacheCaculatedValue = true;
                    selectionSetDict.SetDefaultFunction(
                        delegate(string d) { return new Set<object>(); }
                        );
                }

                if (timedSelectionSetDict == null)
                {
                    timedSelectionSetDict = new ExtendedDictionary<string, Set<object>>();
                    timedSelectionSetDict.CacheCaculatedValue = true;
                    // Every timed set gets its own one-shot 5000 ms timer. The set is cleared
                    // about 5 seconds after its last change while it is non-empty.
                    timedSelectionSetDict.SetDefaultFunction(
                        delegate(string d)
                        {
                            Set<object> set = new Set<object>();
                            System.Timers.Timer helpTimer = new System.Timers.Timer(5000);
                            // AutoReset false: the timer fires once per restart, not every 5
                            // seconds.
                            helpTimer.AutoReset = false;

                            helpTimer.Stop();
                            // Elapsed runs on a thread-pool thread, not the UI thread. Listeners
                            // of the cleared set get their Changed notice on that thread.
                            helpTimer.Elapsed += delegate(object f, ElapsedEventArgs e) 
                            {
                                set.BeginTransaction(false);
                                set.Clear();
                                set.EndTransaction();
                            };

                            // The Clear inside the Elapsed handler also raises Changed. Count is 0
                            // then, so clearing does not restart the timer.
                            set.Changed += delegate(IReadSet<object> sender, ReadSetChangedEventArgs<object> e) 
                            {
                                // reset the help timer, if the set isn't empty and (data or transaction) was changed.
                                if(set.Count != 0)
                                {
                                    // Stop then Start restarts the full 5-second period. Each
                                    // further change pushes the clear back.
                                    helpTimer.Stop();
                                    helpTimer.Start();
                                }
                            };

                            return set;
                        }
                        );
                }
            }
        }

        /// <summary>
        /// Gets the name of the used data model type
        /// </summary>
        /// <returns>the used data model type name.</returns>
        public string GetDataModelType()
        {
            return m_Type;
        }

        /// <summary>
        /// Gets a list that contains all existing components of a cfgDesk configuration
        /// </summary>
        /// <param name="sC"></param>
        /// <returns></returns>
        public static IEnumerable<ISystemConfigurationComponent> SystemConfigurationComponents(ISystemConfiguration sC)
        {
            List<ISystemConfigurationComponent> components = new List<ISystemConfigurationComponent>();
            if (sC != null)
            {
                ISystemConfigurationComponent sCC;
                // Asks for every ComponentType. Types the configuration lacks return null and are
                // skipped, so the result holds only existing components.
                foreach (ComponentType cT in Enum.GetValues(typeof(ComponentType)))
                {
                    sCC = sC.GetComponent(cT);
                    if (sCC != null)
                    {
                        components.Add(sCC);
                    }
                }
            }

            return components;
        }

        private static Set<ISystemConfiguration> m_Configurations = new Set<ISystemConfiguration>();

        /// <summary>
        /// Provides a read only access to relevant configurations.
        /// </summary>
        public static IReadSet<ISystemConfiguration> RelevantSystemConfigurations
        {
            get
            {
                return m_Configurations;
            }
        }

        /// <summary>
        /// Provides the relevant cfgDesk solution (only in situtation with one cfgDesk solution in the working view.
        /// </summary>
        public static ISystemConfiguration RelevantSingleSystemConfiguration
        {
            get
            {
                // Returns whichever configuration the set enumerates first. The result is only
                // meaningful when exactly one configuration is loaded. With none, it returns null.
                IEnumerator<ISystemConfiguration> e = m_Configurations.GetEnumerator();
                if (!(e.MoveNext()))
                {
                    return null;
                }
                return e.Current;
            }
        }

        private static CfgDeskSolution s_CfgDeskSolution = null;
        private static ISystemConfiguration s_CfgDeskSolutionBase = null;
        /// <summary>
        /// Provides the flattened cfgDesk configuration. 
        /// This property is deprecated and will be removed in a future version.
        /// You should use the property RelevantSystemConfigurations instead.
        /// </summary>
        public CfgDeskSolution RelevantSingleCfgDeskSolution
        {
            get
            {
                return s_CfgDeskSolution;
            }
        }

        private static Set<ISystemConfigurationComponent> m_ConfigurationComponents = new Set<ISystemConfigurationComponent>();

        /// <summary>
        /// Gets the read only access to relevant ICompCollections.
        /// </summary>
        public static IReadSet<ISystemConfigurationComponent> RelevantSystemConfigurationComponents
        {
            get
            {
                return m_ConfigurationComponents;
            }
        }

        /// <summary>
        /// Adds some ICompCollections.
        /// </summary>
        /// <param name="sCCs"></param>
        public static void AddSystemConfigurationComponents(IEnumerable<ISystemConfigurationComponent> sCCs)
        {
            // The transaction groups the batch so that listeners of the set see one change, not
            // one per component.
            m_ConfigurationComponents.BeginTransaction(false);
            m_ConfigurationComponents.Add(sCCs);
            m_ConfigurationComponents.EndTransaction();            
        }

        public static void AddSystemConfigurationComponents(ISystemConfiguration sC)
        {
            if (sC == null)
            {
                return;
            }

            m_Configurations.BeginTransaction(false);
            m_Configurations.Add(sC);
            m_Configurations.EndTransaction();

            // The flattened solution is built from the first configuration added, and only while
            // none exists. Adding a second one does not replace it.
            if (s_CfgDeskSolution == null)
            {
                s_CfgDeskSolution = CfgDeskSolution.Create(sC);
                s_CfgDeskSolutionBase = sC;
            }
            AddSystemConfigurationComponents(SystemConfigurationComponents(sC));
        }

        /// <summary>
        /// Removes some ICompCollections
        /// </summary>
        /// <param name="sCCs"></param>
        public static void RemoveSystemConfigurationComponents(IEnumerable<ISystemConfigurationComponent> sCCs)
        {
            m_ConfigurationComponents.BeginTransaction(false);
            m_ConfigurationComponents.Remove(sCCs);
            m_ConfigurationComponents.EndTransaction();
        }

        public static void RemoveSystemConfigurationComponents(ISystemConfiguration sC)
        {
            if (sC == null)
            {
                return;
            }

            m_Configurations.BeginTransaction(false);
            m_Configurations.Remove(sC);
            m_Configurations.EndTransaction();

            // The flattened solution is dropped only when its own base configuration is removed.
            // It is not rebuilt from any configuration still loaded.
            if (sC == s_CfgDeskSolutionBase)
            {
                s_CfgDeskSolutionBase = null;
                s_CfgDeskSolution = null;
            }

            RemoveSystemConfigurationComponents(SystemConfigurationComponents(sC));
        }

        private static IForest<object> s_FanInForest;
        private static IForest<object> s_FanOutForest;

        /// <summary>
        /// Provides or sets the fan in forest.
        /// </summary>
        public static IForest<object> FanInForest
        {
            get {
                return s_FanInForest;
            }
            set
            {
                s_FanInForest = value;
            }
        }

        /// <summary>
        /// Provides or sets the fan out forest.
        /// </summary>
        public static IForest<object> FanOutForest
        {
            get
            {
                return s_FanOutForest;
            }
            set
            {
                s_FanOutForest = value;
            }
        }

        /// <summary>
        /// Provides all objects in the fan in cone ot the fan in forest
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static IReadSet<object> FanInCone(IEnumerable<object> nodes)
        {
            return DepthFirstSearch<object>.DetermineVisitedNodes(s_FanInForest, nodes);
        }

        /// <summary>
        /// Provides all objects in the fan out cone of the fan out forest.
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static IReadSet<object> FanOutCone(IEnumerable<object> nodes)
        {
            return DepthFirstSearch<object>.DetermineVisitedNodes(s_FanOutForest, nodes);
        }

        private static ExtendedDictionary<string, IForest<object>> s_HierarchyForestDict = new ExtendedDictionary<string, IForest<object>>(); 

        /// <summary>
        /// Clears all hierarchy forests.
        /// </summary>
        public static void ClearHierarchyForests()
        {
            s_HierarchyForestDict.Clear();
        }

        /// <summary>
        /// Provides the forest for given container name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static IForest<object> GetHierarchyForest(string name)
        {
            return s_HierarchyForestDict[name];
        }

        /// <summary>
        /// Sets the forest for given container name.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="forest"></param>
        public static void SetHierarchyForest(string name, IForest<object> forest)
        {
            // Passing null removes the entry instead of storing null.
            if (forest == null)
            {
                s_HierarchyForestDict.Remove(name);
            }
            else
            {
                s_HierarchyForestDict[name] = forest;
            }
        }

        /// <summary>
        /// Get all forest names from container.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<string> GetForestNames()
        {
            return forestDict.Keys.GetEnumerator();
        }

        #region methods associated with CustomForest-GUI

        /// <summary>
        /// Writes a 'custom forest' from given properies to a 'collection file'.
        /// If 'custom forest' has already been saved with same name, it will be overwritten.
        /// </summary>
        /// <param name="type">container type</param>
        /// <param name="fName">custom forest name</param>
        /// <param name="ps">properties</param>
        /// <param name="t">forest type</param>
        [Browsable(false)]
        private void WriteCustomForestToFile(string type, string fName, IEnumerable<object> ps, CustomForestType t)
        {
            // Does nothing unless a storage path exists for the container type. A null property
            // list is skipped as well.
            if (ps != null && type != null && SerializeHelper.GetStoragePath(type) != null)
            {
                XmlDocument doc = null;
                if (SerializeHelper.FileExists(type) == false)
                {
                    //create an 'CustomConfiguration' document
                    doc = SerializeHelper.OpenXmlDocumentFromNewXmlFile(type, "CustomConfiguration");
                }
                else
                {
                    //use an existing 'CustomConfiguration' document
                    doc = SerializeHelper.OpenXmlDocumentFromFile(type);
                }

                if (doc != null)
                {
                    //check out the main node (manageable/unmanageable collections, forests)
                    XmlNode root = doc.DocumentElement;
                    XmlNode documentElement;
                    // If the file root is not the CustomConfiguration element, a nested
                    // CustomConfiguration element is looked up and appended to the root. If none
                    // exists, documentElement is null.
                    if (root.Name != "CustomConfiguration")
                    {
                        documentElement = root.SelectSingleNode("descendant::CustomConfiguration");
                        root.AppendChild(documentElement);
                    }
                    else
                    {
                        documentElement = root;
                    }

                    XmlNode xN;
                    xN = documentElement.SelectSingleNode(String.Concat("descendant::", "CustomForests"));
                    if (xN == null)
                    {
                        xN = doc.CreateNode(XmlNodeType.Element, "CustomForests", "");
                        documentElement.AppendChild(xN);
                    }

                    //check out if corresponding forest already exists
                    XmlNode xNch = GetChildNodeByAttribute(xN, "Name", fName);
                    if (xNch != null)
                    {
                        //custom forest was already stored ... overwrite it
                        //delete all elements
                        xNch.RemoveAll();
                    }
                    else
                    {
                        //create corresponding forest node
                        xNch = doc.CreateNode(XmlNodeType.Element, type, "");
                        xN.AppendChild(xNch);
                    }
                    XmlAttribute xAn = doc.CreateAttribute("Name");

                    //write forest name           
                    xAn.InnerText = fName;
                    xNch.Attributes.Append(xAn);

                    //write custom forest type
                    XmlAttribute xAt = doc.CreateAttribute("CustomType");
                    try
                    {
                        // Enum.GetName returns null for an undefined value, and the attribute is
                        // then left empty. The catch only covers an ArgumentException it throws.
                        xAt.InnerText = Enum.GetName(typeof(CustomForestType), t);
                        xNch.Attributes.Append(xAt);
                    }
                    catch (ArgumentException)
                    {
                    }

                    ExtendedDictionaryInjective<string, object> levelledForestProperties = m_levelledForestProperty[type];
                    //write properties
                    if (levelledForestProperties != null)
                    {
                        foreach (object p in ps)
                        {
                            //create property node
                            XmlNode xNp = doc.CreateNode(XmlNodeType.Element, "Property", "");
                            // Each property is stored by its registered name, taken from the
                            // injective dictionary in reverse. Reading it back needs the same
                            // dictionary for this type.
                            string p1 = levelledForestProperties.Reverse(p);
                            xNp.InnerText = p1;

                            //append property to forest
                            xNch.AppendChild(xNp);
                        }
                    }

                    //write file
                    SerializeHelper.SerializeXmlDocument(type, doc);
                }
            }
        }

        /// <summary>
        /// Get all the 'custom forest nodes' from 'custom levelled forests File'.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private XmlNodeList GetCustomForestXmlNodeListFromFile(string type)
        {
            if (SerializeHelper.FileExists(type))
            {
                XmlDocument doc = SerializeHelper.OpenXmlDocumentFromFile(type);
                if (doc != null)
                {
                    XmlNode dynLib;
                    dynLib = doc.DocumentElement;
                    if (dynLib != null)
                    {
                        String xPath;
                        // Example: type "Device" gives "descendant::Device", every element of that
                        // name anywhere in the file.
                        xPath = "descendant::";
                        xPath = xPath + type;
                        //fetch all node elements which match <xPath> : e.g. descendant::ConstLibrary
                        return dynLib.SelectNodes(xPath);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get all the 'custom forest names' from 'custom levelled forests File'.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [Browsable(false)]
        private List<string> GetCustomForestNamesFromFile(string type)
        {
            List<string> forestNames = new List<string>();
            XmlNodeList xNl;
            xNl = GetCustomForestXmlNodeListFromFile(type);
            if (xNl != null)
            {
                foreach (XmlNode xN in xNl)
                {
                    //only process Nodes of needed type
                    if (xN.Name == type)
                    {
                        XmlNode xNattr;
                        if (xN.Attributes != null)
                        {
                            xNattr = xN.Attributes.GetNamedItem("Name");
                            if (xNattr != null)
                            {
                                //add corresponding custom forest to list
                                forestNames.Add(xNattr.InnerText);
                            }
                        }
                    }
                }
            }
            return forestNames;
        }

        /// <summary>
        /// Get all properties of a 'custom forest' by given name from 'custom levelled forests File'.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns>returns all properties of a 'custom forest' by given name</returns>
        [Browsable(false)]
        private IList<object> GetCustomForestPropertiesFromFile(string type, string name)
        {
            IList<object> objectList = new List<object>();
            XmlNode xNch;
            xNch = GetCustomForestXmlNode(type, name);
            if (xNch != null)
            {
                //add custom forest properties to list
                //lookup in all properties ...           
                ExtendedDictionaryInjective<string, object> levelledForestProperties = m_levelledForestProperty[type];
                if (levelledForestProperties != null)
                {
                    foreach (XmlNode xN in xNch.ChildNodes)
                    {
                        // Names not in the registered property dictionary are dropped silently, so
                        // stale entries in the file disappear from the loaded forest.
                        object property = levelledForestProperties[xN.InnerText];
                        if (property != null)
                        {
                            //push it in list
                            objectList.Add(property);
                        }
                    }
                }
            }
            return objectList;
        }

        /// <summary>
        /// Get the type of a 'custom forest' by given name from 'custom levelled forests File'.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns>the type of the required 'custom forest'</returns>
        [Browsable(false)]
        private CustomForestType GetCustomForestSubTypeFromFile(string type, string name)
        {
            // A missing or unparseable CustomType reads as Normal.
            CustomForestType forestType = CustomForestType.Normal;
            XmlNode xNch;
            xNch = GetCustomForestXmlNode(type, name);
            if (xNch != null)
            {
                //add custom forest type 
                XmlNode xNattr;
                if (xNch.Attributes != null)
                {
                    xNattr = xNch.Attributes.GetNamedItem("CustomType");
                    if (xNattr != null)
                    {
                        try
                        {
                            forestType = (CustomForestType)Enum.Parse(typeof(CustomForestType), xNattr.InnerText);
                            return forestType;
                        }
                        catch (ArgumentException)
                        {
                        }

                    }
                }
            }

            return forestType;
        }

        /// <summary>
        /// Get a 'custom forest' by given name from 'custom levelled forests File'.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        [Browsable(false)]
        private XmlNode GetCustomForestXmlNode(string type, string name)
        {
            XmlNodeList xNl;
            xNl = GetCustomForestXmlNodeListFromFile(type);
            if (xNl != null)
            {
                foreach (XmlNode xN in xNl)
                {
                    //only process Nodes of needed type
                    if (xN.Name == type)
                    {
                        XmlNode xNattr;
                        if (xN.Attributes != null)
                        {
                            xNattr = xN.Attributes.GetNamedItem("Name");
                            if (xNattr != null && xNattr.InnerText == name)
                            {
                                return xN;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Remove a 'custom forest' by given name from 'custom levelled forests File'.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        [Browsable(false)]
        private bool RemoveCustomForestFromFile(string type, string name)
        {
            XmlDocument doc = SerializeHelper.OpenXmlDocumentFromFile(type);
            if (doc != null)
            {
                XmlNode root = doc.DocumentElement;
                if (root != null)
                {
                    XmlNode xN = root.SelectSingleNode(String.Concat("descendant::", "CustomForests"));

                    if (xN != null)
                    {
                        XmlNode xNdel = null;
                        foreach (XmlNode xNch in xN.ChildNodes)
                        {
                            //only process Nodes of needed type
                            if (xNch.Name == type)
                            {
                                XmlNode xNattr = xNch.Attributes.GetNamedItem("Name");
                                if (xNattr != null)
                                {
                                    // Comparing on Value matches the attribute text used when
                                    // writing, so the first forest with that name is removed.
                                    if (xNattr.Value == name)
                                    {
                                        xNdel = xNch;
                                        break;
                                    }
                                }
                            }
                        }

                        if (xNdel != null)
                        {
                            //only delete corresponding type-qulified collection ...
                            try
                            {
                                xN.RemoveChild(xNdel);
                                // The file is rewritten only when a node was actually removed.
                                // Otherwise the method returns false and the file stays as it is.
                                SerializeHelper.SerializeXmlDocument(type, doc);
                                return true;
                            }
                            catch (ArgumentException)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Manage the 'custom' forest container ...
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [Browsable(false)]
        private ILevelledForest<object> ManageCustomLevelledForests(string name)
        {
            ConfigureCustomForestsDialog ccf = new ConfigureCustomForestsDialog(m_Type);
            ccf.StartPosition = FormStartPosition.CenterScreen;

            //extend dialog with all properties of the custom forest type ...
            List<String> customForestNames = GetCustomForestNamesFromFile(m_Type);
            foreach (String customForestName in customForestNames)
            {
                IList<object> properties = GetCustomForestPropertiesFromFile(m_Type, customForestName);
                CustomForestType type = GetCustomForestSubTypeFromFile(m_Type, customForestName);
                ccf.AddCustomForestInformation(customForestName, properties, type);
            }

            ExtendedDictionaryInjective<string, object> dict = m_levelledForestProperty[m_Type];

            if (dict != null)
            {
                IEnumerable<string> allpropNames = dict.Keys;
                IList<object> allpropItems = new List<object>();
                foreach (string s in allpropNames)
                {
                    allpropItems.Add(dict[s]);
                }
                ccf.AllPropertyItems = (IEnumerable)allpropItems;
            }
            //...property selection dialog

            ItemSelectionUserCtrl itemSelectionUserCtrl = ccf.PropertySelectionCtrl;

            // dict is captured here but may be null when no properties are registered for m_Type.
            itemSelectionUserCtrl.ItemDisplayName = delegate(object o) { return dict.Reverse(o); };
            itemSelectionUserCtrl.ItemDescription = delegate(object o)
            {
                string desc = "";
                // Non-property items get an empty description. Properties without a "Description"
                // fall back to ToString.
                IProperty<object, object> prop = o as IProperty<object, object>;
                if (prop != null)
                {
                    object d = prop.AdditionalInformation("Description");
                    if (d != null)
                    {
                        desc = (string)d;
                    }
                    else
                    {
                        desc = o.ToString();
                    }
                }

                return desc;
            };

            itemSelectionUserCtrl.ItemImage = delegate(object o)
            {
                Image img = null;
                IProperty<object, object> prop = o as IProperty<object, object>;
                if (prop != null)
                {
                    img = (Image)prop.AdditionalInformation("Image");
                }

                return img;
            };

            //show dialog              
            if (ccf.ShowDialog() == DialogResult.OK)
            {
                //store changes to file

                IEnumerable<string> fNames = ccf.GetForestNames();

                foreach (string fName in fNames)
                {
                    CustomForestType fType = ccf.GetCustomForestType(fName);
                    IList<object> fProperties = ccf.GetForestProperties(fName);

                    // Each forest named by the dialog is written to the file first, then rebuilt
                    // in memory. The cached forest is replaced, so views see the new layout.
                    WriteCustomForestToFile(m_Type, fName, fProperties, fType);

                    if (forestDict.ContainsKey(fName))
                    {
                        forestDict.Remove(fName);
                    }

                    // If rebuilding fails, the name stays out of forestDict even though the file
                    // holds it.
                    ILevelledForest<object> forest = CreateCustomForest(fProperties, m_Type, fType);
                    if (forest != null)
                    {
                        forestDict[fName] = forest;
                    }
                }


                {//erase deleted custom forests out of 'customLevelledForestFile'
                    List<string> namesList = new List<string>();
                    IEnumerator<string> efn = fNames.GetEnumerator();
                    efn.Reset();
                    while(efn.MoveNext())
                    {
                        namesList.Add(efn.Current);            
                    }
                    // Forests present before the dialog but not named by it are deleted. A forest
                    // leaves memory only when its removal from the file succeeded.
                    foreach (string oldFName in customForestNames)
                    {
                        if (namesList.Contains(oldFName)==false)
                        {
                            //remove custom forest
                            if (RemoveCustomForestFromFile(m_Type, oldFName))
                            {
                                forestDict.Remove(oldFName);
                            }
                        }
                    }
                }
            }
 
            return null;
        }
        #endregion

        /// <summary>
        /// Static function to create a custom forest of the given forest type from the argument properties in order of the collection.
        /// </summary>
        /// <returns>a custom forest.</returns>
        public static ILevelledForest<object> CreateCustomForest(IList<object> l, string type, CustomForestType t)
        {
            // Any type other than Normal is built as a reconverging forest.
            if (t == CustomForestType.Normal)
            {
                return CreateCustomForest(l, type);                
            }
            else
            {
                //t == CustomForestType.Reconverge
                return CreateCustomForestReconverge(l, type);
            }
        }

        /// <summary>
        /// Creates a reconvergening forest based on given properties ...
        /// </summary>
        /// <param name="l"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static ILevelledForest<object> CreateCustomForestReconverge(IList<object> l, string type)
        {
            PropertyLevelledForestReconverge<object, object> plf = new PropertyLevelledForestReconverge<object, object>();
            plf.ObjectPool = new Set<object>();

            ExtendedDictionaryInjective<string, object> dict = GetLevelledPropertyCollection(type);
            IReadSet<object> objects = GetLevelledPropertyReadSet(type);

            if (l != null && dict != null && objects != null)
            {
                foreach (object o in l)
                {
                    // Each entry may be a property object or a name. Names are resolved through
                    // the type's property dictionary via ToString, so either form adds a property.
                    IProperty<object, object> prop = o as IProperty<object, object>;
                    if (prop != null)
                    {
                        plf.AddProperty((IProperty<object, object>)o);
                    }

                    prop = dict[o.ToString()] as IProperty<object, object>;
                    if (prop != null)
                    {
                        plf.AddProperty((IProperty<object, object>)prop);
                    } 
                }
                // The object pool is filled only after all properties are added, and only when the
                // list, dictionary and read set all exist. Otherwise the forest is left with an
                // empty pool.
                plf.ObjectPool = objects;
            }

            plf.Converter = delegate(object ob)
            {
                // Null values become an empty string.
                if (ob == null)
                {
                    return "";
                }
                return ob;
            };

            return plf;
        }

        private static ILevelledForest<object> CreateCustomForest(IEnumerable<object> l, string type)
        {
            PropertyLevelledForest<object, object> plf = new PropertyLevelledForest<object, object>();
            plf.ObjectPool = new Set<object>();

            ExtendedDictionaryInjective<string, object> dict = GetLevelledPropertyCollection(type);
            IReadSet<object> objects = GetLevelledPropertyReadSet(type);

            if (l != null && dict != null && objects != null)
            {
                foreach (object o in l)
                {
                    IProperty<object, object> prop = o as IProperty<object, object>;
                    if (prop != null)
                    {
                        plf.AddProperty(prop);
                    }

                    prop = dict[o.ToString()] as IProperty<object, object>;
                    if (prop != null)
                    {
                        plf.AddProperty(prop);
                    } 
                }
                plf.ObjectPool = objects;
            }

            // For these two types, nodes are chained lists of a value and its parent. Equal values
            // under different parents therefore stay separate nodes.
            if (type == "WorkingView" || type == "Device")
            {
                //= e.g.:=>  WorkingView/MainBlockModel[FunctionIdentifier<DeviceIdentifier]
                //= e.g.:=>  Device/MainBlockDevice[DeviceIdentifier]
                plf.SetDefaultEqualityComparer(new LinkedList<object>.ExtendedEqualityComparer<object>(null, null));
                plf.Converter = delegate(object ob)
                {
                    return new LinkedList<object>(ob);
                };
                plf.ChildConverter = delegate(object p, object obj)
                {
                    LinkedList<object> np = p as LinkedList<object>;
                    return new LinkedList<object>(obj,np);
                };
            }
                
            return plf;
        }

        /// <summary>
        /// Get a node with special attribute value
        /// </summary>
        /// <param name="nodeParent">parent node where we find suitable subnode</param>
        /// <param name="atName">attribute name</param>
        /// <param name="innerText">inner text comparison</param>
        /// <returns></returns>
        [Browsable(false)]
        private XmlNode GetChildNodeByAttribute(XmlNode nodeParent, string atName, string innerText)
        {
            if (nodeParent != null)
            {
                foreach (XmlNode xN in nodeParent.ChildNodes) 
                {
                    XmlNode xNattr;
                    // Children without that attribute are skipped. Text or comment children have
                    // null Attributes and would throw here.
                    xNattr = xN.Attributes.GetNamedItem(atName);
                    if (xNattr != null)
                    {
                        if (xNattr.Value == innerText)
                        {
                            return xN;
                        }
                    }
                }
            }

            return null;
        }        

        public static void AddLevelledPropertyCollection(string ftype, ExtendedDictionaryInjective<string, object> dict)
        {
            m_levelledForestProperty[ftype] = dict;
        }

        public static ExtendedDictionaryInjective<string, object> GetLevelledPropertyCollection(string type)
        {
            return m_levelledForestProperty[type];
        }

        public static void AddLevelledPropertyReadSet(string type, IReadSet<object> rs)
        {
            m_levelledForestReadSet[type] = rs;
        }

        public static IReadSet<object> GetLevelledPropertyReadSet(string type)
        {
            return m_levelledForestReadSet[type];
        }        

        private static ExtendedDictionary<string, ExtendedDictionaryInjective<string, object>> m_levelledForestProperty = new ExtendedDictionary<string, ExtendedDictionaryInjective<string, object>>();

        private static ExtendedDictionary<string, IReadSet<object>> m_levelledForestReadSet = new ExtendedDictionary<string,IReadSet<object>>();

        /// <summary>
        /// returns the forest.
        /// </summary>
        /// <exclude/> 
        public ILevelledForest<object> GetForest(string name)
        {            
            // This reserved name opens the dialog that manages custom forests, not a lookup. The
            // call always returns null, even after saving.
            if (name == "Manage custom levelled Forests ...")
            {
                return ManageCustomLevelledForests(name);
            }
            // Unknown names come from the dictionary's default behaviour, not from this class.
            return forestDict[name];
        }

        /// <exclude/> 
        public void SetForest(string name, IForest<object> forest)
        {
            // A plain forest is wrapped as a levelled forest, so forestDict only holds levelled
            // forests.
            SetForest(name, new ForestLevelledForest<object>(forest));
        }

        /// <exclude/> 
        public void SetForest(string name, ILevelledForest<object> forest)
        {
            forestDict[name] = forest;
        }

        #region properties associated with ColumnSequenze ...

        /// <summary>
        /// Get all ColumnSequence names from DataModel.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<string> GetColumnSequencesNames()
        {
            return columnSeqDict.Keys.GetEnumerator();
        }


        /// <summary>
        /// Returns the columnSequence.
        /// </summary>   
        /// <exclude/>
        public IEnumerable<IColumn<object>> GetColumnSequences(string name)
        {
            // The null check also covers names that have never been set.
            if (columnSeqDict[name] == null)
            {
                return null; //there are no associate columns ...
            }
            return columnSeqDict[name].Columnlist;
        } 

        /// <exclude/>
        public PropData GetPropData(string name)
        {
            if (columnSeqDict.ContainsKey(name))
            {
                return columnSeqDict[name];
            }
            // An unknown name creates and stores a fresh PropData, so later calls get the same
            // instance.
            return columnSeqDict[name] = new PropData();
        }

        /// <summary>
        /// clears all functors out of the ColumnSequence; use before externally SetColumnSequence who can initialize a functor set.
        /// </summary>
        /// <exclude/>
        public void ClearColumnSequence(string name)
        {
            PropData pd = columnSeqDict[name]; 
            if (pd == null)
            {
                return;
            }

            pd.ClearColumnFunctorList();
        }

        #endregion
        private static ExtendedDictionary<string, ITreeViewData> m_TreeViewData = new ExtendedDictionary<string,ITreeViewData>();

        public static IEnumerable<string> TreeViewDataNames
        {
            get
            {
                return m_TreeViewData.Keys;
            }
        }

        public static ITreeViewData TreeViewData(string name)
        {
            return m_TreeViewData[name];
        }

        public static void SetTreeViewData(string name, ITreeViewData data)
        {
            m_TreeViewData[name] = data;
        }

        public static void ClearTreeViewData()
        {
            m_TreeViewData.Clear();
        }

        public static string GetAdequateTreeViewDataName(out IEnumerable<object> showObjects, object item, ISystemConfiguration sC)
        {
            // Preset so the out parameter is assigned on every return path, even when no view data
            // name is found. Only the link case replaces it.
            showObjects = new OneValueEnumerable<object>(item); //otherwise parameter showObjects is not always set ...
            IPort port = item as IPort;
            if (port != null)
            {
                switch (port.MainBlock.BlockType) 
                {
                    case BlockType.Device:
                        return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataDevice;
                    case BlockType.Function:
                        if (port.IsInnerPort)
                        {
                            return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataFunctionModel;
                        }
                        else
                        {
                            return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataFunctionDevice;
                        }
                    case BlockType.Model:
                        return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataModelFunction;
                }
            }

            ILink link = item as ILink;
            if (link != null)
            {
                // For a link, the inner port's main block picks the view. Model blocks and any
                // other block types leave the name null, but showObjects is still set to both
                // ports.
                IBlock mainBlock = link.InnerPort.MainBlock;
                string name = null;
                switch (mainBlock.BlockType)
                {
                    case BlockType.Function:
                        name = torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataFunctionModel;
                        break;
                    case BlockType.Device:
                        name = torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataDeviceFunction;
                        break;
                }

                // Outer port first, then inner port.
                List<object> showOs = new List<object>();
                showOs.Add(link.OuterPort);
                showOs.Add(link.InnerPort);
                showObjects = showOs;
                return name;
            }

            IBlock block = item as IBlock;
            if (block != null)
            {
                switch (block.BlockType)
                {
                    case BlockType.Device:
                        return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataDevice;
                    case BlockType.Function:
                        return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataFunctionHW;
                    case BlockType.Model:
                        return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataModel;
                    case BlockType.NoBlockType:
                        return torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources.TreeViewDataHW;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the name for the first item that has one. showObjects then belongs to that item.
        /// With no match it holds the last item's objects, or stays null for an empty sequence.
        /// </summary>
        public static string GetAdequateTreeViewDataName(out IEnumerable<object> showObjects, IEnumerable items, ISystemConfiguration sC)
        {
           
            showObjects = null;
            // Ports, links and blocks are checked in that order, so an object that is both a port
            // and a link is treated as a port.
            foreach (object item in items)
            {
                string name = GetAdequateTreeViewDataName(out showObjects, item, sC);
                if (name != null)
                {
                    return name;
                }
            }

            return null;
        }


        #region SwitchProperty Data
        /// <summary>
        /// Holds, in order: caption, the switch property, and the handler attached to that
        /// property's Changed event, so it can be detached later.
        /// </summary>
        private class SwitchPropertyHelperClass1 : Triple<string, IProperty<object, object>, VoidFunctor<object, PropertyChangedEventArgs<object,object>>>
        {
            public SwitchPropertyHelperClass1()
                : base(null, null, null)
            {
            }
        }

        private static ExtendedDictionary<string, ExtendedDictionary<string, SwitchPropertyHelperClass1>>
            s_SwitchPropertyData =
                new ExtendedDictionary<string, ExtendedDictionary<string, SwitchPropertyHelperClass1>>();

        private static ExtendedDictionary<string, SwitchPropertyHelperClass1> GetSwitchPropertyDict(string name)
        {
            lock (s_SwitchPropertyData)
            {
                ExtendedDictionary<string, SwitchPropertyHelperClass1> propDict = s_SwitchPropertyData[name];
                if (propDict == null)
                {
                    propDict = new ExtendedDictionary<string, SwitchPropertyHelperClass1>();
                    // With caching on, an unknown switch name is stored as a new empty helper on
                    // first access.
                    propDict.SetDefaultFunction(delegate(string d) { return new SwitchPropertyHelperClass1(); });
                    propDict.CacheCaculatedValue = true;
                    s_SwitchPropertyData[name] = propDict;
                }

                return propDict;
            }
        }
        
        /// <summary>
        /// Clears the switch property data.
        /// </summary>
        public static void ClearSwitchPropertyData()
        {
            lock (s_SwitchPropertyData)
            {
                // Detaches every handler before the dictionaries are dropped, so the properties
                // stop calling into this class.
                foreach (string name in s_SwitchPropertyData.Keys)
                {
                    ClearSwitchPropertyData(s_SwitchPropertyData[name]);
                }
                s_SwitchPropertyData.Clear();
            }
        }

        /// <summary>
        /// Clears the switch property data default function.
        /// </summary>
        /// <param name="eD"></param>
        private static void ClearSwitchPropertyDataDefaultFunction(ExtendedDictionary<string, SwitchPropertyHelperClass1> eD)
        {
            IFunction<string, SwitchPropertyHelperClass1> df = eD.DefaultFunction;
            if (df == null)
            {
                return;
            }

            // Applying the default function returns the shared default helper, so its handler is
            // detached before the default is dropped.
            UnregisterSwitchPropertyInternalEventHandler(df.Apply(""));
            eD.DefaultFunction = null;
        }

        /// <summary>
        /// Clears the switch property data.
        /// </summary>
        /// <param name="propDict">The property dictionary.</param>
        private static void ClearSwitchPropertyData(ExtendedDictionary<string, SwitchPropertyHelperClass1> propDict)
        {
            foreach (string key in propDict.Keys)
            {
                UnregisterSwitchPropertyInternalEventHandler(propDict[key]);
            }
            ClearSwitchPropertyDataDefaultFunction(propDict);
        }

        /// <summary>
        /// Adds the switch property.
        /// </summary>
        /// <param name="name">Name of the prop dict.</param>
        /// <param name="switchName">Name of the switch.</param>
        /// <param name="prop">The prop.</param>
        public static void AddSwitchProperty(string name, string switchName, IProperty<object, object> prop)
        {
            ExtendedDictionary<string, SwitchPropertyHelperClass1> propDict = GetSwitchPropertyDict(name);
            lock (propDict)
            {
                SwitchPropertyHelperClass1 helper;
                if (propDict.ContainsKey(switchName))
                {
                    helper = propDict[switchName];
                }
                else
                {
                    helper = new SwitchPropertyHelperClass1();
                    propDict[switchName] = helper;
                }
                // Detaches the handler from the previous property first. Otherwise replacing the
                // property would leave the old one raising switch notices.
                UnregisterSwitchPropertyInternalEventHandler(helper);
                helper.Second = prop;
                RegisterSwitchPropertyInternalEventHandler(helper, name);
            }
        }

        /// <summary>
        /// Adds the switch caption.
        /// </summary>
        /// <param name="name">Name of the prop dict.</param>
        /// <param name="switchName">Name of the switch.</param>
        /// <param name="caption">The caption.</param>
        public static void AddSwitchCaption(string name, string switchName, string caption)
        {
            ExtendedDictionary<string, SwitchPropertyHelperClass1> propDict = GetSwitchPropertyDict(name);
            lock (propDict)
            {
                propDict[switchName].First = caption;
            }
        }

        public static void SetSwitchPropertyDefault(string name, string caption, IProperty<object, object> prop)
        {
            var eD = GetSwitchPropertyDict(name);
            lock (eD)
            {
                // Any earlier default helper is detached before the new one is installed. Every
                // unknown switch name then maps to the same helper.
                ClearSwitchPropertyDataDefaultFunction(eD);

                SwitchPropertyHelperClass1 helper = new SwitchPropertyHelperClass1();
                helper.First = caption;
                helper.Second = prop;
                RegisterSwitchPropertyInternalEventHandler(helper, name);

                // Unknown switch names now share this single helper. With caching on, each one is
                // stored pointing to it.
                eD.SetDefaultFunction(delegate(String s) { return helper; });
            }
        }

        /// <summary>
        /// Gets the switch property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="switchName">Name of the switch.</param>
        /// <returns></returns>
        public static IProperty<object, object> GetSwitchProperty(string name, string switchName)
        {
            // Takes the outer lock and then the inner one. This is the same order as
            // GetSwitchPropertyDict, which re-enters the outer lock on the same thread.
            lock (s_SwitchPropertyData)
            {
                ExtendedDictionary<string, SwitchPropertyHelperClass1> propDict = GetSwitchPropertyDict(name);
                lock (propDict)
                {
                    return propDict[switchName].Second;
                }
            }
        }

        /// <summary>
        /// Gets the switch caption.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="switchName">Name of the switch.</param>
        /// <returns></returns>
        public static string GetSwitchCaption(string name, string switchName)
        {
            ExtendedDictionary<string, SwitchPropertyHelperClass1> propDict = GetSwitchPropertyDict(name);
            lock (propDict)
            {
                return propDict[switchName].First;
            }
        }

        public class SwitchPropertyEventArgs : EventArgs
        {
            public string Name;
        }

        private static ExtendedDictionary<string, Set<VoidFunctor<object, SwitchPropertyEventArgs>>> s_SwitchPropertyEventHandlers =
            new ExtendedDictionary<string, Set<VoidFunctor<object, SwitchPropertyEventArgs>>>();

        /// <summary>
        /// Registers the switch property event handler.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="f">The f.</param>
        public static void RegisterSwitchPropertyEventHandler(string name, VoidFunctor<object, SwitchPropertyEventArgs> f)
        {
            if (name == null)
            {
                return;
            }

            lock (s_SwitchPropertyEventHandlers)
            {
                Set<VoidFunctor<object, SwitchPropertyEventArgs>> set = s_SwitchPropertyEventHandlers[name];
                if (set == null)
                {
                    set = new Set<VoidFunctor<object, SwitchPropertyEventArgs>>();
                    s_SwitchPropertyEventHandlers[name] = set;
                }
                // Registering the same delegate twice adds it only once when Set keeps distinct
                // values.
                set.Add(f);
            }
        }

        /// <summary>
        /// Unregisters the switch property event handler.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="f">The f.</param>
        public static void UnregisterSwitchPropertyEventHandler(string name, VoidFunctor<object, SwitchPropertyEventArgs> f)
        {
            if (name == null)
            {
                return;
            }

            lock (s_SwitchPropertyEventHandlers)
            {
                Set<VoidFunctor<object, SwitchPropertyEventArgs>> set = s_SwitchPropertyEventHandlers[name];
                if (set != null)
                {
                    set.Remove(f);
                }
            }
        }

        /// <summary>
        /// Registers the switch property internal event handler.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="name">The name.</param>
        private static void RegisterSwitchPropertyInternalEventHandler(SwitchPropertyHelperClass1 helper, string name)
        {
            if (helper == null || helper.Second == null)
            {
                return;
            }
            // Captures the dictionary name, so every change of the property notifies the handlers
            // registered under that name.
            VoidFunctor<object, PropertyChangedEventArgs<object, object>> half =
                delegate(object sender, PropertyChangedEventArgs<object, object> e)
                {
                    SwitchPropertyInternalEventHandlerMainPart(sender, e, name);
                };
            helper.Third = half;
            helper.Second.Changed += half;
        }

        /// <summary>
        /// Unregisters the switch property internal event handler.
        /// </summary>
        /// <param name="helper">The helper.</param>
        private static void UnregisterSwitchPropertyInternalEventHandler(SwitchPropertyHelperClass1 helper)
        {
            if (helper == null || helper.Second == null)
            {
                return;
            }
            // Third must still be the delegate added on registration. Removing any other delegate
            // leaves the property subscribed.
            helper.Second.Changed -= helper.Third;
            helper.Third = null;
        }

        /// <summary>
        /// Switches the property internal event handler main part.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs&lt;System.Object, System.Object&gt;"/> instance containing the event data.</param>
        /// <param name="name">The name.</param>
        private static void SwitchPropertyInternalEventHandlerMainPart(object sender, PropertyChangedEventArgs<object, object> e, string name)
        {
            SwitchPropertyEventArgs ea = new SwitchPropertyEventArgs();
            ea.Name = name;
            // Handlers run while the registry lock is held. A handler that registers from another
            // thread would block until all handlers return.
            lock (s_SwitchPropertyEventHandlers)
            {
                Set<VoidFunctor<object, SwitchPropertyEventArgs>> set = s_SwitchPropertyEventHandlers[name];
                if (set != null)
                {
                    foreach (VoidFunctor<object, SwitchPropertyEventArgs> vf in set)
                    {
                        // Listeners receive a null sender. Only the dictionary name is passed on.
                        vf(null, ea);
                    }
                }
            }
        }

        #endregion

        #region Selection set accessors in the data model

        /// <summary>
        /// Gets the default read set.
        /// </summary>
        /// <value>The default read set.</value>
        public IReadSet<object> DefaultReadSet
        {
            get
            {
                return ReadSet("default");
            }
        }

        /// <summary>
        /// Gets the default change set.
        /// </summary>
        /// <value>The default change set.</value>
        public IChangeSet<object> DefaultChangeSet
        {
            get
            {
                return ChangeSet("default");
            }
        }

        /// <summary>
        /// Gets a read set.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public IReadSet<object> ReadSet(string name)
        {
            return selectionSetDict[name];
        }

        /// <summary>
        /// Gets a change set.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public IChangeSet<object> ChangeSet(string name)
        {
            return selectionSetDict[name];
        }

        /// <summary>
        /// Gets the standard default read set, which is just the "default" set.
        /// </summary>
        public static IReadSet<object> StandardDefaultReadSet
        {
            get
            {
                return StandardReadSet("default");
            }
        }

        /// <summary>
        /// Gets the standard default change set, which is just the "default" set.
        /// </summary>
        public static IChangeSet<object> StandardDefaultChangeSet
        {
            get
            {
                return StandardChangeSet("default");
            }
        }

        /// <summary>
        /// Gets the standard read set; it is shared among all possible objects of a container.
        /// </summary>
        /// <param name="name">The name of the set.</param>
        public static IReadSet<object> StandardReadSet( string name)
        {
            return selectionSetDict[name];
        }

        /// <summary>
        /// Gets the standard change set; it is shared among all possible objects of a container.
        /// </summary>
        /// <param name="name">The name of the set.</param>
        public static IChangeSet<object> StandardChangeSet(string name)
        {
            return selectionSetDict[name];
        }

        /// <summary>
        /// Gets the standard read set. After a timeout (5 sec.) the set and all associated change set gets cleared.
        /// </summary>
        /// <param name="name">The name of the set.</param>
        /// <returns></returns>
        public static IReadSet<object> StandardTimedReadSet(string name)
        {
            return timedSelectionSetDict[name];
        }

        /// <summary>
        /// Gets the standard change set. After a timeout (5 sec.) the set and all associated read set gets cleared.
        /// </summary>
        /// <param name="name">The name of the set.</param>
        public static IChangeSet<object> StandardTimedChangeSet(string name)
        {
            return timedSelectionSetDict[name];
        }

        #endregion

        #region Forests for SignalChainViewContainers

        private static ExtendedDictionary<string, IForest<object>> m_LeftPinForests = new ExtendedDictionary<string,IForest<object>>();

        private static ExtendedDictionary<string, IForest<object>> m_RightPinForests = new ExtendedDictionary<string, IForest<object>>();

        /// <summary>
        /// Clears all signal chain forests.
        /// </summary>
        public static void ClearSignalChainForests()
        {
            m_LeftPinForests.Clear();
            m_RightPinForests.Clear();
        }

        /// <summary>
        /// Gets the left pin forest.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static IForest<object> GetLeftPinForest(string name)
        {
            return m_LeftPinForests[name];
        }

        /// <summary>
        /// Sets the left pin forest.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="f">The f.</param>
        public static void SetLeftPinForest(string name, IForest<object> f)
        {
            m_LeftPinForests[name] = f;
        }

        /// <summary>
        /// Gets the right pin forest.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static IForest<object> GetRightPinForest(string name)
        {
            return m_RightPinForests[name];
        }

        /// <summary>
        /// Sets the right pin forest.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="f">The f.</param>
        public static void SetRightPinForest(string name, IForest<object> f)
        {
            m_RightPinForests[name] = f;
        }

        /// <summary>
        /// Provides all available signal chain forest names ...
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> GetSignalChainForestNames()
        {
            Set<string> names = new Set<string>();
            // Names found in both maps appear only once.
            names.Add(m_LeftPinForests.Keys);
            names.Add(m_RightPinForests.Keys);
            return names;
        }
        #endregion

        #region Deserialize support

        /// <summary>
        /// Converts the string to indent strings.
        /// </summary>
        /// <param name="eN">The IEnumerable&lt;string&gt; containing the strings.</param>
        /// <returns></returns>
        public static string ConvertToString(IEnumerable<string> eN)
        {
            // Each entry is wrapped on its own, and entries are separated by exactly one line
            // break. An empty sequence gives an empty string.
            StringBuilder resultString = new StringBuilder();

            bool first = true;
            foreach (string n in eN)
            {
                string beautifiedIndentedString = Beautify(n);

                if (first)
                {
                    first = false;
                }
                else
                {
                    resultString.AppendLine();
                }

                resultString.Append(beautifiedIndentedString);
            }

            return resultString.ToString();
        }

        /// <summary>
        /// Returns null unless both endpoints are ports. The replaced link may be null or a
        /// non-link, in which case it is passed on as null.
        /// </summary>
        public static string GetPotentialLinkInfo(ISystemConfiguration sC, object startNode, object endNode, object replacedLink)
        {
            IPort p1 = startNode as IPort;
            IPort p2 = endNode as IPort;
            ILink link = replacedLink as ILink;

            if (p1 == null || p2 == null)
            {
                return null;
            }

            return ConvertToString(sC.CheckPortCombination(p1, p2, link).LinkInformation);
        }

        public static string GetObjectStateInfo(ISystemConfiguration sC, object obj)
        {
            ISignalChainElement sCE = obj as ISignalChainElement;
            if (sCE == null)
            {
                return null;
            }

            // Blocks, sub-blocks and ports must belong to sC to report a status. Other signal
            // chain elements skip these membership checks.
            IBlock b = obj as IBlock;
            if (b != null && !sC.IsPartOfConfiguration(b))
            {
                return null;
            }

            ISubBlock sB = obj as ISubBlock;
            if (sB != null && !sC.IsPartOfConfiguration(sB))
            {
                return null;
            }

            IPort p = obj as IPort;
            if (p != null && !sC.IsPartOfConfiguration(p))
            {
                return null;
            }
            return ConvertToString(sC.GetStatusInformation(sCE));
        }

        static public int BeautifyMaxLineLength = 110; 
        /// <summary>
        /// Fixed once from the initial BeautifyMaxLineLength. Changing BeautifyMaxLineLength later
        /// does not move this value, so set both together.
        /// </summary>
        static public int BeautifyStartLookingForBreak = BeautifyMaxLineLength - 10;
        static public int BeautifyIndent = 4;
 
        private static void DoAppend(StringBuilder sB, string s, int numIndent, int start, int end)
        {
            for (int i = 0; i < numIndent; i++)
            {
                sB.Append(' ');
            }

            // end < 0 marks the final segment. It takes the rest of s with no line break, so
            // joined output never ends in an empty line.
            if (end >= 0)
            {
                sB.AppendLine(s.Substring(start, end - start));
            }
            else
            {
                sB.Append(s.Substring(start));
            }

        }

        /// <summary>
        /// Wraps one status or link message for display. Lines longer than BeautifyMaxLineLength
        /// are broken at spaces, and continuation lines are indented further.
        /// </summary>
        public static string Beautify(string s)
        {
            int length = s.Length;
            int lastBreak = 0;
            int currentIndent = 0;
            StringBuilder sB = new StringBuilder();

            int indentAtEndOfLine = -1;

            // Wraps only while the rest is longer than BeautifyMaxLineLength (110). Each pass
            // searches for a break from lastBreak + BeautifyStartLookingForBreak (100). So a
            // wrapped line holds at least 100 characters before a break is taken.
            while (length - lastBreak > BeautifyMaxLineLength)
            {
                // Measures leading spaces only once per logical line, at its start. currentIndent
                // takes the same value, so the first segment keeps its original spacing: the
                // spaces are skipped in s and written again by DoAppend.
                if (indentAtEndOfLine < 0)
                {
                    int start = lastBreak;
                    // Stops at length, so a string made only of spaces can't index past its end.
                    while (lastBreak < length && s[lastBreak] == ' ')
                    {
                        lastBreak++;
                    }


                    indentAtEndOfLine = lastBreak - start;
                    currentIndent = indentAtEndOfLine;
 
                }

                int lb = lastBreak;

                int indentNextLine = 0;
                int i;
                // The loop runs only while lb == lastBreak, so it stops at the first newline or
                // space at or after offset 100. The i-- in the space case undoes the loop's i++,
                // so after the loop i is the space itself and the space is cut from the emitted
                // line. After a newline, i ends one past it and the newline stays in the
                // substring.
                for (i = lastBreak + BeautifyStartLookingForBreak; lb == lastBreak && i < length ; i++)
                {
                    switch (s[i])
                    {
                        case '\n':
                            // A newline in the source ends the logical line. The next segment gets
                            // the original indent back, and indentAtEndOfLine = -1 makes the next
                            // pass measure that segment's own leading spaces again.
                            indentNextLine = indentAtEndOfLine;
                            indentAtEndOfLine = -1;
                            lb = i + 1;
                            break;

                        case ' ':
                            // A soft wrap at a space indents the continuation line by
                            // BeautifyIndent (4) more than the logical line's leading spaces.
                            // Example: a line with 2 leading spaces continues at 6.
                            indentNextLine = indentAtEndOfLine + BeautifyIndent;
                            lb = i+1;
                            i--;
                            break;

                    }
                }


                // If there is no space or newline from offset 100 to the end of the string, the
                // rest can't be wrapped. It is emitted unchanged on one line by the tail append
                // below.
                if (lb == lastBreak)
                {
                    break;
                }

                DoAppend(sB, s, currentIndent, lastBreak, i);

                lastBreak = lb;
                currentIndent = indentNextLine;
                

            }
            // Appends the tail without a trailing newline. When the whole string fits, this is the
            // only output: the input prefixed by currentIndent spaces, which is 0 in that case.
            if (lastBreak < length)
            {
                DoAppend(sB, s, currentIndent, lastBreak, -1);
            }

            return sB.ToString();
            

        }

        /// <summary>
        /// Gathers user attribute names from every device block's config data. Duplicates are
        /// dropped, and the first-seen order is kept through the set and list pair.
        /// </summary>
        public static IEnumerable<string> GetDeviceUserAttributeNames(ISystemConfiguration sC)
        {
            if (sC == null)
            {
                return new EmptyEnumerable<string>();
            }

            ISystemConfigurationComponent sCC = sC.GetComponent(ComponentType.Device);
            if (sCC == null)
            {
                return new EmptyEnumerable<string>();
            }

            Set<string> allNames = new Set<string>();
            IList<string> orderedList = new List<string>();

            foreach (object treeRoot in sCC.TreeRoots)
            {
                ITreeItem devHw = treeRoot as ITreeItem;
                if (devHw == null)
                {
                    continue;
                }

                IList l = devHw.ExistingBlocks;
                if (l == null)
                {
                    continue;
                }

                foreach (object o in l)
                {
                    // Direct cast: every entry in ExistingBlocks must be an IBlock, or an
                    // InvalidCastException ends the whole collection.
                    IBlock sb = (IBlock)o;
                    IConsistentNode node = sb.ConfigData;
                    if (node == null)
                    {
                        continue;
                    }

                    IConsistentValue configVal;

                    // Disabled values are skipped just like missing ones.
                    if (node.TryGetValue("DeviceAttributes\\UserAttributeNames",out configVal) &&
                        configVal != null && configVal.Enabled)
                    {
                        IEnumerable<string> l2 = configVal.Value as IEnumerable<string>;

                        if (l2 == null)
                        {
                            continue;
                        }

                        foreach (string s in l2)
                        {
                            if (!(allNames.IsIn(s)))
                            {
                                allNames.Add(s);
                                orderedList.Add(s);
                            }

                        }

                    }
                }


            }
            return orderedList;
        }
#endregion

    }
}
