/*
 * Registers handlers that build read sets, set-based properties and tree appearance functors.
 * Working views are resolved by name from the system configuration, and WorkingViewPinsReadSet
 * takes them from a name list or from interpreted children.
 * SystemConfigurationComponentReadSetInterpreter builds a set that is refilled on configuration
 * events and unsubscribes when disposed. Color and FontStyle produce values that
 * TreeAppearanceFunctor reads by Role.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.GraphAlgorithms;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.ReadSet;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.Forest;
using torneTec.ConfigurationDesk.HCSAccess.SignalChain;
using torneTec.HostCoreServer.SystemConfiguration;
using ConfigSubBlocks = System.Collections.ObjectModel.Collection<torneTec.HostCoreServer.SystemConfiguration.ISystemConfigurationComponent>;



namespace torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter
{
    partial class Interpreter
    {
        #region AddReadSetInterpreter

        private void AddReadSetInterpreter()
        {
            sI.AddInterpreterFunctor("WorkingView", WorkingViewInterpreter);
            sI.AddInterpreterFunctor("WorkingViewPinsReadSet", WorkingViewPinsReadSetInterpreter);
            sI.AddInterpreterFunctor("PropertyBasedReadSet", PropertyBasedReadSetInterpreter);
            sI.AddInterpreterFunctor("SetBasedProp", SetBasedPropInterpreter);
            sI.AddInterpreterFunctor("TreeAppearanceFunctor", TreeAppearanceFunctorInterpreter);
            sI.AddInterpreterFunctor("Color", ColorInterpreter);
            sI.AddInterpreterFunctor("FontStyle",FontStyleInterpreter);
            sI.AddInterpreterFunctor("SystemConfigurationComponentReadSet", SystemConfigurationComponentReadSetInterpreter);
        }

        /// <summary>
        /// Returns the arrangement named by Name, or null when there is no configuration or no
        /// Name.
        /// </summary>
        private object WorkingViewInterpreter(XmlNode node)
        {
            if(systemConfiguration == null)
            {
                return null;
            }
            string n = GetNameAttribute(node, null);
            if(n==null)
            {
                return null;
            }
            return systemConfiguration.GetArrangementByName(n);
        }

        private object WorkingViewPinsReadSetInterpreter(XmlNode node)
        {
           

            WorkingViewPinsReadSet<object> workingViewPinsReadSet = new WorkingViewPinsReadSet<object>();
            // WorkingViewNames is split on commas without trimming: "A,B" looks up A and B, while
            // "A, B" looks up " B".
            string wVNames = GetStringAttribute(node, "WorkingViewNames", null);

            if (wVNames != null)
            {
                string[] names = wVNames.Split(',');
                
                // Names are resolved when the read set calls the finder, not now. All additions
                // happen within one transaction on the change set.
                workingViewPinsReadSet. AddWorkingViewFinder(delegate(IChangeSet<IArrangement> workingViews)
                {
                    if (systemConfiguration == null)
                    {
                        return;
                    }
                    workingViews.BeginTransaction(false);
                    foreach (string name in names)
                    {
                        IArrangement arr = systemConfiguration.GetArrangementByName(name);
                        if (arr != null)
                        {
                            workingViews.Add(arr);
                        }
                    }
                    workingViews.EndTransaction();
                });
            }
            
            // Children that interpret to arrangements are added directly, alongside any named
            // ones.
            foreach (object child in sI.GetInterpretAllChildren(node))
            {
                IArrangement workingView = child as IArrangement;
                if (workingView != null)
                {
                    workingViewPinsReadSet.AddWorkingView(workingView);
                }
            }
            return workingViewPinsReadSet;
        }
        
        /// <summary>
        /// The roles Value and Property fill the inputs. The property is required; the value may
        /// stay null.
        /// </summary>
        private object PropertyBasedReadSetInterpreter(XmlNode node)
        {
            object value = null;
            IProperty<object, object> property = null;

            foreach (XmlNode child in node.ChildNodes)
            {
                object ret = sI.Interpret(child);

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
                    case "Value":
                        value = ret;
                        break;

                    case "Property":
                        property = GetAsProperty(ret);
                        break;
                }
            }

            if (property == null)
            {
                return null;
            }

            return new PropertyBasedReadSet<object, object>(property, value);
        }

        /// <summary>
        /// Type is parsed with Enum.Parse, case-sensitively, so any ComponentType member name
        /// works. An unknown name throws ArgumentException, which is caught below and gives null.
        /// </summary>
        private object SystemConfigurationComponentReadSetInterpreter(XmlNode node)
        {
            if (systemConfiguration == null)
            {
                return null;
            }

            if (node == null)
            {
                return null;
            }

            string t;
            if (!HasAttribute(node, "Type", out t))
            {
                return null;
            }

            try
            {
                ComponentType cT = (ComponentType)Enum.Parse(typeof(ComponentType), t, false);

                ISystemConfigurationComponent scc = systemConfiguration.GetComponent(cT);

                // The set starts empty and is refilled whenever the configuration raises
                // ConfigurationElementsChanged or BlockChanged.
                Set<object> set = new Set<object>();
                 
                UpdateSetFromConfigurationElements setFromConfigurationElements = delegate(object sender, ConfigurationElementsChangedEventArgs e)
                                                      {
                                                          UpdateSystemConfigurationComponentReadSet(scc, set);
                                                      };
                UpdateSetFromBlockChanged blockChanged = delegate(object sender, BlockChangedEventArgs e)
                                              {
                                                  UpdateSystemConfigurationComponentReadSet(scc, set);
                                              };

                // The Invoke method groups are stored as EventHandler instances, so exactly these
                // can be removed when the set is disposed.
                EventHandler<ConfigurationElementsChangedEventArgs> configurationElementsHandler = setFromConfigurationElements.Invoke;
                systemConfiguration.ConfigurationElementsChanged += configurationElementsHandler;
                EventHandler<BlockChangedEventArgs> blockChangedHandler = blockChanged.Invoke;
                systemConfiguration.BlockChanged += blockChangedHandler;

                VoidFunctor<DisposableBase, EventArgs> unregDel = delegate(DisposableBase b, EventArgs c)
                                                                      {
                                                                          systemConfiguration.ConfigurationElementsChanged -= configurationElementsHandler;
                                                                          systemConfiguration.BlockChanged -= blockChangedHandler;
                                                                      };
                // Disposing the set detaches both handlers from the configuration.
                set.DisposeEvent += unregDel;

                return set;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Clears the set, then walks from the component's non-null tree roots. The walk uses a
        /// forest that combines the tree-item hierarchy with sub-blocks, ITreeItem blocks and inner
        /// and outer ports. Every leaf the depth-first search reaches is added. A null component
        /// leaves the set empty.
        /// </summary>
        private void UpdateSystemConfigurationComponentReadSet(ISystemConfigurationComponent scc,
            Set<object> set)
        {
            set.Clear();
            if (scc != null)
            {
            
                System.Collections.IList configRoots = scc.TreeRoots;
                System.Collections.Generic.List<object> pseudoroots = new System.Collections.Generic.List<object>();
                foreach (object o in configRoots)
                {
                    if (o != null)
                    {
                        pseudoroots.Add(o);
                    }
                }
                IForest<object> treeItemForest = ForestCreator.TreeItemHierarchy<object>(scc, systemConfiguration);
                ISubBlockForest<object> subBlockForest = new ISubBlockForest<object>();
                subBlockForest.WithITreeItemBlocks = true;
                subBlockForest.InnerPorts = true;
                subBlockForest.OuterPorts = true;
                CombineForestsForest<object> totalForest = new CombineForestsForest<object>();
                totalForest.AddForest(treeItemForest);
                totalForest.AddForest(subBlockForest);
                DepthFirstSearch<object> dFS = new DepthFirstSearch<object>();
                dFS.LeafVisit = delegate(object lf, object p)
                                    {
                                        set.Add(lf);
                                    };


                dFS.Apply(totalForest, pseudoroots);
            }
        }
        


        /// <summary>
        /// The roles InValue, OutValue and ReadSet fill the inputs; the read set is required.
        /// </summary>
        private object SetBasedPropInterpreter(XmlNode node)
        {
            object valueIn = null;
            object valueOut = null;
            IReadSet<object> set = null;

            foreach (XmlNode child in node.ChildNodes)
            {
                object ret = sI.Interpret(child);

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
                    case "InValue":
                        valueIn = ret;
                        break;

                    case "OutValue":
                        valueOut = ret;
                        break;

                    case "ReadSet":
                        set = GetAsReadSet(ret);
                        break;
                }
            }

            if (set == null)
            {
                return null;
            }

            return new SetBasedProperty<object, object>(set, valueIn, valueOut);
        }

        /// <summary>
        /// Collects ForeColor, BackColor and FontStyle from children by Role. A conversion that
        /// fails or throws leaves that setting off.
        /// </summary>
        private object TreeAppearanceFunctorInterpreter(XmlNode node)
        {
            Color foreColor = default(Color);
            bool hasForeColor = false;

            Color backColor = default(Color);
            bool hasBackColor = false;

            bool hasFontStyle = false;
            FontStyle fontStyle = FontStyle.Regular;

            foreach (XmlNode child in node.ChildNodes)
            {
                object ret = sI.Interpret(child);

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
                    case "ForeColor":
                        try
                        {
                            hasForeColor = GetAsColor(ret, out foreColor);
                        }
                        catch
                        {
                        }
                        break;

                    case "BackColor":
                        try
                        {
                            hasBackColor = GetAsColor(ret, out backColor);
                        }
                        catch
                        {
                        }
                        break;
                    case "FontStyle":
                        try
                        {
                            hasFontStyle = GetAsFontStyle(ret, out fontStyle);
                        }
                        catch
                        {
                        }
                        break;
                }
            }

            // The functor changes only rows whose current background brightness is at least 0.9.
            // White (brightness 1.0) is adjusted, while a darker highlight such as brightness 0.5
            // is left alone. The new font keeps the old font's family and size and takes the new
            // style.
            return
                new VoidFunctor<IAppearance>(delegate(IAppearance app)
                                                 {
                                                     if(app.BackColor.GetBrightness() <0.9)
                                                     {
                                                         return;
                                                     }

                                                     if (hasBackColor)
                                                     {
                                                         app.BackColor = backColor;
                                                     }

                                                     if (hasForeColor)
                                                     {
                                                         app.ForeColor = foreColor;
                                                     }

                                                     if (hasFontStyle)
                                                     {
                                                         app.Font = new Font(app.Font, fontStyle);
                                                     }
                                                 });
        }

        /// <summary>
        /// Name gives a named colour. Otherwise any of R, G or B gives an RGB colour with missing
        /// components set to 0, so R="255" alone gives red. Values outside 0 to 255 make
        /// Color.FromArgb throw, and no colour attributes give null.
        /// </summary>
        private object ColorInterpreter(XmlNode node)
        {
            string colorName = GetNameAttribute(node, null);
            if(colorName != null)
            {
                return Color.FromName(colorName);
            }

            string dummy;
            if (HasAttribute(node, "R", out dummy) || HasAttribute(node, "G", out dummy) || HasAttribute(node, "B", out dummy))
            {
                int r = GetIntAttribute(node, "R", 0);
                int g = GetIntAttribute(node, "G", 0);
                int b = GetIntAttribute(node, "B", 0);
                return Color.FromArgb(r, g, b);
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive names map to boxed FontStyle values; anything else gives null.
        /// </summary>
        private object FontStyleInterpreter(XmlNode node)
        {
            string fontStyleName = GetNameAttribute(node, null);
            if (fontStyleName != null)
            {
                switch (fontStyleName)
                {
                    case "Bold":
                        return FontStyle.Bold;
                    case "Italic":
                        return FontStyle.Italic;
                    case "Regular":
                        return FontStyle.Regular;
                    case "Strikeout":
                        return FontStyle.Strikeout;
                    case "Underline":
                        return FontStyle.Underline;
                }
            }

            return null;
        }

        #endregion
    }
}
