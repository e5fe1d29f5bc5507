namespace torneTec.ProjectExperimentControls.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using torneTec.Common.DataTypes;
    using torneTec.Common.FeatureManager;
    using torneTec.Common.Types.Utilities;
    using torneTec.ProjectExperimentControls.Interfaces;
    using torneTec.ProjectExperimentControls.Resources;
    using torneTec.ProjectExperimentInternalLib5;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// This class represents NavigatorItems within a Navigator Tree control.
    /// </summary>
    public class NavigatorItemBaseModel : INotifyPropertyChanged, IDisposable, IDSNavigatorItemEvents3, INavigatorItemBase
    {
        #region static

        #region static fields

        /// <summary>
        /// List of bitmap sources (maped by index) for icons in tree view.
        /// </summary>
        private static readonly List<BitmapSource> ListOfIcons = new List<BitmapSource>();

        /// <summary>
        /// List of bitmap sources (maped by index) for state icons in tree view.
        /// </summary>
        private static readonly List<BitmapSource> ListOfStateIcons = new List<BitmapSource>();

        /// <summary>
        /// List of bitmap sources (maped by index) for overlay icons in tree view.
        /// </summary>
        private static readonly List<BitmapSource> ListOfOverlayIcons = new List<BitmapSource>();

        /// <summary>
        /// The map of item types to image URIs.
        /// </summary>
        private static Dictionary<ItemType, string> typeToIconMap;

        /// <summary>
        /// The map of item types to bitmap sources.
        /// </summary>
        private static Dictionary<ItemType, BitmapSource> typeToBitmapSource;

        /// <summary>
        /// The project manager
        /// </summary>
        private static IDSProjectManager3 projectManager;

        /// <summary>
        /// The feature manager
        /// </summary>
        private static IDSFeatureManager featureManager;

        /// <summary>
        /// The search item
        /// </summary>
        private static IDSNavigatorItem searchItem;

        #endregion static fields

        #region static properties

        /// <summary>
        /// Gets the list of bitmap sources (maped by index) for icons in tree view.
        /// </summary>
        /// <value>
        /// A list of bitmap sources (maped by index) for icons in tree view.
        /// </value>
        public static List<BitmapSource> IconList
        {
            get
            {
                return ListOfIcons;
            }
        }

        /// <summary>
        /// Gets the list of bitmap sources (maped by index) for state icons in tree view.
        /// </summary>
        /// <value>
        /// A list of bitmap sources (maped by index) for state icons in tree view.
        /// </value>
        public static List<BitmapSource> StateIconList
        {
            get
            {
                return ListOfStateIcons;
            }
        }

        /// <summary>
        /// Gets the list of bitmap sources (maped by index) for overlay icons in tree view.
        /// </summary>
        /// <value>
        /// A list of bitmap sources (maped by index) for overlay icons in tree view.
        /// </value>
        public static List<BitmapSource> OverlayIconList
        {
            get
            {
                return ListOfOverlayIcons;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show all items.
        /// </summary>
        /// <value>
        /// A value indicating whether to show all items.
        /// </value>
        public static bool ShowAllItems { get; set; }
        #endregion static properties

        #region static methods

        /// <summary>
        /// Gets a value indicating whether the sub item is part of the parent item or is the parent itself.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="subItem">The sub item.</param>
        /// <returns>
        /// Value indicating whether the sub item is part of the parent item or is the item itself.
        /// </returns>
        public static bool IsSubItem(INavigatorItemBase parentItem, INavigatorItemBase subItem)
        {
            bool isSubItem = subItem == parentItem;
            if (!isSubItem)
            {
                // The lambda compares each child with parentItem, which never matches, so in
                // effect only the recursive descent into the children decides the result.
                if (parentItem.Children.Any(navigatorItem => navigatorItem == parentItem || IsSubItem(navigatorItem, subItem)))
                {
                    isSubItem = true;
                }
            }

            return isSubItem;
        }

        public bool IsMoving { get; set; }

        #region IMultiSelectCommand Members

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get { return string.Empty; }
        }
        #endregion IMultiSelectCommand Members


        #region Read methods
        /// <summary>
        /// Gets the List of all selected main items or selected sub nodes of a main item.
        /// </summary>
        /// <param name="navigatorItem">The navigator item. If it is <code>null</code> or there are no selected items an empty list is returned.</param>
        /// <param name="checkedItems">if set to <c>true</c> the checked items are taken for selection.</param>
        /// <returns>All selected items or an empty list of the parameter item isn't selected.</returns>
        public static IList<INavigatorItemBase> GetSelectedItems(INavigatorItemBase navigatorItem, bool checkedItems = false)
        {
            List<INavigatorItemBase> selectedItems = new List<INavigatorItemBase>();

            if (navigatorItem != null)
            {
                // Checked mode uses only the checked state; otherwise single or multi selection
                // counts.
                bool isSelected = checkedItems ? navigatorItem.IsItemChecked : navigatorItem.IsItemSelected || navigatorItem.IsMultiSelected;
                if (isSelected && !selectedItems.Contains(navigatorItem))
                {
                    selectedItems.Add(navigatorItem);
                }

                foreach (var child in navigatorItem.Children)
                {
                    selectedItems.AddRange(GetSelectedItems(child, checkedItems));
                }
            }

            return selectedItems;
        }

        public void Rename()
        {
            NavigatorItems items = new NavigatorItems();

            IEnumerable<INavigatorItemBase> selectedItems;

            // Without a root parent only this item is renamed, and the call below then runs only
            // when this item is itself a root.
            if (this.RootItemParent == null)
            {
                selectedItems = new List<INavigatorItemBase>() { this };
            }
            else
            {
                selectedItems = NavigatorItemBaseModel.GetSelectedItems(this.RootItemParent);
            }

            foreach (NavigatorItemBaseModel navigatorItemBase in selectedItems)
            {
                items.Add(navigatorItemBase.NavigatorItemInterface, 0);
            }

            var rootParent = this.RootItemParent ?? this as NavigatorRootItemModel;
            // The numbers are passed to the tree callback as they stand and are not interpreted
            // here.
            rootParent?.TreeViewCallback.HandleContextCommandShortcuts(items, 113u, 3932161u, 256);
        }

        /// <summary>
        /// Gets the List of all selected main items or selected sub nodes of a sub tree.
        /// </summary>
        /// <param name="navigatorItem">The navigator item. If it is <code>null</code> or there are no selected items an empty list is returned.</param>
        /// <param name="selectedList">The list reference containing selected items.</param>
        public static void AddSelectedItemsToList(INavigatorItemBase navigatorItem, ref IDSNavigatorItems selectedList, bool checkedItems = false)
        {
            if (navigatorItem != null)
            {
                bool isSelected = checkedItems ? navigatorItem.IsItemChecked : navigatorItem.IsItemSelected || navigatorItem.IsMultiSelected;
                if (isSelected)
                {
                    bool parentIsActive = true;
                    if (navigatorItem.NavigatorRootItemParent != null)
                    {
                        parentIsActive = navigatorItem.NavigatorRootItemParent.IsActive;
                    }

                    // Items of inactive roots are skipped unless they are experiments, and items
                    // in in-place editing are never included.
                    if ((navigatorItem.IsActive && parentIsActive) || navigatorItem is IExperiment)
                    {
                      if (!navigatorItem.IsInInplaceEditingMode)
                      {
                        selectedList.Add(((NavigatorItemBaseModel)navigatorItem).NavigatorItemInterface, 0);
                      }
                    }
                }

                foreach (var child in navigatorItem.Children)
                {
                    AddSelectedItemsToList(child, ref selectedList, checkedItems);
                }
            }
        }

        #endregion Read methods

        #region static init methods

        /// <summary>
        /// Initializes the static fields.
        /// </summary>
        private static void InitializeStaticFields()
        {
            // The icon maps are built once per process. The assembly name comes from the calling
            // assembly, so the pack URIs point at the Images folder of that assembly.
            if (typeToIconMap == null)
            {
                Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
                string assemblyName = assembly.GetName().Name;

                typeToIconMap = new Dictionary<ItemType, string>
                {
                  {
                    ItemType.Generic, GetImageUri(assemblyName, "none.png")
                  },
                  {
                    ItemType.Project, GetImageUri(assemblyName, "project.png")
                  },
                  {
                    ItemType.Experiment, GetImageUri(assemblyName, "experiment.png")
                  },
                  {
                    ItemType.Group, GetImageUri(assemblyName, "folder.png")
                  },
                  {
                    ItemType.XilTestbench, GetImageUri(assemblyName, "layout.png")
                  },
                  {
                    ItemType.Signal_Description_File, GetImageUri(assemblyName, "vardesc.png")
                  },
                  {
                    ItemType.NavItemGroup, GetImageUri(assemblyName, "group.png")
                  },
                  {
                    ItemType.RawData, GetImageUri(assemblyName, "file.png")
                  },
                  {
                    ItemType.MeasurementReplay, GetImageUri(assemblyName, "dataset.png")
                  },
                  {
                    ItemType.ModelDevice, GetImageUri(assemblyName, "device.png")
                  },
                  {
                    ItemType.SIGNAL_DESC, GetImageUri(assemblyName, "vardesc.png")
                  },
                };
            }

            if (typeToBitmapSource == null)
            {
                typeToBitmapSource = new Dictionary<ItemType, BitmapSource>();

                foreach (var item in typeToIconMap)
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    // A bad URI leaves the image uninitialized, but it is still stored so the map
                    // lookup never fails.
                    try
                    {
                        bitmapImage.UriSource = new Uri(item.Value, UriKind.RelativeOrAbsolute);
                        bitmapImage.EndInit();
                    }
                    catch (UriFormatException)
                    {
                    }

                    typeToBitmapSource[item.Key] = bitmapImage;
                }
            }
        }
        #endregion static init methods

        #region static helper methods
        
        /// <summary>
        /// Converts an enum value with flag values to a string.
        /// </summary>
        /// <param name="enumType">Type of the enum.</param>
        /// <param name="flags">The flags.</param>
        /// <returns>The string representation of the enum flags.</returns>
        private static string EnumValuesToString(Type enumType, int flags)
        {
            StringBuilder sbValues = new StringBuilder();
            Array values = Enum.GetValues(enumType);
            int countSetValues = 0;
            foreach (Enum enumValue in values)
            {
                // Zero-valued enum members never match, so a flags value of 0 yields an empty
                // string.
                if ((flags & Convert.ToInt32(enumValue)) != 0)
                {
                    if (countSetValues > 0)
                    {
                        sbValues.Append(", ");
                    }

                    sbValues.Append(enumValue);
                    countSetValues++;
                }
            }

            return sbValues.ToString();
        }

        /// <summary>
        /// Gets an image URI combined with the assembly name.
        /// </summary>
        /// <param name="assemblyName">The assembly name.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>An image URI combined with the assembly name.</returns>
        private static string GetImageUri(string assemblyName, string fileName)
        {
            return string.Format("pack://application:,,,/{0};component/Images/{1}", assemblyName, fileName);
        }

        #endregion static helper methods

        #region static properties

        /// <summary>
        /// Gets the ProjectManager.
        /// </summary>
        /// <value>The ProjectManager.</value>
        public static IDSProjectManager3 ProjectManager
        {
            get
            {
                // The lookup is cached only once it succeeds; a null result is retried on the next
                // access.
                return projectManager ?? (projectManager = ServiceAccess.GetService<IDSProjectManager>() as IDSProjectManager3);
            }
        }

        /// <summary>
        /// Gets or sets the Feature manager
        /// </summary>
        public static IDSFeatureManager FeatureManager
        {
            get
            {
                return featureManager ?? (featureManager = ServiceAccess.GetService<IDSFeatureManager>());
            }

            set
            {
                featureManager = value;
            }
        }

        /// <summary>
        /// Gets the item for searching all instances of the Project Manager.
        /// </summary>
        /// <returns>Search item for all known instances.</returns>
        protected static IDSNavigatorItem SearchItem
        {
            get
            {
                return searchItem ?? (searchItem = ProjectManager.NewItem());
            }
        }
        #endregion static properties
        #endregion static methods
        #endregion static

        /// <summary>
        /// Occurs when [icon changed].
        /// </summary>
        public event IconSourceChangedEventHandler IconSourceChanged;

        /// <summary>
        /// Occurs when [modified flag changed].
        /// </summary>
        public event ModifiedFlagChangedEventHandler ModifiedFlagChanged;

        /// <summary>
        /// An event to notify the NavigatorView that the DisplayName changed
        /// </summary>
        public event DisplayNameChangedEventHandler DisplayNameChanged;

        /// <summary>
        /// Occurs when [selection changed].
        /// </summary>
        public event SelectedEventHandler SelectionChanged;

        /// <summary>
        /// Occurs when [checked state changed].
        /// </summary>
        public event CheckedEventHandler CheckedStateChanged;

        /// <summary>
        /// Occurs when [active state changed].
        /// </summary>
        public event ActiveStateChangedEventHandler ActiveStateChanged;

        /// <summary>
        /// Occurs when [expanded state changed].
        /// </summary>
        public event ExpandedEventHandler ExpandedStateChanged;

        /// <summary>
        /// Occurs when [extended flags changed].
        /// </summary>
        public event ExtendedFlagsEventHandler ExtendedFlagsChanged;

        /// <summary>
        /// Occurs when [flags changed].
        /// </summary>
        public event FlagsEventHandler FlagsChanged;

        /// <summary>
        /// The index in collection
        /// </summary>
        private int indexInCollection = -1;

        /// <summary>
        /// The connection point cookie
        /// </summary>
        private int connectionPointCookie = -1;

        /// <summary>
        /// The event property setters
        /// </summary>
        private Dictionary<string, Action<IDSNavigatorItem7>> eventPropertySetters;

        /// <summary>
        /// The dependent properties setters
        /// </summary>
        private Dictionary<string, Action<object>> dependentPropertiesSetters;

        /// <summary>
        /// The lock flags
        /// </summary>
        private bool lockChangeViewFlags;

        /// <summary>
        /// The is selected?
        /// </summary>
        private bool isSelected = false;

        /// <summary>
        /// The is active?
        /// </summary>
        private bool isActive = true;

        /// <summary>
        /// The dependency order property?
        /// </summary>
        private int dependencyOrderPosition;

        /// <summary>
        /// is in inplace editing mode?
        /// </summary>
        private bool isInInplaceEditingMode;

        /// <summary>
        /// is modified flag?
        /// </summary>
        private bool isModified = false;

        /// <summary>
        /// Custom icon
        /// </summary>
        private BitmapSource customIcon;

        /// <summary>
        /// The user data unknown
        /// </summary>
        private string userDataUnknown;

        /// <summary>
        /// The linked item
        /// </summary>
        private INavigatorItemBase linkedItem;

        /// <summary>
        /// The state icon source
        /// </summary>
        private BitmapSource stateIconSource = null;

        /// <summary>
        /// The overlay icon source
        /// </summary>
        private BitmapSource overlayIconSource = null;

        /// <summary>
        /// Is object disposed?
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The identifier
        /// </summary>
        private int iconId;

        /// <summary>
        /// The state icon identifier
        /// </summary>
        private int stateIconId;

        /// <summary>
        /// The overlay icon identifier
        /// </summary>
        private int overlayIconId;

        /// <summary>
        /// The text mode
        /// </summary>
        private tagTextStyle textMode = tagTextStyle.styleNone;

        /// <summary>
        /// The text color
        /// </summary>
        private tagColorValue textColor = tagColorValue.colorBlack;

        /// <summary>
        /// The connection point
        /// </summary>
        private IConnectionPoint connectionPoint;

        /// <summary>
        /// The navigator item
        /// </summary>
        private IDSNavigatorItem7 navigatorItemInterface;

        /// <summary>
        /// Is multi selected?
        /// </summary>
        private bool isMultiSelected;

        /// <summary>
        /// Is expanded?
        /// </summary>
        private bool isItemExpanded;

        /// <summary>
        /// The display name
        /// </summary>
        private string displayName;

        /// <summary>
        /// Is checked?
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// The name
        /// </summary>
        private string name;

        /// <summary>
        /// The storage path
        /// </summary>
        private string storagePath;

        /// <summary>
        /// The flags
        /// </summary>
        private int flags;

        /// <summary>
        /// The extended flags
        /// </summary>
        private int extendedFlags;

        /// <summary>
        /// The linked item identifier
        /// </summary>
        private long linkedItemId;

        /// <summary>
        /// The root item parent
        /// </summary>
        private NavigatorRootItemModel navigatorRootItemParent;

        /// <summary>
        /// The item info
        /// </summary>
        private IItemInfo itemInfoValue;

        /// <summary>
        /// The item type
        /// </summary>
        private ItemType type;

        /// <summary>
        /// Is the check box enabled?
        /// </summary>
        private bool isCheckBoxEnabled;

        /// <summary>
        /// Is the item being uninitialized?
        /// </summary>
        private bool uninitializing;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigatorItemBaseModel" /> class.
        /// </summary>
        public NavigatorItemBaseModel()
        {
            Children = new ItemCollectionModel(this);
            LogicalChildren = new ObservableCollection<INavigatorItemBase>();

            InitializeStaticFields();

            Initialize();
        }

        protected void Initialize()
        {
            eventPropertySetters = new Dictionary<string, Action<IDSNavigatorItem7>>
            {
                {
                    "StateIcon", (newValue) =>
                        {
                            StateIconId = newValue.StateImage;
                        }
                },
                {
                    "Flags", (newValue) =>
                        {
                            Flags = newValue.Flags;
                        }
                },
                {
                    "LinkedItem", (newValue) =>
                        {
                            LinkedItemId = newValue.LinkedItem != null ? newValue.LinkedItem.UniqueID : 0x0;
                        }
                },
                {
                    "Type", (newValue) =>
                        {
                            Type = (ItemType)newValue.Type;
                        }
                },
                {
                    "ExtendedFlags", (newValue) =>
                        {
                             ExtendedFlags = newValue.ExtendedFlags;
                        }
                },
                {
                    "DisplayName", (newValue) =>
                        {
                            DisplayName = newValue.DisplayName;
                        }
                },
                {
                    "Name", (newValue) =>
                        {
                            Name = newValue.Name;
                        }
                },
                {
                    "Path", (newValue) =>
                        {
                            StoragePath = newValue.StoragePath;
                        }
                },
                {
                    "UniqueID", (newValue) =>
                        {
                            UniqueId = newValue.UniqueID;
                        }
                },
                {
                    "EntityID", (newValue) =>
                        {
                            EntityId = newValue.EntityID;
                        }
                },
                {
                    "ItemInfo", (newValue) =>
                        {
                            ItemInfoValue.Update(this);
                        }
                },
                {
                    "Icon", (newValue) =>
                        {
                            IconId = newValue.Icon;
                        }
                },
                {
                    "Targets", (newValue) =>
                        {
                            Targets = newValue.Targets;
                        }
                },
                {
                    "HandledDocuments", (newValue) =>
                        {
                            HandledDocuments = newValue.HandledDocuments;
                        }
                },
                {
                    "ComponentName", (newValue) =>
                        {
                            ComponentName = newValue.ComponentName;
                        }
                },
                {
                    "UserDataLong", (newValue) =>
                        {
                            UserDataLong = newValue.UserDataLong;
                        }
                },
                {
                    "Modified", (newValue) =>
                        {
                            Modified = newValue.Modified != 0;
                        }
                },
                {
                    "TextMode", (newValue) =>
                        {
                            TextMode = (tagTextStyle)newValue.TextMode;
                        }
                },
                {
                    "TextColor", (newValue) =>
                        {
                            TextColor = (tagColorValue)Convert.ToInt32(newValue.TextColor);
                        }
                },
                {
                    "ViewFlags", (newValue) =>
                        {
                            SetViewFlags();
                        }
                },
                {
                    "OverlayIcon", (newValue) =>
                        {
                            OverlayIconId = newValue.OverlayImage;
                        }
                },
                {
                    "DependencyOrder", (newValue) =>
                        {
                            DependencyOrderPosition = newValue.DependencyOrderPosition;
                        }
                },
                {
                    "UserDataUnknown", (newValue) =>
                        {
                            SetUserDataUnknown(newValue.UserDataUnknown);
                        }
                },
                {
                    "Parent", SetParent
                }
            };

            dependentPropertiesSetters = new Dictionary<string, Action<object>>
            {
                {
                    "Name", (setterValue) =>
                        {
                            LinkedItem.Name = (string)setterValue;
                        }
                },
                {
                    "DisplayName", (setterValue) =>
                        {
                            LinkedItem.DisplayName = (string)setterValue;
                        }
                },
                {
                    "StoragePath", (setterValue) =>
                        {
                            LinkedItem.StoragePath = (string)setterValue;
                        }
                },
                {
                    "Flags", (setterValue) =>
                        {
                            LinkedItem.Flags = (int)setterValue;
                        }
                },
                {
                    "ExtendedFlags", (setterValue) =>
                        {
                            LinkedItem.ExtendedFlags = (int)setterValue;
                        }
                },
                {
                    "ItemInfoValue", (setterValue) =>
                        {
                            LinkedItem.ItemInfoValue = (IItemInfo)setterValue;
                        }
                },
                {
                    "StateIcon", (setterValue) =>
                        {
                            LinkedItem.StateIconId = (int)setterValue;
                        }
                },
                {
                    "Type", (setterValue) =>
                        {
                            LinkedItem.Type = (ItemType)setterValue;
                        }
                },
                {
                    "IsItemChecked", (setterValue) =>
                        {
                            LinkedItem.IsItemChecked = (bool)setterValue;
                        }
                },
                {
                    "OverlayIcon", (setterValue) =>
                        {
                            LinkedItem.OverlayIconId = (int)setterValue;
                        }
                }
            };
        }
        #region Properties

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="NavigatorItemBase"/> is modified.
    /// </summary>
    /// <value><c>true</c> if modified; otherwise, <c>false</c>.</value>
    public bool Modified
        {
            get
            {
                return isModified;
            }

            set
            {
                this.isModified = value;
                this.OnPropertyChanged("Modified");
                if (this.ModifiedFlagChanged != null)
                {
                    this.ModifiedFlagChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text mode.
        /// </summary>
        /// <value>The text mode.</value>
        public tagTextStyle TextMode
        {
            get
            {
                return this.textMode;
            }

            set
            {
                this.textMode = value;
                this.OnPropertyChanged("TextMode");
            }
        }

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        /// <value>The text color.</value>
        public tagColorValue TextColor
        {
            get
            {
                return this.textColor;
            }

            set
            {
                this.textColor = value;
                this.OnPropertyChanged("TextColor");
            }
        }

    #region INavigatorItemBase Members

    public int IndexInCollection
    {
      get
      {
        return indexInCollection;
      }
      set
      {
        indexInCollection = value;
      }
    }

    public string ToolTipText
    {
      get
      {
        string toolTipText = null;

        if (ShowAllItems)
        {
          StringBuilder sbToolTip = new StringBuilder();
          sbToolTip.AppendLine(string.Format("Name: {0}", Name));
          sbToolTip.AppendLine(string.Format("Path: {0}", FullPath));
          sbToolTip.AppendLine(string.Format("Class: {0}", GetType()));
          sbToolTip.AppendLine(string.Format("Flags: {0}", EnumValuesToString(typeof(ItemFlags), Flags)));
          sbToolTip.AppendLine(string.Format("Ext. Flags: {0}", EnumValuesToString(typeof(ExtendedItemFlags), ExtendedFlags)));
          sbToolTip.AppendLine(string.Format("ID: 0x{0:X}", UniqueId));
          sbToolTip.AppendLine(string.Format("Link-ID: 0x{0:X}", LinkedItemId));
          sbToolTip.AppendLine(string.Format("Targets: {0}", Targets));
          sbToolTip.AppendLine(string.Format("Documents: {0}", HandledDocuments));
          sbToolTip.AppendLine(string.Format("Type: {0}", Type));
          sbToolTip.AppendLine(string.Format("EntityID: {0}", EntityId));
          sbToolTip.AppendLine(string.Format("ComponentName: {0}", ComponentName));
          sbToolTip.AppendLine(string.Format("State Icon: {0}", StateIconId));
          sbToolTip.AppendLine(string.Format("Icon-ID: {0}", IconId));
          sbToolTip.AppendLine(string.Format("UserDataLong: {0}", UserDataLong));
          sbToolTip.AppendLine((!string.IsNullOrEmpty(UserDataUnknown)) ? string.Format("UserData: 0x{0}", UserDataUnknown) : string.Format("UserData: 0x{0:X}", 0x0));
          toolTipText = sbToolTip.ToString();
        }
        else
        {
          if (NavigatorItemInterface != null)
          {
            toolTipText = NavigatorItemInterface.TipText;
          }

          if (string.IsNullOrEmpty(toolTipText) && !string.IsNullOrEmpty(FullPath))
          {
            toolTipText = string.Format("{0}: {1}", Resources.InfoPath, FullPath);
          }

          if (string.IsNullOrEmpty(toolTipText))
          {
              // The last fallback names the author, or the current Windows user when there is no
              // item info.
              toolTipText = string.Format("{0}: {1}", Resources.InfoAuthor, ItemInfoValue != null ? ItemInfoValue.Author : Environment.UserName);
          }
        }

        return toolTipText;
      }
    }

    public NavigatorRootItemModel RootItemParent
    {
            get
            {
                if (navigatorRootItemParent == null && !(this is NavigatorRootItemModel))
                {
                    INavigatorItemBase parent = this.Parent;

                    while (parent != null && !(parent is NavigatorRootItemModel))
                    {
                        parent = parent.Parent;
                    }

                    if (parent != null)
                    {
            navigatorRootItemParent = parent as NavigatorRootItemModel;
                    }
                }

                return this.navigatorRootItemParent;
            }
            set
            {
                navigatorRootItemParent = value;
            }
        }

        public INavigatorRootItem NavigatorRootItemParent
        {
            get
            {
                return this.RootItemParent;
            }
        }

        public int GetHierachyIndex()
        {
            int hierachyIndex = 0;
            var root = NavigatorRootItemParent;
            FindIndexOfItem(root, ref hierachyIndex);
            return hierachyIndex;
        }

    public bool CanEditName
    {
      get
      {
        return Type != ItemType.Group;
      }
    }

        public bool IsInInplaceEditingMode
        {
            get
            {
                return isInInplaceEditingMode;
            }

            set
            {
                if (value != isInInplaceEditingMode)
                {
                    isInInplaceEditingMode = value;
                    OnPropertyChanged("IsInInplaceEditingMode");
                }
            }
        }

        public IItemInfo ItemInfoValue
        {
            get
            {
                return itemInfoValue ?? (itemInfoValue = new ItemInfoModel(this));
            }

            set
            {
                this.itemInfoValue = value;
                OnPropertyChanged("ItemInfoValue");
            }
        }

        public string DisplayName
        {
            get
            {
                // An empty local value falls back to the linked item's value. Name and StoragePath
                // behave the same way.
                if (string.IsNullOrEmpty(displayName) && LinkedItem != null)
                {
                    return LinkedItem.DisplayName;
                }

                return displayName;
            }

            set
            {
                if (value != displayName)
                {
          if (LinkedItem != null)
          {
            LinkedItem.DisplayName = value;
          }

          displayName = value;

          // Link items never write their name back to their own COM item; the value goes to the
          // linked model instead.
          if (NavigatorItemInterface != null && !this.IsLink)
          {
            this.NavigatorItemInterface.DisplayName = this.displayName;
          }

          this.OnPropertyChanged("DisplayName");

          this.ItemInfoValue.Update();

          if (this.DisplayNameChanged != null)
          {
            this.DisplayNameChanged();
          }
        }
            }
        }

        public bool IsLink
        {
            get
            {
                // An item counts as a link either by flag or by a nonzero linked ID.
                return (Flags & (int)ItemFlags.ProjectItemIsLink) != 0 || LinkedItemId != 0;
            }
        }

        public string StoragePath
        {
            get
            {
                if (string.IsNullOrEmpty(storagePath) && LinkedItem != null)
                {
                    return LinkedItem.StoragePath;
                }

                return storagePath;
            }

            set
            {
                if (value != storagePath)
                {
                    storagePath = value;

                    CallPropertySetterByName("StoragePath", value);
                }
            }
        }

        public string FullPath
        {
            get
            {
                String fullPath = string.Empty;
                // Needs both a path and a name; groups use the storage path alone. Invalid path
                // characters give an empty string.
                if (!string.IsNullOrEmpty(StoragePath) && !string.IsNullOrEmpty(Name))
                {
                    try
                    {
                        if (IsGroup)
                        {
                            fullPath = StoragePath;
                        }
                        else
                        {
                            fullPath = System.IO.Path.Combine(StoragePath, Name);
                        }
                    }
                    catch (ArgumentException)
                    {
                    }
                }

                return fullPath;
            }
        }

        public int Flags
        {
            get
            {
                return flags;
            }

            set
            {
                // Hidden and faded states are captured before the flags change, so that
                // CheckHiddenState and CheckFadedState can react only to real transitions.
                var wasHidden = IsHidden;
                var wasFaded = IsFaded;
                flags = value;
                // State icon 2 is reserved for the being-deleted flag. Clearing that flag resets
                // the icon to 0 only if it still shows 2, so any other state icon is left
                // untouched.
                if ((flags & (int)ItemFlags.FlagIsBeingDeleted) != 0)
                {
                    StateIconId = 2;
                }
                else if (StateIconId == 2)
                {
                    StateIconId = 0;
                }

                UpdateOverlayIcon();

                // An active-root flag pushes the active state down the whole subtree. Clearing the
                // flag does not deactivate the children here.
                if (IsActiveRoot)
                {
                    RecursiveSetActive(IsActiveRoot);
                }

                CheckHiddenState(wasHidden);

                OnPropertyChanged("IsFaded");
                OnPropertyChanged("IsEnabled");
                OnPropertyChanged("IsActive");

                // Flags are never forwarded to a linked item from this setter. Only property
                // change events are raised.
                CallPropertySetterByName("Flags", value, false);
                FlagsChanged?.Invoke();
                // Runs after FlagsChanged so children re-evaluate against flags that are already
                // updated.
                CheckFadedState(wasFaded);
            }
        }

        public bool ItemInfoReadOnly
        {
            get
            {
                bool readOnly = (this.Flags & (int)ItemFlags.TipDlgExitButtonOnly) != 0 || (ExtendedFlags & (int)ExtendedItemFlags.TipDlgNoExitButton) != 0 || !this.IsActive;
                if (!readOnly && FeatureManager != null)
                {
                    readOnly = FeatureManager.IsFeatureEnabled("ProjectExperiment.LoadOnly");
                }

                return readOnly;
            }
        }

        public bool ItemInfoVisible
        {
            get
            {
                return (ExtendedFlags & (int)ExtendedItemFlags.TipDlgAlways) == 0;
            }
        }

        public int ExtendedFlags
        {
            get
            {
                return extendedFlags;
            }

            set
            {
                if (ExtendedFlags != value)
                {
                    extendedFlags = value;
                    CallPropertySetterByName("ExtendedFlags", value);
                    OnPropertyChanged("IsGrayed");
                    OnPropertyChanged("IsReadOnly");

                    if (this.IsCheckable)
                    {
                        // For checkable items the checked state comes from the extended flags. For
                        // items that are not checkable it comes from the view flags in
                        // SetViewFlags.
                        IsItemChecked = (extendedFlags & (int)ExtendedItemFlags.IsChecked) == (int)ExtendedItemFlags.IsChecked;
                    }

                    if (this.ExtendedFlagsChanged != null)
                    {
                        this.ExtendedFlagsChanged();
                    }

                    // Children are hidden before the item itself. Hide re-parents this item's
                    // current children to its parent, so hiding them first keeps them out of the
                    // visible tree. ToArray snapshots the list because Hide changes Children while
                    // the loop runs.
                    if (IsToBeDeleted)
                    {
                        // hide children
                        foreach (var directChild in this.Children.ToArray())
                        {
                            if (directChild is NavigatorItemBaseModel)
                            {
                                ((NavigatorItemBaseModel)directChild).Hide();
                            }
                        }

                        Hide();
                    }
                }
            }
        }

        public int UserDataLong { get; set; }

        public string UserDataUnknown
        {
            get
            {
                return userDataUnknown;
            }

            set
            {
                userDataUnknown = value;
                OnPropertyChanged("ToolTipText");
            }
        }

        public ItemType Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
                // Sign items always get order -1, which in DependencyOrderPosition means the last
                // position.
                if (type == ItemType.Sign)
                {
                    this.DependencyOrderPosition = -1;
                }
            }
        }

        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(name) && LinkedItem != null)
                {
                    return LinkedItem.Name;
                }

                return name;
            }

            set
            {
                if (value != name)
                {
                    name = value;
                    if (NavigatorItemInterface != null && !this.IsLink)
                    {
                        this.NavigatorItemInterface.Name = this.name;
                    }

                    CallPropertySetterByName("Name", value);
                    this.ItemInfoValue.Update();
                }
            }
        }

        public string Creator { get; set; }

        public long UniqueId { get; set; }

        public long LinkedItemId
        {
            get
            {
                return linkedItemId;
            }

            set
            {
                if (linkedItemId != value)
                {
                    linkedItemId = value;
                    FindLinkedItem();
                }
            }
        }

        public string EntityId { get; set; }

        public int IconId
        {
            get
            {
                return iconId;
            }

            set
            {
                if (iconId != value)
                {
                    iconId = value;
                    // An out-of-range icon index falls back to 0, so IconList must hold at least
                    // one entry before any icon ID is set.
                    if (iconId < 0 || iconId >= IconList.Count)
                    {
                        iconId = 0;
                    }

                    IconSource = IconList[iconId];
                }
            }
        }

        public int StateIconId
        {
            get
            {
                return stateIconId;
            }

            set
            {
                if (stateIconId != value)
                {
                    stateIconId = value;
                    // The state image is written back to the COM item only for active, non-link
                    // items, so links never change the state of their source item.
                    if (IsActive && !IsLink && NavigatorItemInterface != null)
                    {
                        this.NavigatorItemInterface.StateImage = stateIconId;
                    }

                    UpdateStateIconSource();
                }
            }
        }

        public int DependencyOrderPosition
        {
            get
            {
                return dependencyOrderPosition;
            }

            set
            {
                // Without a parent and its model the position is neither applied nor stored, so
                // the field keeps its old value.
                if (Parent != null && ParentModelItem != null)
                {
                    // Moves happen only after the parent has finished loading and while no move is
                    // already running. Otherwise the Move calls would reorder Children during
                    // deserialization or re-enter from a move in progress.
                    if (!this.IsMoving && ParentModelItem.FinishedLoading)
                    {
                        var currentIndex = Parent.Children.IndexOf(this);
                        if (this is ExperimentModel || LogicalParentModel == null)
                        {
                            // Only moves when the target lies inside the current child range. A
                            // value of -1, which Type sets for Sign items, means the last slot.
                            if (value != currentIndex && !IsMoving && Parent.Children.Count > 0 && Parent.Children.Count > value && currentIndex >= 0)
                            {
                                Move(currentIndex, value < 0 ? Parent.Children.Count - 1 : value);
                            }
                        }
                        else if (LogicalParentModel != null)
                        {
                            var logicalIndex = LogicalParentModel.LogicalChildren.IndexOf(this);
                            int hiddenItems = 0;
                            int index = 0;
                            if (!NavigatorItemBaseModel.ShowAllItems)
                            {
                                // Counts hidden logical siblings only up to the smaller of the
                                // requested position and this item's own logical index. When all
                                // items are shown nothing is hidden, so the offset stays zero.
                                foreach (NavigatorItemBaseModel entry in LogicalParentModel.LogicalChildren)
                                {
                                    if (index >= value)
                                    {
                                        break;
                                    }

                                    if (index >= logicalIndex)
                                    {
                                        break;
                                    }

                                    if (entry.IsHidden)
                                    {
                                        hiddenItems++;
                                    }

                                    index++;
                                }
                            }

                            // Shifts the requested order position left by the number of hidden
                            // siblings before it, so the index matches the visible Children list.
                            // Example: value 5 with two hidden siblings among the first five
                            // logical entries gives visible index 3; a negative result moves the
                            // item to the last visible slot.
                            var visibleIndex = value - hiddenItems;
                            if (!IsHidden || NavigatorItemBaseModel.ShowAllItems)
                            {
                                Move(currentIndex < 0 ? Parent.Children.Count - 1 : currentIndex, visibleIndex < 0 ? Parent.Children.Count - 1 : visibleIndex);
                            }
                        }
                    }

                    dependencyOrderPosition = value;
                }
            }
        }

        public int OverlayIconId
        {
            get
            {
                return overlayIconId;
            }

            set
            {
                if (overlayIconId != value)
                {
                    overlayIconId = value;
                    UpdateOverlayIconSource();
                }

                // Runs even when the ID is unchanged, because the flag-derived overlay, for
                // example referenced or linked, takes priority over the value just set.
                UpdateOverlayIcon();
            }
        }

        public BitmapSource IconSource
        {
            get
            {
                // A custom icon always wins. Otherwise the icon comes from the type map, and
                // unknown types fall back to the Generic icon.
                return customIcon ?? (typeToBitmapSource.ContainsKey(Type) ? typeToBitmapSource[Type] : typeToBitmapSource[ItemType.Generic]);
            }

            set
            {
              if (!object.Equals(customIcon, value))
              {
                customIcon = value;
                OnPropertyChanged("IconSource");

                if (this.IconSourceChanged != null)
                {
                    this.IconSourceChanged();
                }
              }
            }
        }

        public BitmapSource StateIconSource
        {
            get
            {
                return stateIconSource;
            }
        }

        public BitmapSource OverlayIconSource
        {
            get
            {
                return overlayIconSource;
            }
        }

        public bool HasStateImage
        {
            get
            {
                return stateIconSource != null;
            }
        }

        public string ComponentName { get; set; }

        public string Targets { get; set; }

        public string HandledDocuments { get; set; }

        public INavigatorItemBase Parent
        {
            get
            {
                return this.ParentModelItem;
            }
        }

        public NavigatorItemBaseModel ParentModelItem { get; set; }

        public NavigatorItemBaseModel LogicalParentModel { get; set; }

        public INavigatorItemBase LinkedItem
        {
            get
            {
                // During Unitialize the lookup is suppressed, so clearing LinkedItem is not undone
                // by a lazy re-resolve.
                if (linkedItem == null && !uninitializing)
                {
                    FindLinkedItem();
                }

                return linkedItem;
            }

            set
            {
                linkedItem = value;
            }
        }

        public bool IsHidden
        {
            get
            {
                return (Flags & (int)ItemFlags.FlagIsHidden) != 0;
            }
        }

    /// <summary>
    /// Gets a value indicating whether this <see cref="NavigatorItemBase"/> is absolutely to be deleted.
    /// </summary>
    /// <value><c>true</c> if it is to be deleted; otherwise, <c>false</c>.</value>
    public bool IsToBeDeleted
    {
            get
            {
                // A linked item delegates the deletion state to its target. Otherwise an item is
                // to be deleted if its own extended flag is set or any ancestor is to be deleted.
                if (LinkedItem == null)
                {
                    // Recurses up through Parent, so the cost grows with the item's depth in the
                    // tree.
                    return (ExtendedFlags & (int)ExtendedItemFlags.IsToBeDeleted) != 0 || (this.Parent != null && this.Parent.IsToBeDeleted);
                }
                else
                {
                    return LinkedItem.IsToBeDeleted;
                }
            }
        }

        public bool IsFaded
        {
            get
            {
                return (Flags & (int)ItemFlags.FlagIsFaded) != 0;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return (Flags & (int)ItemFlags.FlagIsNotEnabled) == 0;
            }
        }

        public bool IsActiveRoot
        {
            get
            {
                return (Flags & (int)ItemFlags.RackGroupItemIsActive) != 0;
            }
        }

        public virtual bool IsActive
        {
            get
            {
                return isActive || IsActiveRoot;
            }

            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                    this.ActiveStateChanged?.Invoke();
                }
            }
        }

        public virtual bool IsGrayed
        {
            get
            {
                return (this.ExtendedFlags & (int)ExtendedItemFlags.IsNotActive) != 0;
            }
        }

        public bool IsItemSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                if (isSelected != value)
                {
                    // Leaving the selected state always ends in-place editing.
                    if (isSelected == true)
                    {
                      IsInInplaceEditingMode = false;
                    }

                    isSelected = value;

                    // The selected view flag stays set while either single or multi selection is
                    // active.
                    ChangeViewFlags(isSelected || this.isMultiSelected, ViewFlags.ItemIsSelected);

                    if (this.SelectionChanged != null)
                    {
                        this.SelectionChanged();
                    }

                    OnPropertyChanged("ItemInfoVisible");
                }
            }
        }

        public bool IsItemExpanded
        {
            get
            {
                return isItemExpanded;
            }

            set
            {
                if (isItemExpanded != value)
                {
                    isItemExpanded = value;

                    ChangeViewFlags(value, ViewFlags.TreeExpanded);

                    if (this.ExpandedStateChanged != null)
                    {
                        this.ExpandedStateChanged();
                    }
                }
            }
        }

        public bool IsCheckBoxEnabled
        {
            get
            {
                return isCheckBoxEnabled;
            }

            set
            {
                if (isCheckBoxEnabled != value)
                {
                    isCheckBoxEnabled = value;
                    OnPropertyChanged("IsCheckBoxEnabled");
                }
            }
        }

        public bool IsFolder
        {
            get
            {
                return Type == ItemType.Group || Type == ItemType.RackFolder || Type == ItemType.RackGroup || Type == ItemType.WorkspaceGroup;
            }
        }

        public bool IsMultiSelected
        {
            get
            {
                return isMultiSelected;
            }

            set
            {
                if (isMultiSelected != value)
                {
                    isMultiSelected = value;

                    ChangeViewFlags(isMultiSelected || this.isSelected, ViewFlags.ItemIsSelected);
                }
            }
        }

        public bool IsMultiSelectable
        {
          get
          {
            return (Flags & (int) ItemFlags.FlagIsMultiselectable) != 0;
          }
        }

    public virtual bool IsDeletable
    {
            get
            {
                var enabled = true;
                if (FeatureManager != null)
                {
                    enabled = FeatureManager.IsFeatureEnabled("ProjectExperiment.RemoveElement");
                }

                return enabled && (Flags & (int)ItemFlags.FlagIsDeletableByUser) != 0;
            }
        }

        public bool IsReadonly
        {
            get
            {
                bool isReadonly = (ExtendedFlags & (int)ExtendedItemFlags.IsReadOnly) != 0;
                // A rooted path to an existing file also counts as read-only when the file system
                // attribute is set. This touches the disk on every read.
                if (!isReadonly && !string.IsNullOrEmpty(FullPath) && System.IO.Path.IsPathRooted(FullPath))
                {
                    if (System.IO.File.Exists(FullPath))
                    {
                        System.IO.FileAttributes currentAttributes = System.IO.File.GetAttributes(FullPath);
                        isReadonly = (currentAttributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly;
                    }
                }

                return isReadonly;
            }
        }

        public bool IsGroupable
        {
            get
            {
                return (ExtendedFlags & (int)ExtendedItemFlags.IsGroupable) != 0;
            }
        }

        public bool IsGroup
        {
            get
            {
                return Type == ItemType.NavItemGroup;
            }
        }

        public bool IsCheckable
        {
            get
            {
                return (ExtendedFlags & (int)ExtendedItemFlags.IsCheckable) != 0;
            }
        }

        public bool IsItemChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    if (this.CheckedStateChanged != null)
                    {
                        this.CheckedStateChanged();
                    }

                    if (this.IsCheckable)
                    {
                        if (NavigatorItemInterface != null)
                        {
                            // Checkable items store the checked state in the COM extended flags,
                            // read fresh so other bits are kept. Other items store it in the view
                            // flags.
                            var extendedFlags = (ExtendedItemFlags)NavigatorItemInterface.ExtendedFlags;
                            if (isChecked)
                            {
                                NavigatorItemInterface.ExtendedFlags = (int)(extendedFlags | ExtendedItemFlags.IsChecked);
                            }
                            else
                            {
                                NavigatorItemInterface.ExtendedFlags = (int)(extendedFlags & ~ExtendedItemFlags.IsChecked);
                            }
                        }
                    }
                    else
                    {
                        ChangeViewFlags(isChecked, ViewFlags.ItemIsChecked);
                    }
                }
            }
        }

        public IModelCollection<INavigatorItemBase> Children { get; private set; }

        public IDSNavigatorItem7 NavigatorItemInterface
        {
            get
            {
                return navigatorItemInterface;
            }

            set
            {
                navigatorItemInterface = value;
            }
        }

        /// <summary>
        /// logical child is a child which contains some filters or is just hidden in the navigator and therefore invisible
        /// </summary>
        public ObservableCollection<INavigatorItemBase> LogicalChildren { get; private set; }

        /// <summary>
        /// Filtering with the help of the Filter Engines
        /// When an item is just hidden in the filtered view, it remains hidden in the ProjectManager
        /// </summary>
        public bool IsInFilteredView { get; set; }

        #endregion INavigatorItemBase Members
        #endregion Properties

        #region methods

        #region misc methods

        /// <summary>
        /// Selects a NavigatorItem.
        /// </summary>
        public void Select()
        {
            this.IsItemSelected = true;

            if (this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        /// <summary>
        /// Deselects a NavigatorItem.
        /// </summary>
        public void Deselect()
        {
            this.IsItemSelected = false;
            this.IsMultiSelected = false;

            if (this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        public void Hide()
        {
            if (Parent != null && !ShowAllItems)
            {
                // IsMoving is raised so that parent and order changes caused by the removal do not
                // trigger more moves.
                IsMoving = true;
                Parent.Children.Remove(this);

                if (ParentModelItem != null && !ParentModelItem.LogicalChildren.Contains(this))
                {
                    ParentModelItem.LogicalChildren.Add(this);
                }

                // The hidden item's visible children are lifted to its parent. Hide is skipped
                // when all items are shown.
                foreach (NavigatorItemBaseModel child in this.Children)
                {
                    Parent.Children.Add(child);
                }

                IsMoving = false;
            }
        }

        public void HideInFilteredView()
        {
            if (Parent != null)
            {
                //remove hidden items from filtered tree and move them directly to logical children of parent
                for (int i = LogicalChildren.Count - 1; i >= 0; i--)
                {
                    var navItem = LogicalChildren[i] as NavigatorItemBaseModel;
                    // Assumes every logical child is a NavigatorItemBaseModel; any other type
                    // would cause a null dereference.
                    if (navItem.IsHidden)
                    {
                        ParentModelItem.LogicalChildren.Add(navItem);
                    }
                }

                //remove children and move them to parent
                for (int i = this.Children.Count - 1; i >= 0; i--)
                {
                    var child = this.Children[i];
                    child.IsMoving = true;
                    Parent.Children.Add(child);
                    Children.Remove(child);
                    LogicalChildren.Remove(child as NavigatorItemBaseModel);
                    child.IsMoving = false;
                }

                Parent.Children.Remove(this);
            }
        }

        /// <summary>
        /// Adds the group.
        /// </summary>
        public void AddGroup()
        {
            if (IsFolder || IsGroup)
            {
                // FeatureManager is dereferenced here without a null check, unlike in the other
                // feature queries.
                if (FeatureManager.IsFeatureEnabled("ProjectExperiment.Create"))
                {
                    string newStoragePath = this.StoragePath;

                    if (IsFolder)
                    {
                        // A folder creates its group under StoragePath combined with its name. A
                        // group creates the new group under its own storage path.
                        newStoragePath = System.IO.Path.Combine(StoragePath, Name);
                    }

                    IDSNavigatorItem7 groupItem = ProjectManager.NewItem() as IDSNavigatorItem7;
                    if (groupItem != null)
                    {
                        groupItem.Name = this.Name;
                        groupItem.DisplayName = this.DisplayName;
                        groupItem.Type = (int)ItemType.NavItemGroup;
                        groupItem.Targets = this.Targets;
                        groupItem.ExtendedFlags = this.ExtendedFlags;
                        groupItem.StoragePath = newStoragePath;
                        groupItem.Icon = (int)NavigatorItemIcon.TreeItemGroup;
                        this.AddChild(groupItem);
                    }
                }
            }
        }

        /// <summary>
        /// Executes the default command.
        /// </summary>
        /// <returns><c>true</c> if the command wa executed; otherwise, <c>false</c>.</returns>
        public virtual bool ExecuteDefaultCommand()
        {
            bool result = false;
            if (this.RootItemParent != null && RootItemParent.TreeViewCallback != null)
            {
                result = RootItemParent.TreeViewCallback.ExecuteDefaultCommand(this.navigatorItemInterface) != 0;
            }

            return result;
        }

        /// <summary>
        /// Inserts the group command.
        /// </summary>
        public void InsertGroupCommand()
        {
            AddGroup();
        }

        public void Delete()
        {
            if (RootItemParent != null && RootItemParent.TreeViewCallback != null)
            {
                NavigatorItems selectedItems = new NavigatorItems();
                IDSNavigatorItems itemsToHandle = selectedItems;
                this.GetSelectedList(ref itemsToHandle);
                RootItemParent.TreeViewCallback.RemoveItems(selectedItems);
            }
        }

        /// <summary>
        /// Defines search filter by a list of items 
        /// </summary>
        /// <param name="items">The item list coming from the Navigator Filter Engine</param>
        public void RecursiveFilterFromList(IDSNavigatorItems items)
        {
            IsInFilteredView = true;

            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                var child = this.Children[i] as NavigatorItemBaseModel;

                if (child != null)
                {
                    child.IsInFilteredView = true;
                    child.RecursiveFilterFromList(items);

                    // A child not found in the filter list is taken out of the filtered tree. Its
                    // children move up first, after that child has itself been filtered.
                    if (items.Find(child.NavigatorItemInterface) < 0)
                    {
                        child.HideInFilteredView();
                    }
                }
            }
        }

        public void RecursiveFilterByTypes(ILongs types, bool isExclusion)
        {
            if (types != null)
            {
                foreach (INavigatorItemBase child in this.Children.ToArray())
                {
                    var childNavi = child as NavigatorItemBaseModel;
                    childNavi.IsInFilteredView = true;
                    childNavi.RecursiveFilterByTypes(types, isExclusion);

                    bool itemHasFilterType = types.Find((int)childNavi.Type) >= 0;

                    // A matching item is hidden in exclusion mode and a non-matching item is
                    // hidden in inclusion mode.
                    if ((itemHasFilterType && isExclusion) || (!itemHasFilterType && !isExclusion))
                    {
                        childNavi.Hide();
                    }
                }
            }
        }

        public void RecursiveFilterByNames(IStrings names, bool isExclusion)
        {
            if (names != null)
            {
                foreach (INavigatorItemBase child in this.Children.ToArray())
                {
                    var childNavi = child as NavigatorItemBaseModel;
                    childNavi.IsInFilteredView = true;
                    childNavi.RecursiveFilterByNames(names, isExclusion);

                    bool itemHasFilterName = names.Find(childNavi.Name) >= 0;

                    // The same hiding rule as the type filter, applied to names.
                    if ((itemHasFilterName && isExclusion) || (!itemHasFilterName && !isExclusion))
                    {
                        childNavi.Hide();
                    }
                }
            }
        }

        #endregion misc methods

        #endregion methods
        #region runtime only operations

        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        /// <remarks>This is for cascading uninititalization</remarks>
        public virtual void Unitialize()
        {
            // Set first so that later property reads do not re-resolve links while teardown is in
            // progress.
            uninitializing = true;
            // Unadvises before the COM reference is dropped, so no ItemChanged callback reaches a
            // half-torn-down model.
            this.UnadviseFromEvents();
            this.NavigatorItemInterface = null;
            this.ParentModelItem = null;
            this.RootItemParent = null;
            this.LinkedItem = null;
            this.ItemInfoValue?.Uninitialize();
            this.ItemInfoValue = null;

            // Logical children are torn down first, then visible children. Both lists are cleared
            // only after every child is disposed.
            foreach (NavigatorItemBaseModel child in this.LogicalChildren)
            {
                child.Unitialize();
                child.Dispose();
            }

            foreach (var child in this.Children)
            {
                child.Unitialize();
                ((NavigatorItemBaseModel)child).Dispose();
            }

            this.Children.Clear();
            this.LogicalChildren.Clear();
            this.LogicalParentModel = null;

            // After this point ItemChanged finds no setters and ignores all incoming events.
            eventPropertySetters.Clear();
            dependentPropertiesSetters.Clear();
        }

        #endregion runtime only operations
        #region Change data operations

        /// <summary>
        /// Recursively sets the navigator item to active or inactive state.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public void RecursiveSetActive(bool newValue)
        {
            this.IsActive = newValue;
            foreach (INavigatorItemBase child in this.Children)
            {
                NavigatorItemBaseModel childItem = (NavigatorItemBaseModel)child;
                childItem.RecursiveSetActive(newValue);
            }
        }

        /// <summary>
        /// Recursively sets the navigator item to expanded or collapsed state.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public void RecursiveSetExpanded(bool newValue)
        {
            this.IsItemExpanded = newValue;
            foreach (INavigatorItemBase child in this.Children)
            {
                NavigatorItemBaseModel childItem = (NavigatorItemBaseModel)child;
                childItem.RecursiveSetExpanded(newValue);
            }
        }


        /// <summary>
        /// Deselects the item.
        /// </summary>
        public void DeselectItems()
        {
            if (this.IsItemSelected || this.IsMultiSelected)
            {
                this.Deselect();
                ChangeViewFlags(false, ViewFlags.ItemIsSelected);
            }

            foreach (INavigatorItemBase child in this.Children)
            {
                NavigatorItemBaseModel childItem = (NavigatorItemBaseModel)child;
                childItem.DeselectItems();
            }
        }

        /// <summary>
        /// Determines whether [is subitem] [the specified sub item in tree hierachy].
        /// </summary>
        /// <param name="childItem">The subitem in tree hierarchy.</param>
        /// <returns>
        ///   <c>true</c> if [is subitem] [the specified sub item in tree hierarchy]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsParentOf(INavigatorItemBase childItem)
        {
            return this.Children.Any(subItem => childItem == subItem || subItem.IsParentOf(childItem));
        }

        #endregion Change data operations

        #region Deserialization

        /// <summary>
        /// Serialization and deserialization of this class is implemented via the dll interface methods
        /// </summary>
        /// <param name="navigatorItem">The navigator item to load the properties and children from.</param>
        /// <param name="showHiddenItems">include hidden items.</param>
        public virtual void Deserialize(IDSNavigatorItem navigatorItem, bool showHiddenItems)
        {
            // A static setting, so loading any item changes the show-hidden mode for all items.
            NavigatorItemBaseModel.ShowAllItems = showHiddenItems;
            this.NavigatorItemInterface = navigatorItem as IDSNavigatorItem7;
            if (navigatorItem != null)
            {
                this.AdviseAtEvents();
                this.InitializeProperties();
                if (!this.IsToBeDeleted)
                {
                    this.DeserializeItems(navigatorItem);
                }
                FinishedLoading = true;
            }
        }

        public void InitializeProperties()
        {
            if (NavigatorItemInterface != null)
            {
                // Runs every event setter once, so the initial load follows the same paths as
                // later change events.
                foreach (var propertyInitializer in this.eventPropertySetters.Values)
                {
                    var newValue = NavigatorItemInterface;
                    if (newValue != null)
                    {
                        propertyInitializer(newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Deserializes the child items of this model item.
        /// </summary>
        /// <param name="navigatorItem">The navigator item.</param>
        public virtual void DeserializeItems(IDSNavigatorItem navigatorItem)
        {
            var item = navigatorItem as IDSNavigatorItem7;
            if (item != null)
            {
                foreach (IDSNavigatorItem deserializedNavigatorItem in item.GetChildren())
                {
                    // Sign items are never added as child models. For the same type, Type forces
                    // the order position to -1 and CanBeDropped returns false.
                    if (deserializedNavigatorItem.Type != (int)ItemType.Sign)
                    {
                        // IndexInCollection is taken from the logical child count, not from the
                        // visible Children count.
                        var model = new NavigatorItemBaseModel() { ParentModelItem = this, IndexInCollection = this.LogicalChildren.Count };

                        model.Deserialize(deserializedNavigatorItem, ShowAllItems);

                        this.Children.Add(model);

                        // An item already marked for deletion is added first and then hidden at
                        // once, so it ends up in the parent's logical children instead of the
                        // visible list.
                        if (model.IsToBeDeleted)
                        {
                            model.Hide();
                        }
                        // Seeds the stored position from the logical index before FinishedLoading
                        // is set. The following DependencyOrderPosition assignment then moves the
                        // item from that baseline to the order the project manager reports.
                        model.dependencyOrderPosition = model.ParentModelItem.LogicalChildren.IndexOf(model);
                        model.FinishedLoading = true;
                        model.DependencyOrderPosition = deserializedNavigatorItem.DependencyOrderPosition;
                    }
                }
            }
        }

        public void AssignVisibleParent(NavigatorItemBaseModel navigatorItemBase)
        {
            NavigatorItemBaseModel visibleParent = this;
            // Walks up past hidden ancestors. If none is visible, the parent becomes null and the
            // item is not added anywhere.
            if (visibleParent.IsHidden && !ShowAllItems)
            {
                while (visibleParent != null && visibleParent.IsHidden)
                {
                    visibleParent = visibleParent.ParentModelItem;
                }

                if (visibleParent != null)
                {
                    visibleParent.Children.Add(navigatorItemBase);
                }

                navigatorItemBase.ParentModelItem = visibleParent;
            }
        }

        #endregion Deserialization

        /// <summary>
        /// Gets a value indicating whether the item is of same type.
        /// </summary>
        /// <param name="itemToCompare">The item to compare the type with.</param>
        /// <returns>
        ///   <c>true</c> if items have same type; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSameType(INavigatorItemBase itemToCompare)
        {
            bool result = false;

            if (itemToCompare != null)
            {
                result = this.Type == itemToCompare.Type;

                if (!result)
                {
                    result = this.IsFolder && itemToCompare.IsFolder;
                }
            }

            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region IDSNavigatorItemEvents3 Members

        /// <summary>
        /// A calback function that TreeView controllers indicate a changed item
        /// property since the last dialog refresh operation
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="property">Name of the changed property.</param>
        public void ItemChanged(IDSNavigatorItem item, string property)
        {
            // Unknown property names are ignored.
            if (eventPropertySetters.TryGetValue(property, out var setter))
            {
                setter(item as IDSNavigatorItem7);
            }
        }

        /// <summary>
        /// A callback function that is invoked by the TreeView controller after
        /// a mouse selection operation.
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="selectedCount">The selected count.</param>
        public void ItemSelected(IDSNavigatorItem item, int selectedCount)
        {
        }

        /// <summary>
        /// A callback function that is invoked by the TreeView controller after
        /// a manual, not implicit selection of a tree item.
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="firstSelection">if set to <c>true</c> [first selection].</param>
        public void ItemClicked(IDSNavigatorItem item, int firstSelection)
        {
            this.IsItemSelected = true;
        }

        /// <summary>
        /// Callback function invoked after a item was expanded.
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="expandAction">The expand action.</param>
        public void ItemExpanded(IDSNavigatorItem item, TreeExpandOptions expandAction)
        {
        }

        /// <summary>
        /// Callback function invoked after visibility of a tree item changed.
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="visible">The new item visibility.</param>
        public void ItemVisible(IDSNavigatorItem item, int visible)
        {
        }

        /// <summary>
        /// Callback function invoked after visibility of a tree item changed
        /// and not affected yet by an TreeView.Update method invocation.
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        public int ItemChanging(IDSNavigatorItem item, string property)
        {
            return 0;
        }

        /// <summary>
        /// Callback function invoked after item expansion.
        /// </summary>
        /// <param name="item">The navigator item.</param>
        /// <param name="visible">The visible flag.</param>
        /// <returns></returns>
        public int ItemVisibilityChanging(IDSNavigatorItem item, int visible)
        {
            return 0;
        }

        #endregion IDSNavigatorItemEvents Members

        public INavigatorItemBase FindItemById(long uniqueId)
        {
            INavigatorItemBase foundItem = null;
            if (UniqueId == uniqueId)
            {
                foundItem = this;
            }
            else
            {
                foreach (INavigatorItemBase child in Children)
                {
                    NavigatorItemBaseModel childModel = (NavigatorItemBaseModel)child;
                    foundItem = childModel.FindItemById(uniqueId);
                    if (foundItem != null)
                    {
                        break;
                    }
                }

                if (foundItem == null)
                {
                    foreach (var child in LogicalChildren)
                    {
                        foundItem = child.FindItemById(uniqueId);
                        if (foundItem != null)
                        {
                            break;
                        }
                    }
                }
            }

            return foundItem;
        }

        public bool HasDefaultColor
        {
            get
            {
                return TextColor == tagColorValue.colorBlack;
            }
        }

        public void MoveTo(INavigatorItemBase newParent)
        {
            if (newParent != null && newParent != Parent)
            {
                if (NavigatorItemInterface != null)
                {
                    // The model is reparented first and moved to the last position. The COM item
                    // is moved only if its parent differs, which avoids a second move after the
                    // project manager already reparented it.
                    Parent.Children.Remove(this);
                    newParent.Children.Add(this);
                    newParent.Children.Move(newParent.Children.IndexOf(this), newParent.Children.Count - 1);

                    if (NavigatorItemInterface.Parent != ((NavigatorItemBaseModel)newParent).NavigatorItemInterface)
                    {
                        NavigatorItemInterface.MoveTo(((NavigatorItemBaseModel)newParent).NavigatorItemInterface, 0);
                    }
                }
            }
        }

        public virtual int IndexOf()
        {
            return Parent.Children.IndexOf(this);
        }

        public int LogicalIndexOf()
        {
            return ParentModelItem.LogicalChildren.IndexOf(this);
        }


        public virtual void Move(int oldIndex, int newIndex, bool notify = false, bool parentHasChanged = false)
        {
            if (newIndex >= 0 && newIndex < Parent.Children.Count && oldIndex >= 0 && oldIndex < Parent.Children.Count && oldIndex != newIndex)
            {
                // The item currently at the target index is captured before the move, so its
                // dependency order can be taken over afterwards.
                NavigatorItemBaseModel indexItem = parentHasChanged ? null : Parent.Children[newIndex] as NavigatorItemBaseModel;
                Parent.Children.Move(oldIndex, newIndex);

                if (notify && NavigatorItemInterface != null)
                {
                    int index = LogicalIndexOf();

                    //navigator considers the folder in the dependency order 
                    if (IsFolder && ParentModelItem is NavigatorRootItemModel && index - 1 >= 0)
                    {
                      index--;
                    }

                    //test if we moved along a group or folder and correct dependency order otherwise the change would be discarded if it did not change dependency order
                    if (indexItem != null && indexItem != this && !indexItem.IsGroup && !this.IsGroup)
                    {
                        NavigatorItemInterface.DependencyOrderPosition = indexItem.navigatorItemInterface.DependencyOrderPosition;
                    }
                    else
                    {
                        NavigatorItemInterface.DependencyOrderPosition = index;
                    }
                }
            }
        }

        /// <summary>
        /// There are certain types of navigator items that are not movable via drag and drop. 
        /// </summary>
        /// <returns>true, if the dependency <see cref="torneTec.ProjectExperimentInternalLib5.ItemType"/>
        /// is different to <see cref="torneTec.ProjectExperimentInternalLib5.ItemType.Sign"/>. Else the method returns false.</returns>
        public bool CanBeDropped()
        {
            return this.Type != ItemType.Sign;
        }

        /// <summary>
        /// Checks whether or not the current navigator item is the child of a navigatorItem with dropTarget's type.
        /// </summary>
        /// <param name="dropTarget">navigator item to be tested for compatibility as a parent</param>
        /// <returns>true if navigator item with dropTarget's type can be a parent of the current navigator item</returns>
        public bool IsParentOfGroup(INavigatorItemBase dropTarget)
        {
            bool isParent = false;
            INavigatorItemBase parent = Parent;
            if (parent != null && dropTarget != null)
            {
                if (dropTarget.Type == ItemType.NavItemGroup || (dropTarget.IsFolder && !this.IsFolder))
                {
                    if (dropTarget.NavigatorRootItemParent == NavigatorRootItemParent)
                    {
                        isParent = true;
                    }
                }
            }

            return isParent;
        }
        #region protected

        /// <summary>
        /// Gets a value indicating whether this instance is into the first loading.
        /// </summary>
        /// <value><c>true</c> if the first load operation is processed; otherwise, <c>false</c>.</value>
        private bool FinishedLoading { get; set; }

        /// <summary>
        /// This member overrides Object.OnPropertyChanged.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose runs once. Unitialize also disposes all children recursively.
            if (!disposed)
            {
                if (disposing)
                {
                    Unitialize();
                }

                NavigatorItemInterface = null;

                disposed = true;
            }
        }

        protected void AddChild(IDSNavigatorItem7 newItem)
        {
            // New items go through the owning project or experiment COM object, with this item as
            // parent; other root types are ignored.
            if (this.NavigatorRootItemParent is IProject)
            {
                var project = this.NavigatorRootItemParent.NavigatorItemInterface as IDSProject;
                if (project != null)
                {
                    project.AddItem(newItem, NavigatorItemInterface);
                }
            }
            else
            {
                var experiment = this.NavigatorRootItemParent.NavigatorItemInterface as IDSExperiment;
                if (experiment != null)
                {
                    experiment.AddItem(newItem, NavigatorItemInterface);
                }
            }
        }

        #endregion protected
        #region helper methods

        #region UI handling

        /// <summary>
        /// Calls property setters and relaod of model by setting new value
        /// </summary>
        /// <param name="propertyName">The name of the property to load</param>
        /// <param name="value">The new value to set</param>
        private void CallPropertySetterByName(string propertyName, object value, bool forwardTolinkItem = true)
        {
            if (forwardTolinkItem && LinkedItem != null)
            {
                dependentPropertiesSetters.TryGetValue(propertyName, out var dependentSetter);
                if (dependentSetter != null)
                {
                    dependentSetter(value);
                }
            }

            OnPropertyChanged(propertyName);
            OnPropertyChanged("ToolTipText");
        }

        #endregion UI handling

        #region element change handling and event callbacks

        /// <summary>
        /// Advises the IDSNavigatorItemEvents Connection for item change events
        /// </summary>
        private void AdviseAtEvents()
        {
            // A cookie of -1 means not advised, so repeated Deserialize calls do not subscribe
            // twice.
            if (this.connectionPointCookie < 0)
            {
                IConnectionPointContainer icpContainer = this.NavigatorItemInterface as IConnectionPointContainer;

                if (icpContainer != null)
                {
                    Guid guid = typeof(IDSNavigatorItemEvents).GUID;
                    icpContainer.FindConnectionPoint(ref guid, out connectionPoint);
                    if (this.connectionPoint != null)
                    {
                        connectionPoint.Advise(this, out connectionPointCookie);
                    }
                }
            }
        }

        /// <summary>
        /// Unadvises from IDSNavigatorItemEvents Connection point.
        /// </summary>
        private void UnadviseFromEvents()
        {
            if (this.connectionPoint != null)
            {
                try
                {
                    this.connectionPoint.Unadvise(this.connectionPointCookie);
                }
                finally
                {
                    // The cookie and the connection point are reset even if Unadvise throws, so
                    // the next Advise starts clean.
                    this.connectionPointCookie = -1;
                    this.connectionPoint = null;
                }
            }
        }

        /// <summary>
        /// Updates the state icon source.
        /// </summary>
        private void UpdateStateIconSource()
        {
            // State icon 0 means no state image, and IDs past the end of the list also map to no
            // image.
            this.stateIconSource = this.stateIconId == 0 || this.stateIconId >= StateIconList.Count ? null : StateIconList[this.stateIconId];
            this.OnPropertyChanged("StateIconSource");
            this.OnPropertyChanged("HasStateImage");
        }

        /// <summary>
        /// Updates the overlay icon source.
        /// </summary>
        private void UpdateOverlayIconSource()
        {
            // Overlay IDs of 0 or below, or past the end of the list, give no overlay image.
            this.overlayIconSource = overlayIconId <= 0 || overlayIconId >= OverlayIconList.Count ? null : OverlayIconList[this.overlayIconId];
            this.OnPropertyChanged("OverlayIconSource");
        }

        /// <summary>
        /// Called after hidden state was changed.
        /// </summary>
        /// <param name="wasHidden">if the item was visible before the state changed to visible; if item was hidden before it is <c>true</c>.</param>
        private void CheckHiddenState(bool wasHidden)
        {
            if (wasHidden != this.IsHidden)
            {
                if (wasHidden)
                {
                    this.MakeItemVisible();
                }
                else
                {
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Called after faded state was changed.
        /// </summary>
        /// <param name="wasFaded">if the item was visible before was faded; if item was visible it is <c>true</c>.</param>
        private void CheckFadedState(bool wasFaded)
        {
            if (wasFaded != this.IsFaded)
            {
                foreach (INavigatorItemBase child in this.Children)
                {
                    var item = child as NavigatorItemBaseModel;
                    item?.ReEvaluateFadedState();
                }
            }
        }

        private void ReEvaluateFadedState()
        {
            this.FlagsChanged?.Invoke();
        }

        /// <summary>
        /// Makes this item visible.
        /// </summary>
        private void MakeItemVisible()
        {
            //Do not reassign parent if we are in Full mode
            if (!ShowAllItems && Parent != null)
            {
                // make children with more visibility then the parent children of the parent
                foreach (INavigatorItemBase child in this.Children)
                {
                    child.IsMoving = true;
                    Parent.Children.Remove(child);
                    child.IsMoving = false;
                }

                Parent.Children.Add(this);

                ((NavigatorItemBaseModel)this.Parent).AssignVisibleParent(this);

                if (NavigatorItemInterface != null)
                {
                    DependencyOrderPosition = this.NavigatorItemInterface.DependencyOrderPosition;
                    IsActive = Parent.IsActive;
                }
            }
        }

        /// <summary>
        /// Finds navigator item, where this item is linked to.
        /// </summary>
        private void FindLinkedItem()
        {
            // Links are resolved from the parent of this item's root, so a link can point into a
            // sibling root. IDs of zero or below resolve nothing.
            if (linkedItemId > 0)
            {
                INavigatorItemBase root = NavigatorRootItemParent;
                if (root != null && root.NavigatorRootItemParent != null)
                {
                    root = root.NavigatorRootItemParent;
                    LinkedItem = root.FindItemById(linkedItemId);
                }
            }
        }

        /// <summary>
        /// Changes the view flags.
        /// </summary>
        /// <param name="addValue">if <c>true</c> the flag is set; otherwise the flag is removed.</param>
        /// <param name="valueToChange">The flag to change.</param>
        private void ChangeViewFlags(bool addValue, ViewFlags valueToChange)
        {
            // Blocks SetViewFlags while the COM view flags are written. Otherwise the resulting
            // ViewFlags change event would feed the old state back into the selection properties.
            this.lockChangeViewFlags = true;

            if (this.NavigatorItemInterface != null)
            {
                ViewFlags oldFlags = this.NavigatorItemInterface.ViewFlags;

                if (addValue)
                {
                    this.NavigatorItemInterface.ViewFlags = oldFlags | valueToChange;
                }
                else
                {
                    this.NavigatorItemInterface.ViewFlags = oldFlags & ~valueToChange;
                }
            }

            this.lockChangeViewFlags = false;
        }

        /// <summary>
        /// Sets the view flags.
        /// </summary>
        private void SetViewFlags()
        {
            // Ignores ViewFlags events caused by the model's own ChangeViewFlags call.
            if (NavigatorItemInterface != null && !this.lockChangeViewFlags)
            {
                IsItemSelected = (NavigatorItemInterface.ViewFlags & ViewFlags.ItemIsSelected) == ViewFlags.ItemIsSelected;
                if (!this.IsCheckable)
                {
                    IsItemChecked = (NavigatorItemInterface.ViewFlags & ViewFlags.ItemIsChecked) == ViewFlags.ItemIsChecked;
                }

                IsItemExpanded = (NavigatorItemInterface.ViewFlags & ViewFlags.TreeExpanded) == ViewFlags.TreeExpanded;
                IsCheckBoxEnabled = (NavigatorItemInterface.ViewFlags & ViewFlags.ItemIgnoresCheckbox) == 0;
            }
        }

        /// <summary>
        /// Gets the selected list of this item.
        /// </summary>
        /// <param name="selectedList">The selected list.</param>
        private void GetSelectedList(ref IDSNavigatorItems selectedList)
        {
            if (this.NavigatorRootItemParent != null)
            {
                var root = NavigatorRootItemParent;

                // Collection starts from the root's own parent when there is one, so selections in
                // sibling roots are included.
                if (root.NavigatorRootItemParent != null)
                {
                    root = root.NavigatorRootItemParent;
                }

                AddSelectedItemsToList(root, ref selectedList);
            }
        }

        /// <summary>
        /// Updates the overlay icon.
        /// </summary>
        private void UpdateOverlayIcon()
        {
            if ((this.Flags & (int)ItemFlags.FlagIsReferenced) != 0)
            {
                overlayIconId = (int)ENavigatorItemOverlayIcons.Referenced;
            }
            else if (LinkedItem != null || IsLink)
            {
                overlayIconId = (int)ENavigatorItemOverlayIcons.LinkedItem;
            }
            else if (NavigatorItemInterface != null && !string.IsNullOrEmpty(NavigatorItemInterface.ExternalSourcePath))
            {
                overlayIconId = (int)ENavigatorItemOverlayIcons.ReferenceToExternalResource;
            }
            else if (overlayIconId < Enum.GetNames(typeof(ENavigatorItemOverlayIcons)).Length)
            {
                overlayIconId = (int)ENavigatorItemOverlayIcons.None;
            }

            UpdateOverlayIconSource();
        }

        /// <summary>
        /// Sets the parent item of this navigator item.
        /// </summary>
        /// <param name="itemWithNewParent">The item with new parent.</param>
        private void SetParent(IDSNavigatorItem7 itemWithNewParent)
        {
            if (this.FinishedLoading && !this.IsMoving)
            {
                if (this.RootItemParent != null)
                {
                    // the parent updates overrue the most other updates. So it is sufficient to just set the new parent (the DDID can be the same but the tree structure changed)
                    if (itemWithNewParent != null && this.Parent != null && itemWithNewParent.Parent != null)
                    {
                        var newParent = this.RootItemParent.FindItemById(itemWithNewParent.Parent.UniqueID);

                        if (newParent != null && newParent != this.Parent)
                        {
                            if (NavigatorItemInterface != null)
                            {
                                this.IsMoving = true;
                                this.Parent.Children.Remove(this);
                                newParent.Children.Add(this);
                                this.IsMoving = false;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Sets the user data unknown.
        /// </summary>
        /// <param name="userDataUnknownObject">The user data unknown object.</param>
        private void SetUserDataUnknown(object userDataUnknownObject)
        {
            if (userDataUnknownObject != null)
            {
                // Shows only a hex hash code of the user data object, which is enough to tell
                // objects apart in the tooltip and nothing more.
                this.UserDataUnknown = userDataUnknownObject.GetHashCode().ToString("X");
            }
        }

        private bool FindIndexOfItem(INavigatorItemBase parent, ref int index)
        {
            bool found = false;
            if (parent != null)
            {
                foreach (var item in parent.Children)
                {
                    // Counts each item visited in depth-first order before comparing, so the first
                    // child of the root has index 1. The index is 0 when there is no root; if the
                    // item is not found, the index is the total number of visited items.
                    index++;
                    if (item == this)
                    {
                        found = true;
                        break;
                    }

                    found = FindIndexOfItem(item, ref index);
                    if (found)
                    {
                        break;
                    }
                }
            }

            return found;
        }

        #endregion element change handling and event callbacks
        #endregion helper methods
    }
}
