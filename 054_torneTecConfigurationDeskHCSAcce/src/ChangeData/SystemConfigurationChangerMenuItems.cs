namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
  using torneTec.Common.Foundation.BasicDataStructureInterfaces;
  using torneTec.Common.Foundation.BasicDataStructures;
  using torneTec.Common.Foundation.BasicDataStructures.Containers;
  using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
  using torneTec.Common.Foundation.BasicDataStructures.Forest;
  using torneTec.Common.Foundation.BasicDataStructures.Misc;
  using torneTec.Common.Foundation.FundamentalTypes;
  using torneTec.Common.Foundation.GUIDataStructures.Menus;
  using torneTec.Common.Foundation.GUIInterfaces;
  using torneTec.Common.MessageHandler.MessageWrapper;
  using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
  using torneTec.ConfigurationDesk.HCSAccess.Forest;
  using torneTec.ConfigurationDesk.HCSAccess.Messages;
  using torneTec.HostCoreServer.SystemConfiguration;
  using torneTec.HostCoreServer.TopologyEditing;
  using torneTec.HostCoreServer.Translation;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Text;
  using System.Windows.Forms;
  
  /// <summary>
  /// Wrapping and menu support methods for the HCSAccess.ChangeData.SystemConfigurationChanger class.
  /// </summary>
  /// <remarks>
  /// AUTOMATION_INTERFACE_PRESENT
  /// </remarks>
  public class SystemConfigurationChangerMenuItems : DisposableBase
  {
    /// <summary>
    /// Event that occurs when a help request is initiated.
    /// </summary>
    public static event EventHandler<HelpRequestedEventArgs> HelpRequestEvent;
  
    /// <summary>
    /// Translates an object with a given translatable property.
    /// </summary>
    /// <param name="obj">Translated object.</param>
    /// <param name="tP">Translatbale property.</param>
    /// <returns>Translated object.</returns>
    public static object Translate(object obj, TranslatableProperty tP)
    {
      // Null translates to null. Callers that cast the result to string then receive null as well.
      if (obj == null)
      {
        return null;
      }
  
      // The translator and its en-US context are created lazily on first use and then reused for
      // the whole process.
      if (s_Translator == null)
      {
        s_Translator = TranslatorFactory.TranslatorInstance;
      }
  
      if (s_TranslationContext == null)
      {
        s_TranslationContext = TranslatorFactory.CreateTranslationContext("en-US");
      }
  
      // If translation fails for any reason, the object's ToString text is shown instead.
      try
      {
        return s_Translator.Translate(obj, tP, s_TranslationContext);
      }
      catch
      {
        // unknown or uninstalled translator
        return obj.ToString();
      }
    }
  
    /// <summary>
    /// Has set containing object with property.
    /// </summary>
    /// <param name="f">Property functor.</param>
    /// <param name="sC">SC</param>
    /// <param name="eN">Set</param>
    /// <returns>At least one object has the property.</returns>
    public static bool HasObjectWithProperty(Functor<ISystemConfiguration, object, bool> f, ISystemConfiguration sC, IEnumerable eN)
    {
      // Evaluation stops at the first match. An empty set gives false.
      foreach (object v in eN)
      {
        if (f(sC, v))
        {
          return true;
        }
      }
  
      return false;
    }
  
    /// <summary>
    /// Gets or sets the functor which checks if the configurator is supported.
    /// </summary>
    public static Functor<object, Bool3> IsConfiguratorSupportedFunctor
    {
      get
      {
        return m_IsConfiguratorSupportedFunctor;
      }
  
      set
      {
        m_IsConfiguratorSupportedFunctor = value;
      }
    }
  
    /// <summary>
    /// Is configurator supported.
    /// </summary>
    /// <param name="obj">Object to be checked for configurator support.</param>
    /// <returns>Opening configurator supported.</returns>
    public static Bool3 IsConfiguratorSupported(object obj)
    {
      // An unset functor means no configurator support.
      return IsConfiguratorSupportedFunctor?.Invoke(obj) ?? new Bool3(false);
    }
  
    /// <summary>
    /// Gets or sets the property menu icon setting functor.
    /// </summary>
    public static VoidFunctor<GeneralMenuItem> SetPropertyMenuIconFunctor
    {
      get
      {
        return m_SetPropertyMenuIconFunctor;
      }
  
      set
      {
        m_SetPropertyMenuIconFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the configurator functor.
    /// </summary>
    public static Functor<object, bool> ConfiguratorFunctor
    {
      get
      {
        return m_ConfiguratorFunctor;
      }
  
      set
      {
        m_ConfiguratorFunctor = value;
      }
    }
  
    /// <summary>
    /// The method called when the opened configurator was closed.
    /// </summary>
    /// <param name="obj">Configured object.</param>
    /// <returns>Flag to continue till close of tool or not handle configured object but close.</returns>
    public static bool Configure(object obj)
    {
      // An unset configurator functor yields false, which stops the loop in the configure click
      // handler.
      return ConfiguratorFunctor?.Invoke(obj) ?? false;
    }
  
    /// <summary>
    /// Gets or sets the "resource string functor" for generation of the resource string from a string ID (e. g. used in menu items and message texts)
    /// </summary>
    public static Functor<string, string> ResourceStringFunctor
    {
      get
      {
        return m_ResourceStringFunctor;
      }
  
      set
      {
        m_ResourceStringFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the model check menu functor.
    /// </summary>
    public static VoidFunctor AnalyzeModelMenuFunctor
    {
      get
      {
        return m_AnalyzeModelMenuFunctor;
      }
  
      set
      {
        m_AnalyzeModelMenuFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the open command menu functor.
    /// </summary>
    public static VoidFunctor OpenCmdMenuFunctor
    {
      get
      {
        return m_OpenCmdMenuFunctor;
      }
  
      set
      {
        m_OpenCmdMenuFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the functor which returns if the current application is a PSSC application.
    /// </summary>
    public static Functor<bool> PsscApplicationFunctor
    {
      get
      {
        return m_PsscApplicationFunctor;
      }
  
      set
      {
        m_PsscApplicationFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the functor which returns if the external cable harness is activated.
    /// </summary>
    public static Functor<bool> ExtCableHarnessFunctor
    {
      get
      {
        return m_ExtCableHarnessFunctor;
      }
  
      set
      {
        m_ExtCableHarnessFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the functor which returns if a configuration exist.
    /// </summary>
    public static Functor<bool> ConfigurationExistFunctor
    {
      get
      {
        return m_ConfigurationExistFunctor;
      }
  
      set
      {
        m_ConfigurationExistFunctor = value;
      }
    }
  
    /// <summary>
    /// Gets or sets the functor which returns if the current application is a HIL application.
    /// </summary>
    public static Functor<bool> HilApplicationFunctor
    {
      get
      {
        return m_HilApplicationFunctor;
      }
  
      set
      {
        m_HilApplicationFunctor = value;
      }
    }
    /// <summary>
    /// Gets or sets the functor which returns if the current view controller is the combine working area.
    /// </summary>
    public static Functor<bool> ViewCombineWorkingAreaFunctor
    {
      get
      {
        return m_ViewCombineWorkingAreaFunctor;
      }
  
      set
      {
        m_ViewCombineWorkingAreaFunctor = value;
      }
    }
    /// <summary>
    /// Adds the "Configure" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment on which to base the menu item.</param>
    /// <param name="items">Items which can be edited.</param>
    public static void AddConfigureMenuItem(object menu, string dynEnv, IReadSet<object> items)
    {
      IList<object> checkedItems = new List<object>();
      int unknownState = 0;
  
      foreach (object item in items)
      {
        Bool3 supported = IsConfiguratorSupported(item);
  
        if (supported.IsTrue)
        {
          checkedItems.Add(item);
        }
        else if (supported.IsUnknown)
        {
          unknownState++;
        }
      }
  
      // The item is hidden only when no item is supported and none is undecided. If only undecided
      // items exist, it is shown disabled.
      if (checkedItems.Count == 0 && unknownState == 0)
      {
        return;
      }
  
      GeneralMenuItem menuItem = new GeneralMenuItem("ShowPropertiesDialog", "HCSAccess.AddConfigureMenuItem", dynEnv);
      menuItem.Name = "dsShowConfigureDialog";
      menuItem.AccessibleName = menuItem.Name;
      menuItem.AccessibleDescription = "ShowPropertiesDialog";
  
      menuItem.Click += delegate (object s, EventArgs e)
      {
        foreach (object toBeConfigured in checkedItems)
        {
          // Configuration of the remaining items stops at the first object whose configurator
          // returns false.
          if (!Configure(toBeConfigured))
          {
            break;
          }
        }
      };
  
      // This is evaluated once, at menu build time.
      menuItem.Enabled = checkedItems.Count > 0;
      // The icon functor is invoked without a null check, so it must be set before this menu is
      // built.
      SetPropertyMenuIconFunctor(menuItem);
      MenuHelper.AddMenuItem(menu, menuItem);
    }
  
    /// <summary>
    /// Adds the "copy" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sender">Menu sender.</param>
    public static void AddCopyMenuItem(object menu, string dynEnv, object sender)
    {
      if (!(sender is ISelectionProvider<object> selectionProvider))
      {
        return;
      }
  
      IReadSet<object> selectionSet = selectionProvider.SelectionReadSet;
  
      if (selectionSet == null)
      {
        return;
      }
  
      if (selectionSet.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("Copy", "AddCopyMenuItem", dynEnv);
      item.Name = "dsCopy";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "Copy";
      item.Click += delegate (object s, EventArgs e)
      {
        Set<object> copyContent = new Set<object>();
        // The current selection set is copied into a new set at click time and placed on the
        // clipboard.
        copyContent.Add(selectionSet);
        CopyPaste.AddDataToClipboard(copyContent);
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds "paste into WorkingView" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="wV">WorkingView to add the items to.</param>
    /// <param name="sC">SystemConfiguration which is edited.</param>
    public static void AddPasteIntoWorkingViewMenuItem(object menu, string dynEnv, IArrangement wV, ISystemConfiguration sC)
    {
      if (wV == null)
      {
        return;
      }
  
      // The clipboard is read when the menu is built. The captured content is what gets dropped on
      // click.
      object clipBoardData = CopyPaste.GetDataFromClipboard();
  
      if (clipBoardData is not IEnumerable<object> dataInClipboard)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("PasteToWorkingView", "HCSAccess.AddPasteIntoWorkingViewMenuItem", dynEnv);
      item.Name = "dsPasteToWorkingView";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "Paste to Working View";
      item.Click += delegate (object s, EventArgs e)
      {
        SystemConfigurationChanger.DropOnWorkingView(wV, dataInClipboard, sC);
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Updates the help context.
    /// </summary>
    /// <param name="context">Context.</param>
    /// <param name="file">File.</param>
    private static void UpdateHelpContext(int context, string file)
    {
      m_currentActiveHelpContext.First = context;
      m_currentActiveHelpContext.Second = file;
    }
  
    /// <summary>
    /// Adds the topology edit menu items.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Topology builder.</param>
    /// <param name="itemsFunctor">Items functor.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    /// <param name="multiple">Value indicating multiple add or not.</param>
    /// <param name="hContext">Help context.</param>
    /// <param name="hFile">Help file.</param>
    /// <param name="confirmDelete">Option to confirm delete or not.</param>
    public static void AddTopologyEditMenuItems(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      Functor<IReadSet<object>> itemsFunctor,
      Functor<ITopologyElement, ITopologyElement> parentFunctor,
      bool multiple,
      int hContext,
      string hFile,
      bool confirmDelete)
    {
      if (menu == null || dynEnv == null || builder == null || itemsFunctor == null)
      {
        return;
      }
  
      // Topology editing items appear only in a HIL application.
      if (!HilApplicationFunctor())
      {
        return;
      }
  
      // The help context is stored before the items are built. The multiple-elements dialog's help
      // handler reads it later.
      UpdateHelpContext(hContext, hFile);
      // The item set is read once and shared by all items below.
      IReadSet<object> itemsSet = itemsFunctor();
  
      AddCreateChildTopologyElementSubMenu(menu, dynEnv, builder, itemsSet, multiple);
      AddPasteToTopologyMenuItem(menu, dynEnv, builder, itemsSet);
  
      if (multiple)
      {
        AddPasteMultipleToTopologyMenuItem(menu, dynEnv, builder, itemsSet);
      }
  
      AddPasteBeforeTopologyMenuItem(menu, dynEnv, builder, itemsSet, parentFunctor);
  
      if (multiple)
      {
        AddPasteMultipleBeforeTopologyMenuItem(menu, dynEnv, builder, itemsSet, parentFunctor);
      }
  
      AddMoveToTopologyMenuItem(menu, dynEnv, builder, itemsSet);
      AddMoveBeforeTopologyMenuItem(menu, dynEnv, builder, itemsSet, parentFunctor);
      AddDeleteFromTopologyMenuItem(menu, dynEnv, builder, itemsSet, confirmDelete);
    }
  
    /// <summary>
    /// Adds the "delete" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Topology builder.</param>
    /// <param name="items">Items to be deleted.</param>
    /// <param name="confirmDelete">No delete confirmation allowed.</param>
    public static void AddDeleteFromTopologyMenuItem(object menu, string dynEnv, ITopologyBuilder builder, IReadSet<object> items, bool confirmDelete)
    {
      // Nothing is added for an empty selection or when no selected element is deletable.
      if (items == null || items.Count == 0)
      {
        return;
      }
  
      bool deletableFound = false;
  
      foreach (object item in items)
      {
        ITopologyElement iTE = item as ITopologyElement;
  
        if (iTE != null && builder.IsDeletable(iTE))
        {
          deletableFound = true;
        }
      }
  
      if (!deletableFound)
      {
        return;
      }
  
      GeneralMenuItem menuItem = new GeneralMenuItem("DeleteFromTopology", "AddDeleteFromTopologyMenuItem", dynEnv);
      menuItem.Name = "dsDeleteFromTopology";
      menuItem.AccessibleName = menuItem.Name;
      menuItem.AccessibleDescription = "DeleteFromTopology";
  
      menuItem.Click += delegate (object s, EventArgs e)
      {
        // With confirmation on, deletion proceeds only on an explicit YES.
        if (confirmDelete)
        {
          MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
          QuestionDeleteFromTopology message = new QuestionDeleteFromTopology();
  
          if (messageWrapper.Submit(message) != torneTec.Common.MessageHandler.DialogResultCode.YES)
          {
            return;
          }
        }
  
        foreach (object anItem in items)
        {
          ITopologyElement element = anItem as ITopologyElement;
  
          // Deletability is checked again at click time, because the model may have changed since
          // the menu was built.
          if (element != null && builder.IsDeletable(element))
          {
            builder.DeleteElement(element);
          }
        }
      };
  
      // Enablement is re-evaluated whenever the menu asks, using the same rule as the click
      // handler.
      menuItem.EnabledFunctor = () =>
      {
        foreach (object item in items)
        {
          ITopologyElement element = item as ITopologyElement;
  
          if (element != null && builder.IsDeletable(element))
          {
            return true;
          }
        }
  
        return false;
      };
  
      MenuHelper.AddMenuItem(menu, menuItem);
    }
  
    /// <summary>
    /// Adds "createChild" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="parent">Parent element.</param>
    /// <param name="follower">Follower element.</param>
    /// <param name="topologyClass">Topology class.</param>
    public static void AddCreateChildTopologyElementMenuItem(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      ITopologyElement parent,
      ITopologyElement follower,
      ITopologyClass topologyClass)
    {
      string topologyClassName = Translate(topologyClass, TranslatableProperty.Name) as string;
      GeneralMenuItem item = new GeneralMenuItem(topologyClassName, "AddCreateChildTopologyElementSubMenu", dynEnv);
      item.Name = "dsCreateChild" + topologyClassName;
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "CreateChildTopologyElement";
      item.Click += delegate (object s, EventArgs e)
      {
        builder.CreateElement(topologyClass, parent, follower);
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds  the "createChild" submenu to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    /// <param name="multiple">Value indicating multiple add or not.</param>
    public static void AddCreateChildTopologyElementSubMenu(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      IReadSet<object> items,
      bool multiple)
    {
      // The create submenu is offered only for no selection or exactly one item.
      if (items.Count > 1)
      {
        return;
      }
  
      ITopologyElement topologyElement = null;
  
      // With nothing selected, the parent stays null, so the builder is asked for root-level
      // creatable classes.
      if (items.Count == 1)
      {
        IEnumerator<object> itemEnumerator = items.GetEnumerator();
        _ = itemEnumerator.MoveNext();
        topologyElement = itemEnumerator.Current as ITopologyElement;
  
        if (topologyElement == null)
        {
          return;
        }
        else if (topologyElement is IArrangement)
        {
          topologyElement = (itemEnumerator.Current as IArrangement).Parent;
        }
      }
  
      ICollection<ITopologyClass> classes = builder.GetCreatableElementClasses(topologyElement, null);
  
      if (!CompareEnumerables.HasAtLeastCountValues(classes, 1))
      {
        return;
      }
  
      // Add the submenu for this tool
      GeneralMenuItem gMI = new GeneralMenuItem("CreateChild", "AddCreateChildTopologyElementSubMenu", dynEnv);
      gMI.Name = "dsCreateChild";
      gMI.AccessibleName = gMI.Name;
      gMI.AccessibleDescription = "CreateChild";
      gMI.Enabled = true;
      // Items are built only when the submenu opens. The class list is captured from menu build
      // time.
      gMI.DropDownItemsFunctor = delegate (GeneralMenuItem item)
      {
        foreach (ITopologyClass aTC in classes)
        {
          AddCreateChildTopologyElementMenuItem(gMI, dynEnv, builder, topologyElement, null, aTC);
        }
  
        // The "multiple" variants follow the single-create items after a separator, one per class.
        if (multiple)
        {
          MenuHelper.AddSeparatorItem(gMI);
  
          foreach (ITopologyClass topologyClass in classes)
          {
            AddCreateMultipleChildsTopologyElementMenuItem(gMI, dynEnv, builder, topologyElement, null, topologyClass);
          }
        }
      };
  
      // The submenu stays visible but disabled for the arrangement builder while no configuration
      // exists. The check compares the runtime type name, so renaming that class changes this
      // behaviour.
      if (!ConfigurationExistFunctor())
      {
        if (builder.GetType().Name == "ArrangementBuilder")
        {
          gMI.Enabled = false;
        }
      }
  
      MenuHelper.AddMenuItem(menu, gMI);
    }
  
    /// <summary>
    /// Adds  the "createMultipleChild" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="parent">Parent element.</param>
    /// <param name="follower">Follower element.</param>
    /// <param name="topologyClass">Topology class.</param>
    private static void AddCreateMultipleChildsTopologyElementMenuItem(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      ITopologyElement parent,
      ITopologyElement follower,
      ITopologyClass topologyClass)
    {
      string topologyClassName = Translate(topologyClass, TranslatableProperty.Name) as string;
      GeneralMenuItem item = new GeneralMenuItem(
        string.Concat(Properties.Resources.ResourceManager.GetString("Multiple", CultureInfo.CurrentCulture), topologyClassName, "..."),
        "AddCreateMultipleChildsTopologyElementSubMenu",
        dynEnv);
      item.Click += delegate (object s, EventArgs e)
      {
        string caption = Properties.Resources.ResourceManager.GetString("CreateNewTopologyElementsDialogCaption", language);
        StringBuilder label = new StringBuilder(Properties.Resources.ResourceManager.GetString("CreateNewLabelBeginning", language));
        _ = label.Append(" ");
        _ = label.Append(topologyClassName.ToLowerInvariant());
        _ = label.Append(" ");
        _ = label.Append(Properties.Resources.ResourceManager.GetString("PasteCreateEndString", language));
  
        int? elementsToBeCreated = ShowNumberOfElementsDialog(caption, label.ToString(), Minimum_Number_of_Elements, Maximum_Number_of_Elements, Initial_Number_of_Elements, -1);
        if (elementsToBeCreated != null)
        {
          // The counter equals the number of elements created so far. When a creation throws, the
          // loop stops and the report states how many are missing. For example, if 10 are
          // requested and the fifth creation fails, e2c is 4 and the message reports 6 of 10 not
          // created.
          for (int e2c = 0; e2c < elementsToBeCreated; e2c++)
          {
            try
            {
              builder.CreateElement(topologyClass, parent, follower);
            }
            catch (Exception)
            {
              int createdElement = (int)elementsToBeCreated;
              SubmitMessageForNewElementsDialog("create", e2c, createdElement, topologyClassName);
              break;
            }
          }
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Gets the set containing only the topology element.
    /// </summary>
    /// <param name="eN">Enumerable to be searched for the topology element.</param>
    /// <returns>Topology element or null.</returns>
    private static ITopologyElement GetTheTopologyElement(IEnumerable eN)
    {
      ITopologyElement iTE = null;
      int count = 0;
  
      foreach (object obj in eN)
      {
        count++;
  
        // Yields null as soon as a second item appears, so a multi-selection never has a single
        // target. A single item that is not a topology element also yields null.
        if (count > 1)
        {
          return null;
        }
        iTE = obj as ITopologyElement;
      }
  
      return iTE;
    }
  
    /// <summary>
    /// Gets the set containing maybe only topology elements.
    /// </summary>
    /// <param name="allAreElements">Flag indicating of all parameter objects are topology elements.</param>
    /// <param name="eN">Items.</param>
    /// <returns>At least one topology element.</returns>
    private static IEnumerable<ITopologyElement> GetTopologyElements(out bool allAreElements, IEnumerable eN)
    {
      IList<ITopologyElement> iTEs = new List<ITopologyElement>();
      allAreElements = true;
  
      foreach (object obj in eN)
      {
        ITopologyElement iTE = obj as ITopologyElement;
  
        if (iTE == null)
        {
          allAreElements = false;
        }
        else
        {
          iTEs.Add(iTE);
        }
      }
  
      return iTEs;
    }
  
    /// <summary>
    /// Defaults topology element parent.
    /// </summary>
    /// <param name="tE">Topology element.</param>
    /// <returns>Parent of the topology element.</returns>
    public static ITopologyElement DefaultTopologyElementParent(ITopologyElement tE)
    {
      if (tE is IPort p)
      {
        return (ITopologyElement)p.Parent;
      }
      else if (tE is ISubBlock sB)
      {
        return (ITopologyElement)sB.ParentBlock;
      }
      else if (tE is IArrangement a)
      {
        return a.Parent;
      }
      else if (tE is IArrangementGroup aG)
      {
        return aG.Parent;
      }
  
      // Element kinds other than port, sub block, arrangement and arrangement group have no
      // default parent.
      throw new Exception("Topology element does not have a parent");
    }
  
    /// <summary>
    /// Gets the insertable topology elements.
    /// </summary>
    /// <param name="parent">Parent.</param>
    /// <param name="follower">Follower.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="target">Target.</param>
    /// <param name="operatedItems">Operated items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    /// <param name="move">Flag indicating a move needs the valid items.</param>
    /// <returns>Insertable topology elements.</returns>
    public static IList<ITopologyElement> GetInsertableElements(
      out ITopologyElement parent,
      out ITopologyElement follower,
      ITopologyBuilder builder,
      ITopologyElement target,
      IReadSet<object> operatedItems,
      Functor<ITopologyElement, ITopologyElement> parentFunctor,
      bool move)
    {
      parent = null;
      follower = null;
  
      if (target == null || builder == null)
      {
        return null;
      }
  
      // With a parent functor, the clicked element becomes the follower and its parent the
      // insertion parent, which means "insert before". Without one, the clicked element itself is
      // the parent, which means "insert into".
      if (parentFunctor != null)
      {
        follower = target;
  
        // If the parent functor throws, for example the default parent lookup on an element
        // without a parent, the operation is treated as not applicable.
        try
        {
          parent = parentFunctor(target);
        }
        catch
        {
          return null;
        }
      }
      else
      {
        parent = target;
      }
  
      // When no operated items are given, the clipboard content is used. It must be an IReadSet,
      // otherwise there is nothing to insert.
      IReadSet<object> copyableItems = operatedItems ?? CopyPaste.GetDataFromClipboard() as IReadSet<object>;
  
      if (copyableItems == null)
      {
        return null;
      }
  
      // Non-topology objects in the clipboard or selection are silently dropped.
      IEnumerable<ITopologyElement> copyableITEs = GetTopologyElements(out _, copyableItems);
      IList<ITopologyElement> copyableElements = new List<ITopologyElement>();
  
      foreach (ITopologyElement aCTE in copyableITEs)
      {
        // Moves are checked with IsMovable and pastes with IsPasteable, both against the same
        // parent and follower. Only the elements that pass are returned, and the list may be
        // empty.
        if ((move && builder.IsMovable(aCTE, parent, follower)) || (!move && builder.IsPasteable(aCTE, parent, follower)))
        {
          copyableElements.Add(aCTE);
        }
      }
  
      return copyableElements;
    }
  
    /// <summary>
    /// Gets the insertable topology elements.
    /// </summary>
    /// <param name="parent">Parent.</param>
    /// <param name="follower">Follower.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="targetItems">Target items.</param>
    /// <param name="operatedItems">Operated items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    /// <param name="move">Flag indicating a move needs the valid items.</param>
    /// <returns>Insertable topology elements.</returns>
    public static IList<ITopologyElement> GetInsertableElements(
      out ITopologyElement parent,
      out ITopologyElement follower,
      ITopologyBuilder builder,
      IReadSet<object> targetItems,
      IReadSet<object> operatedItems,
      Functor<ITopologyElement, ITopologyElement> parentFunctor,
      bool move)
    {
      ITopologyElement target = GetTheTopologyElement(targetItems);
  
      return GetInsertableElements(out parent, out follower, builder, target, operatedItems, parentFunctor, move);
    }
  
    /// <summary>
    /// Gets the insertable topology elements.
    /// </summary>
    /// <param name="parent">Parent.</param>
    /// <param name="follower">Follower.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="targetItems">Target items.</param>
    /// <param name="operatedItems">Operated items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    /// <returns>Insertable topology elements.</returns>
    public static IList<ITopologyElement> GetInsertableElements(
      out ITopologyElement parent,
      out ITopologyElement follower,
      ITopologyBuilder builder,
      IReadSet<object> targetItems,
      IReadSet<object> operatedItems,
      Functor<ITopologyElement, ITopologyElement> parentFunctor)
    {
      ITopologyElement target = GetTheTopologyElement(targetItems);
  
      return GetInsertableElements(out parent, out follower, builder, target, operatedItems, parentFunctor);
    }
  
    /// <summary>
    /// Gets the insertable topology elements.
    /// </summary>
    /// <param name="parent">Parent.</param>
    /// <param name="follower">Follower.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="target">Target.</param>
    /// <param name="operatedItems">Operated items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    /// <returns>Insertable topology elements.</returns>
    public static IList<ITopologyElement> GetInsertableElements(
      out ITopologyElement parent,
      out ITopologyElement follower,
      ITopologyBuilder builder,
      ITopologyElement target,
      IReadSet<object> operatedItems,
      Functor<ITopologyElement, ITopologyElement> parentFunctor)
    {
      return GetInsertableElements(out parent, out follower, builder, target, operatedItems, parentFunctor, false);
    }
  
    /// <summary>
    /// Adds  "pasteTo" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    public static void AddPasteToTopologyMenuItem(object menu, string dynEnv, ITopologyBuilder builder, IReadSet<object> items)
    {
      // Parent and follower are resolved here, when the menu is built, and captured by the click
      // handler. The click acts on the target computed at menu time.
      IList<ITopologyElement> copyableElements = GetInsertableElements(out ITopologyElement parent, out ITopologyElement follower, builder, items, null, null);
  
      if (copyableElements == null || copyableElements.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("PasteTo", "HCSAccess.AddPasteToTopologyMenuItem", dynEnv);
      item.Name = "dsPasteTo";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "PasteTo";
      item.Click += delegate (object s, EventArgs e)
      {
        foreach (ITopologyElement aCTE in copyableElements)
        {
          _ = builder.CopyElement(aCTE, parent, follower, false);
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds  "pasteMultipleTo" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    private static void AddPasteMultipleToTopologyMenuItem(object menu, string dynEnv, ITopologyBuilder builder, IReadSet<object> items)
    {
      IList<ITopologyElement> copyableElements = GetInsertableElements(out ITopologyElement parent, out ITopologyElement follower, builder, items, null, null);
  
      if (copyableElements == null || copyableElements.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("PasteMultipleTo", "AddPasteMultipleToTopologyMenuItem", dynEnv);
  
      item.Click +=
        delegate (object s, EventArgs e)
        {
          string tPName = Translate(parent, TranslatableProperty.Name) as string;
          StringBuilder label = new StringBuilder(Properties.Resources.ResourceManager.GetString("PasteMultipleToDialogLabelNumericUpDown", language));
          _ = label.Append(" ");
  
          if (copyableElements.Count == 1)
          {
            _ = label.Append("\"");
            _ = label.Append(Translate(copyableElements[0], TranslatableProperty.Name));
            _ = label.Append("\"");
          }
          else
          {
            _ = label.Append(Properties.Resources.ResourceManager.GetString("PasteMoreThanOneType", language));
          }
  
          _ = label.Append(" ");
          _ = label.Append(Properties.Resources.ResourceManager.GetString("PasteMultipleEndString", language));
  
          int? elementsToBeCopied = ShowNumberOfElementsDialog(Properties.Resources.ResourceManager.GetString("PasteMultipleToDialogCaption", language), label.ToString(), Minimum_Number_of_Elements, Maximum_Number_of_Elements, Initial_Number_of_Elements, -1);
  
          if (elementsToBeCopied != null)
          {
            // Each round copies every insertable element once, so 3 elements and a count of 4 give
            // 12 copies. On a failure, e2c counts finished rounds rather than single copies, and
            // the whole click handler returns.
            for (int e2c = 0; e2c < elementsToBeCopied; e2c++)
            {
              foreach (ITopologyElement aCTE in copyableElements)
              {
                try
                {
                  _ = builder.CopyElement(aCTE, parent, follower, false);
                }
                catch (Exception)
                {
                  MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
                  int createdElement = (int)elementsToBeCopied;
                  SubmitMessageForNewElementsDialog("paste (to)", e2c, createdElement, tPName);
  
                  // Returning leaves the copies made so far in place; no rollback happens here.
                  return;
                }
              }
            }
          }
        };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the "pasteBefore" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    public static void AddPasteBeforeTopologyMenuItem(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      IReadSet<object> items,
      Functor<ITopologyElement, ITopologyElement> parentFunctor)
    {
      IList<ITopologyElement> copyableElements = GetInsertableElements(out ITopologyElement parent, out ITopologyElement follower, builder, items, null, parentFunctor);
  
      if (copyableElements == null || copyableElements.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("PasteBefore", "HCSAccess.AddPasteToTopologyMenuItem", dynEnv);
      item.Name = "dsPasteBefore";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "PasteBefore";
      item.Click += delegate (object s, EventArgs e)
      {
        foreach (ITopologyElement aCTE in copyableElements)
        {
          _ = builder.CopyElement(aCTE, parent, follower, false);
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the "pasteMultipleBefore" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    private static void AddPasteMultipleBeforeTopologyMenuItem(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      IReadSet<object> items,
      Functor<ITopologyElement, ITopologyElement> parentFunctor)
    {
      IList<ITopologyElement> copyableElements = GetInsertableElements(out ITopologyElement parent, out ITopologyElement follower, builder, items, null, parentFunctor);
  
      if (copyableElements == null || copyableElements.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("PasteMultipleBefore", "AddPasteMultipleBeforeTopologyMenuItem", dynEnv);
  
      item.Click += delegate (object s, EventArgs e)
      {
        string tPName = Translate(parent, TranslatableProperty.Name) as string;
        StringBuilder label = new StringBuilder(Properties.Resources.ResourceManager.GetString("PasteMultipleToDialogLabelNumericUpDown", language));
        _ = label.Append(" ");
  
        if (copyableElements.Count == 1)
        {
          _ = label.Append("\"");
          _ = label.Append(Translate(copyableElements[0], TranslatableProperty.Name));
          _ = label.Append("\"");
        }
        else
        {
          _ = label.Append(Properties.Resources.ResourceManager.GetString("PasteMoreThanOneType", language));
        }
  
        _ = label.Append(" ");
        _ = label.Append(Properties.Resources.ResourceManager.GetString("PasteMultipleEndString", language));
  
        int? elementsToBeCopied = ShowNumberOfElementsDialog(Properties.Resources.ResourceManager.GetString("PasteMultipleBeforeDialogCaption", language), label.ToString(), Minimum_Number_of_Elements, Maximum_Number_of_Elements, Initial_Number_of_Elements, -1);
  
        if (elementsToBeCopied != null)
        {
          for (int e2c = 0; e2c < elementsToBeCopied; e2c++)
          {
            foreach (ITopologyElement aCTE in copyableElements)
            {
              try
              {
                _ = builder.CopyElement(aCTE, parent, follower, false);
              }
              catch (Exception)
              {
                MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
                int createdElement = (int)elementsToBeCopied;
                SubmitMessageForNewElementsDialog("paste (before)", e2c, createdElement, tPName);
                return;
              }
            }
          }
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds "moveTo" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    public static void AddMoveToTopologyMenuItem(object menu, string dynEnv, ITopologyBuilder builder, IReadSet<object> items)
    {
      IList<ITopologyElement> copyableElements = GetInsertableElements(out ITopologyElement parent, out ITopologyElement follower, builder, items, null, null, true);
  
      if (copyableElements == null || copyableElements.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("MoveTo", "HCSAccess.AddPasteToTopologyMenuItem", dynEnv);
      item.Name = "dsMoveTo";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "MoveTo";
      item.Click += delegate (object s, EventArgs e)
      {
        foreach (ITopologyElement aCTE in copyableElements)
        {
          builder.MoveElement(aCTE, parent, follower);
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds  "moveBefore" item to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="builder">Builder.</param>
    /// <param name="items">Items.</param>
    /// <param name="parentFunctor">Parent functor.</param>
    public static void AddMoveBeforeTopologyMenuItem(
      object menu,
      string dynEnv,
      ITopologyBuilder builder,
      IReadSet<object> items,
      Functor<ITopologyElement, ITopologyElement> parentFunctor)
    {
      IList<ITopologyElement> copyableElements = GetInsertableElements(out ITopologyElement parent, out ITopologyElement follower, builder, items, null, parentFunctor, true);
  
      if (copyableElements == null || copyableElements.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("MoveBefore", "HCSAccess.AddPasteToTopologyMenuItem", dynEnv);
      item.Name = "dsMoveBefore";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "MoveBefore";
      item.Click += delegate (object s, EventArgs e)
      {
        foreach (ITopologyElement aCTE in copyableElements)
        {
          builder.MoveElement(aCTE, parent, follower);
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Converts to signal chain elements.
    /// </summary>
    /// <param name="items">Items.</param>
    /// <returns>Signal chain elements.</returns>
    public static IEnumerable<ISignalChainElement> ConvertToSignalChainElements(IEnumerable items)
    {
      // If the input is already typed, it is returned as is, without copying or filtering.
      if (items is IEnumerable<ISignalChainElement> sCEs)
      {
        return sCEs;
      }
  
      List<ISignalChainElement> signalChainElements = new List<ISignalChainElement>();
  
      foreach (object obj in items)
      {
        if (obj is ISignalChainElement sCE)
        {
          signalChainElements.Add(sCE);
        }
      }
  
      return signalChainElements;
    }
  
    /// <summary>
    /// Gets the available signal chain extension types.
    /// </summary>
    /// <param name="builder">Signal chain builder.</param>
    /// <param name="items">Items.</param>
    /// <returns>Available signal chain extension types.</returns>
    public static IReadSet<ISignalChainExtensionType> GetSignalChainExtensionTypes(ISignalChainBuilder builder, IEnumerable items)
    {
      Set<ISignalChainExtensionType> result = new Set<ISignalChainExtensionType>();
  
      foreach (object item in items)
      {
        if (item is ISignalChainElement sCE)
        {
          result.Add(builder.GetExtensionTypes(sCE));
        }
      }
  
      return result;
    }
  
    /// <summary>
    /// Add menu items.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="items">Items.</param>
    /// <param name="wV">ArrangementGroup to add the items to.</param>
    /// <param name="sC">SystemConfiguration which is edited.</param>
    /// <param name="sCETs"> Extension types of the signal chain.</param>
    public static void AddExtendSignalChainMenuItems(
      object menu,
      string dynEnv,
      IEnumerable items,
      IArrangement wV,
      ISystemConfiguration sC,
      IReadSet<ISignalChainExtensionType> sCETs)
    {
      AddExtendSignalChainMenuItems(menu, dynEnv, items, wV, sC, sCETs, false);
    }
  
    /// <summary>
    /// Add menu items.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="items">Items.</param>
    /// <param name="wV">ArrangementGroup to add the items to.</param>
    /// <param name="sC">SystemConfiguration which is edited.</param>
    /// <param name="sCETs">Extension types of the signal chain.</param>
    /// <param name="addOrigins">Adds the items to the working view.</param>
    public static void AddExtendSignalChainMenuItems(
      object menu,
      string dynEnv,
      IEnumerable items,
      IArrangement wV,
      ISystemConfiguration sC,
      IReadSet<ISignalChainExtensionType> sCETs,
      bool addOrigins)
    {
      IEnumerable<ISignalChainElement> sCEs = ConvertToSignalChainElements(items);
  
      // If the caller gave no extension types, they are derived from the builder for the given
      // elements.
      if (sCETs == null)
      {
        sCETs = GetSignalChainExtensionTypes(sC.SignalChainBuilder, sCEs);
      }
  
      // A null view falls back to the temporary working view, so the extension result is always
      // added to some view.
      if (wV == null)
      {
        wV = SystemConfigurationChanger.GetTemporaryWorkingView();
      }
  
      ISignalChainBuilder sCB = sC.SignalChainBuilder;
  
      foreach (ISignalChainExtensionType sCET in sCETs)
      {
        string sCETName = Translate(sCET, TranslatableProperty.Name) as string;
        // The current extension type is captured for this item's click handler.
        ISignalChainExtensionType lSCET = sCET;
        GeneralMenuItem item = new GeneralMenuItem("ExtendSignalChain: ", "AddExtendSignalChainMenuItems", dynEnv, new string[] { sCETName });
        item.Name = "dsExtendSignalChain" + sCETName;
        item.AccessibleName = item.Name;
        item.AccessibleDescription = "ExtendSignalChain";
  
        item.Click += delegate (object s, EventArgs e)
        {
          IEnumerable<ISignalChainElement> result = sCB.ExtendSignalChain(sCEs, lSCET);
  
          if (wV != null)
          {
            // When addOrigins is set, the original elements are added to the view together with
            // the extension result.
            if (addOrigins)
            {
              wV.Add(ConvertToSignalChainElements(sCEs));
            }
  
            wV.Add(result);
          }
        };
  
        MenuHelper.AddMenuItem(menu, item);
      }
    }
  
    /// <summary>
    /// Add extend signal chain sub menu items
    /// )</summary>
    /// <param name="menu">Menu</param>
    /// <param name="dynEnv">Dynamic environment</param>
    /// <param name="items">Items</param>
    /// <param name="wV">ArrangementGroup to add the items to</param>
    /// <param name="sC">The SC</param>
    public static void AddExtendSignalChainSubMenu(
      object menu,
      string dynEnv,
      IEnumerable items,
      IArrangement wV,
      ISystemConfiguration sC)
    {
      AddExtendSignalChainSubMenu(menu, dynEnv, items, wV, sC, false);
    }
  
    /// <summary>
    /// Add extend signal chain sub menu items
    /// )</summary>
    /// <param name="menu">Menu</param>
    /// <param name="dynEnv">Dynamic environment</param>
    /// <param name="items">Items</param>
    /// <param name="wV">ArrangementGroup to add the items to</param>
    /// <param name="sC">The SC</param>
    /// <param name="addOrigins">Adds the origins to the working view.</param>
    public static void AddExtendSignalChainSubMenu(
      object menu,
      string dynEnv,
      IEnumerable items,
      IArrangement wV,
      ISystemConfiguration sC,
      bool addOrigins)
    {
      IEnumerable<ISignalChainElement> sCEs = ConvertToSignalChainElements(items);
      IReadSet<ISignalChainExtensionType> sCETs = GetSignalChainExtensionTypes(sC.SignalChainBuilder, sCEs);
  
      // The submenu is shown only when at least one extension type applies.
      if (sCETs.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem gMI = new GeneralMenuItem("ExtendSignalChain", "AddExtendSignalChainSubMenu", dynEnv);
      gMI.Name = "dsExtendSignalChain";
      gMI.AccessibleName = gMI.Name;
      gMI.AccessibleDescription = "ExtendSignalChain";
      gMI.DropDownItemsFunctor += (GeneralMenuItem item) => AddExtendSignalChainMenuItems(gMI, dynEnv, sCEs, wV, sC, sCETs, addOrigins);
  
      MenuHelper.AddMenuItem(menu, gMI);
    }
  
    /// <summary>
    /// Gets the data transfer types.
    /// </summary>
    /// <param name="transferManager">Transfer manager.</param>
    /// <param name="targets">Targets.</param>
    /// <param name="sourceFunctor">Source functor.</param>
    /// <returns>Data transfer types.</returns>
    public static IReadSet<IDataTransferType> GetDataTransferTypes(
      IDataTransferManager transferManager,
      IEnumerable<ISignalChainElement> targets,
      Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourceFunctor)
    {
      Set<IDataTransferType> result = new Set<IDataTransferType>();
  
      foreach (ISignalChainElement target in targets)
      {
        IEnumerable<IDataTransferType> dTTs = transferManager.GetProvidedTransferTypes(sourceFunctor(target), target);
        result.Add(dTTs);
      }
  
      return result;
    }
  
    /// <summary>
    /// Executes the data transfer.
    /// </summary>
    /// <param name="transferManager">Transfer manager.</param>
    /// <param name="targets">Target.</param>
    /// <param name="sourceFunctor">Source functor.</param>
    /// <param name="dTT">Data transfer type.</param>
    public static void ExecuteDataTransfer(
      IDataTransferManager transferManager,
      IEnumerable<ISignalChainElement> targets,
      Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourceFunctor,
      IDataTransferType dTT)
    {
      transferManager.ExecuteTransfer(sourceFunctor, targets, dTT);
    }
  
    /// <summary>
    /// Gets the data transfer sources.
    /// </summary>
    /// <param name="elem">Element.</param>
    /// <returns>Data transfer sources.</returns>
    public static IReadSet<ISignalChainElement> GetDataTransferSources(ISignalChainElement elem)
    {
      Set<ISignalChainElement> result = new Set<ISignalChainElement>();
  
      // Anything other than a port has no transfer sources and gets an empty set.
      if (elem is not IPort port)
      {
        return result;
      }
  
      foreach (ILink l in port.Links)
      {
        // Each link contributes the end that is not the given port. Links between inner and outer
        // ports therefore yield their counterpart from either side.
        if (l.InnerPort == port)
        {
          result.Add(l.OuterPort);
        }
        else
        {
          result.Add(l.InnerPort);
        }
      }
  
      return result;
    }
  
    /// <summary>
    /// Gets the data transfer nodes.
    /// </summary>
    /// <param name="targets">Targets.</param>
    /// <param name="sourceFunctor">Source functor.</param>
    /// <param name="items">Items.</param>
    /// <param name="sC">SC.</param>
    /// <returns>Data transfer nodes.</returns>
    public static bool GetDataTransferNodes(out IEnumerable<ISignalChainElement> targets, out Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourceFunctor, IEnumerable items, ISystemConfiguration sC)
    {
      Set<ISignalChainElement> tmpTargetSet = new Set<ISignalChainElement>();
      Set<ISignalChainElement> tmpSourceSet = new Set<ISignalChainElement>();
  
      targets = null;
      // The source functor maps each port to the ports at the far ends of its links.
      sourceFunctor = new Functor<ISignalChainElement, IEnumerable<ISignalChainElement>>(GetDataTransferSources);
  
      IEnumerable<object> iEnum = WrapTypelessEnumerable<object>.Create(items);
      // When the complete topology hierarchy forest is available, each selected item is replaced
      // by its leaves. A selected block therefore contributes its ports; without the forest, only
      // directly selected ports count.
      IForest<object> fO = DataModel.GetHierarchyForest("CompleteTopologyHierarchy");
  
      if (fO != null)
      {
        iEnum = ForestLeafEnumerable.Create<object>(fO, iEnum);
      }
  
      foreach (object o in iEnum)
      {
        if (o is IPort port)
        {
          tmpTargetSet.Add(port);
          tmpSourceSet.Add(sourceFunctor(port));
        }
      }
  
      // Targets are assigned before the overlap check, so callers get a populated set even when
      // the method returns false.
      targets = tmpTargetSet;
  
      // The transfer is refused when any source port is also one of the selected targets. This
      // keeps a port from being both the source and the destination of the same transfer.
      foreach (ISignalChainElement sCE in tmpSourceSet)
      {
        if (tmpTargetSet.IsIn(sCE))
        {
          return false;
        }
      }
  
      return true;
    }
  
    /// <summary>
    /// Adds the transfer data menu items.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="targetObjects">Items.</param>
    /// <param name="sC">Systemconfiguration</param>
    public static void AddTransferDataMenuItems(
      object menu,
      string dynEnv,
      IEnumerable targetObjects,
      ISystemConfiguration sC)
    {
      if (!GetDataTransferNodes(out IEnumerable<ISignalChainElement> targets, out Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourceFunctor, targetObjects, sC))
      {
        return;
      }
  
      IReadSet<IDataTransferType> dTTs = GetDataTransferTypes(sC.DataTransferManager, targets, sourceFunctor);
  
      foreach (IDataTransferType dTT in dTTs)
      {
        IDataTransferType lDTT = dTT;
        // All transfer items share the same name and differ only in their displayed text.
        GeneralMenuItem item = new GeneralMenuItem("TransferData: ", "AddTransferDataMenuItems", dynEnv, new string[] { Translate(dTT, TranslatableProperty.DisplayName) as string });
        item.Name = "dsTransferData";
        item.AccessibleName = item.Name;
        item.AccessibleDescription = "TransferData";
  
        item.Click += delegate (object s, EventArgs e)
        {
          ExecuteDataTransfer(sC.DataTransferManager, targets, sourceFunctor, lDTT);
        };
  
        MenuHelper.AddMenuItem(menu, item);
      }
    }
  
    /// <summary>
    /// Adds the transfer data sub menu.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="targetObjects">Target objects.</param>
    /// <param name="sC">The system configuration.</param>
    public static void AddTransferDataSubMenu(
      object menu,
      string dynEnv,
      IEnumerable targetObjects,
      ISystemConfiguration sC)
    {
      if (!GetDataTransferNodes(out IEnumerable<ISignalChainElement> targets, out Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourceFunctor, targetObjects, sC))
      {
        return;
      }
  
      // The transfer-type lookup runs here and again when the submenu opens. The submenu is hidden
      // if it finds no types.
      if (GetDataTransferTypes(sC.DataTransferManager, targets, sourceFunctor).Count == 0)
      {
        return;
      }
  
      GeneralMenuItem gMI = new GeneralMenuItem("TransferData", "AddTransferDataSubMenu", dynEnv);
      gMI.Name = "dsTransferData";
      gMI.AccessibleName = gMI.Name;
      gMI.AccessibleDescription = "TransferData";
      gMI.DropDownItemsFunctor += (GeneralMenuItem item) => AddTransferDataMenuItems(gMI, dynEnv, targetObjects, sC);
  
      MenuHelper.AddMenuItem(menu, gMI);
    }
  
    /// <summary>
    /// Determines the exportable model blocks.
    /// </summary>
    /// <param name="targetObjects">Target objects.</param>
    /// <param name="sC">The sconfiguration.</param>
    /// <returns>Enumerable of blocks.</returns>
    public static ICollection<IBlock> DetermineExportableModelBlocks(IEnumerable targetObjects, ISystemConfiguration sC)
    {
      List<IBlock> result = new List<IBlock>();
  
      foreach (object bla in targetObjects)
      {
        if (bla is not IBlock block)
        {
          continue;
        }
  
        result.Add(block);
      }
  
      return result;
    }
  
    /// <summary>
    /// Determines if the specified target objects has exportable model blocks.
    /// <remarks>
    /// The number of checked objects is limited.
    /// For large topologies, this operation is clearly slowing down the menu performance.
    /// When more then 20 objects are checked, true is assumed directly as result.
    /// </remarks>
    /// </summary>
    /// <param name="targetObjects">Target objects.</param>
    /// <param name="sC">The sconfiguration.</param>
    /// <returns>True, when exportable block detected.</returns>
    public static bool HasExportableModelBlocks(IEnumerable targetObjects, ISystemConfiguration sC)
    {
      // Caps the scan at 20 objects to keep the menu responsive. If no block is found within the
      // first 20, the method assumes a block exists and returns true. For example, 25 non-block
      // objects give true at the 20th object, while 5 non-block objects give false.
      int count = 20;
  
      foreach (object bla in targetObjects)
      {
        if (bla is IBlock)
        {
          return true;
        }
  
        // Only non-block objects use up the budget, because a block returns immediately above.
        count--;
  
        if (count <= 0)
        {
          return true;
        }
      }
  
      return false;
    }
  
    /// <summary>
    /// Adds the generate model menu items.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="targetObjects">Target objects.</param>
    /// <param name="sC">SC.</param>
    public static void AddGenerateModelMenuItems(object menu, string dynEnv, IEnumerable targetObjects, ISystemConfiguration sC)
    {
      if (sC == null)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("AllConstructedBlocks", "AddGenerateModelMenuItems", dynEnv);
      item.Name = "dsAllConstructedBlocks";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "AllConstructedBlocks";
      item.Click += delegate (object s, EventArgs e)
      {
        // The click does nothing if the model manager does not offer model actions.
        if (!((ISystemConfigurationComponent)sC.GetComponent(ComponentType.ModelManager) is IModelActions mA))
        {
          return;
        }
  
        MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
        InfoGenerateModelInterfaces message = new InfoGenerateModelInterfaces();
        IContext context = messageWrapper.CreateContext(message);
  
        try
        {
          if (mA != null)
          {
            if (mA.Generator != null)
            {
              mA.Generator.GenerateModel();
            }
          }
        }
        catch (Exception)
        {
          _ = messageWrapper.Submit(new ErrorMdlInterfaceGenerationFailed());
        }
        finally
        {
          // Disposing the context in finally closes the info message, whether generation succeeded
          // or failed.
          context.Dispose();
          messageWrapper.Dispose();
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
  
      GeneralMenuItem itm = new GeneralMenuItem("SelectedBlocks", "AddGenerateModelMenuItems", dynEnv);
      itm.Name = "dsSelectedBlocks";
      itm.AccessibleName = itm.Name;
      itm.AccessibleDescription = "SelectedBlocks";
  
      itm.Click += delegate (object s, EventArgs e)
      {
        ISystemConfigurationComponent mm = sC.GetComponent(ComponentType.ModelManager);
  
        if (!(mm is IModelActions mA))
        {
          return;
        }
  
        IModelGenerator mG = mA.Generator;
  
        if (mG == null)
        {
          return;
        }
  
        // Nothing is generated while the model manager has no tree roots.
        if (mm.TreeRoots.Count <= 0)
        {
          return;
        }
  
        ICollection<IBlock> bl = DetermineExportableModelBlocks(targetObjects, sC);
  
        MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
        InfoGenerateModelInterfaces message = new InfoGenerateModelInterfaces();
        IContext context = messageWrapper.CreateContext(message);
  
        try
        {
          mG.GenerateModel(null, bl);
        }
        catch (Exception)
        {
          _ = messageWrapper.Submit(new ErrorMdlInterfaceGenerationFailed());
        }
        finally
        {
          context.Dispose();
          messageWrapper.Dispose();
        }
      };
  
      // Enablement is re-evaluated through the 20-object heuristic, so the item may be enabled
      // without any real block.
      itm.EnabledFunctor = () =>
      {
        return HasExportableModelBlocks(targetObjects, sC);
      };
  
      MenuHelper.AddMenuItem(menu, itm);
    }
  
    /// <summary>
    /// Adds the generate model submenu.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="targetObjects">Target objects.</param>
    /// <param name="sC">The sconfiguration.</param>
    public static void AddGenerateModelSubMenu(object menu, string dynEnv, IEnumerable targetObjects, ISystemConfiguration sC)
    {
      GeneralMenuItem gMI = new GeneralMenuItem("ExportModel", "AddGenerateModelSubMenu", dynEnv);
      gMI.Name = "dsExportModel";
      gMI.AccessibleName = gMI.Name;
      gMI.AccessibleDescription = "ExportModel";
      gMI.DropDownItemsFunctor += (GeneralMenuItem item) => AddGenerateModelMenuItems(gMI, dynEnv, targetObjects, sC);
  
      MenuHelper.AddMenuItem(menu, gMI);
    }
  
    /// <summary>
    /// Adds cable calculate menu items.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="targetObjects">Target objects.</param>
    /// <param name="sC">The sconfiguration.</param>
    public static void AddCalculateCableHarnessMenuItems(object menu, string dynEnv, IEnumerable targetObjects, ISystemConfiguration sC)
    {
    }
  
    /// <summary>
    /// Adds "AddToWorkingView" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="arr">WorkingView to add the items to.</param>
    /// <param name="items">Items.</param>
    /// <param name="systemConfiguration">SystemConfiguration which is edited.</param>
    public static void AddSelectedItemsMenuItem(
      object menu,
      string dynEnv,
      Functor<IArrangement> arr,
      Functor<IEnumerable<object>> items,
      Functor<ISystemConfiguration> systemConfiguration)
    {
      if (menu == null || systemConfiguration == null)
      {
        return;
      }
  
      IArrangement wV = arr();
      IEnumerable<object> dI = items();
  
      if (wV == null || !CompareEnumerables.HasAtLeastCountValues(dI, 1))
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("AddToWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
      item.Name = "dsAddToWorkingView";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "AddToWorkingView";
      // The functors are re-evaluated at click time rather than reusing the values checked above.
      item.Click += (s, e) => SystemConfigurationChanger.DropOnWorkingView(arr(), items(), systemConfiguration());
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Has at least one port in set.
    /// </summary>
    /// <param name="eN">Items.</param>
    /// <returns>At least one port in set.</returns>
    public static IEnumerable<object> GetPortSubSet(IEnumerable<object> eN)
    {
      foreach (object obj in eN)
      {
        if (obj is IPort)
        {
          yield return obj;
        }
      }
    }
  
    /// <summary>
    /// Adds connected items is relevant item.
    /// </summary>
    /// <param name="sC">SC.</param>
    /// <param name="v">Object.</param>
    /// <returns>Flag indicating relevant item.</returns>
    public static bool AddConnectedItemsIsRelevantItem(ISystemConfiguration sC, object v)
    {
      if (v is IBlock)
      {
        return true;
      }
      else if (v is IPort)
      {
        return true;
      }
  
      return false;
    }
  
    /// <summary>
    /// Adds "addConnectedItems" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="arr">WorkingView to add the items to.</param>
    /// <param name="items">Items.</param>
    /// <param name="systemConfiguration">SystemConfiguration which is edited.</param>
    public static void AddConnectedItemsMenuItem(
      object menu,
      string dynEnv,
      Functor<IArrangement> arr,
      Functor<IEnumerable<object>> items,
      Functor<ISystemConfiguration> systemConfiguration)
    {
      if (menu == null || systemConfiguration == null)
      {
        return;
      }
  
      IArrangement wV = arr();
      IEnumerable<object> iEC = items();
  
      if (wV == null || !CompareEnumerables.HasAtLeastCountValues(iEC, 1))
      {
        return;
      }
  
      if (!HasObjectWithProperty(AddConnectedItemsIsRelevantItem, systemConfiguration(), iEC))
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("AddConnected", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger.AddConnectedItemsMenuItem", dynEnv);
      item.Name = "dsAddConnected";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "AddConnected";
      item.Click += (s, e) =>
      {
        Set<object> connectedItems = new Set<object>();
        AddFanConeToSelection(items(), connectedItems);
  
        // Only the ports of the fan cones are added to the view.
        SystemConfigurationChanger.DropOnWorkingView(arr(), GetPortSubSet(connectedItems), systemConfiguration());
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds "removeItems" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="workingView">WorkingView to add the items to.</param>
    /// <param name="selectedItems">Selected items.</param>
    /// <param name="systemConfiguration">SystemConfiguration which is edited.</param>
    public static void RemoveItemsMenuItem(object menu, string dynEnv, Functor<IArrangement> workingView, Functor<IEnumerable<object>> selectedItems, Functor<ISystemConfiguration> systemConfiguration)
    {
      IArrangement wV = workingView();
      IEnumerable<object> items = selectedItems();
      ISystemConfiguration sC = systemConfiguration();
  
      if (wV == null || items == null || sC == null)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("RemoveFromWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
      item.Name = "dsRemoveFromWorkingView";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "RemoveFromWorkingView";
      item.Click += delegate (object s, EventArgs e)
      {
        SystemConfigurationChanger.RemoveItemsFromWorkingView(sC, wV, items);
      };
  
      MenuHelper.AddMenuItem(menu, item);
      // The item is disabled first and then enabled below if a removable element is found.
      item.Enabled = false;
  
      // The item is always added but enabled only if the selection holds a block, sub block or
      // port.
      if (items.GetEnumerator().MoveNext())
      {
        foreach (object obj in items)
        {
          IBlock b = obj as IBlock;
          ISubBlock sB = obj as ISubBlock;
          IPort p = obj as IPort;
  
          if (b != null || sB != null || p != null)
          {
            item.Enabled = true;
            break;
          }
        }
      }
    }
  
    /// <summary>
    /// Is item deletable.
    /// </summary>
    /// <param name="sC">SC.</param>
    /// <param name="item">Item to be checked.</param>
    /// <returns>Flag indicating deletable.</returns>
    public static bool IsItemDeletable(ISystemConfiguration sC, object item)
    {
      // A block counts as deletable only in a HIL application or when it is in the constructed
      // state. Ports and links depend on their own flag only.
      if (item is IBlock b && b.IsDeletable && (HilApplicationFunctor() || b.BlockState == BlockState.Constructed))
      {
        return true;
      }
  
      if (item is IPort p && p.IsDeletable)
      {
        return true;
      }
  
      if (item is ILink l && l.IsDeletable)
      {
        return true;
      }
  
      return false;
    }
  
    /// <summary>
    /// Adds "deleteItems" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="selectedItems">Selected items.</param>
    /// <param name="systemConfiguration">SystemConfiguration which is edited.</param>
    public static void DeleteItemsMenuItem(object menu, string dynEnv, Functor<IEnumerable<object>> selectedItems, Functor<ISystemConfiguration> systemConfiguration)
    {
      IEnumerable<object> items = selectedItems();
      ISystemConfiguration sC = systemConfiguration();
  
      if (items == null || sC == null)
      {
        return;
      }
  
      if (!HasObjectWithProperty(IsItemDeletable, sC, items))
      {
        return;
      }
  
      if (PsscApplicationFunctor())
      {
        // In a PSSC application, the item uses a fixed dynamic environment instead of the
        // caller's.
        dynEnv = "PsscApplicationHardware Resource";
      }
  
      GeneralMenuItem item = new GeneralMenuItem("DeleteFromApplication", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
      item.Name = "dsDeleteFromApplication";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "DeleteFromApplication";
      item.Click += delegate (object s, EventArgs e)
      {
        ICollection<object> dI = new List<object>();
  
        foreach (object o in items)
        {
          // Null entries are filtered out before deletion.
          if (o != null)
          {
            dI.Add(o);
          }
        }
  
        SystemConfigurationChanger.DeleteItems(sC, dI);
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds "restorePorts" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="arrangement">Arrangement.</param>
    /// <param name="en">Enumerable with selected items.</param>
    /// <param name="systemConfiguration">SC interface.</param>
    public static void AddRestorePortsMenuItem(object menu, string dynEnv, Functor<IArrangement> arrangement, Functor<IEnumerable<object>> en, Functor<ISystemConfiguration> systemConfiguration)
    {
      IArrangement arr = arrangement();
      IEnumerable<object> eN = en();
      ISystemConfiguration sC = systemConfiguration();
  
      if (menu == null || arr == null || sC == null)
      {
        return;
      }
  
      ICollection<IPort> configPorts = GetPortsInConfiguration(eN, sC, arr);
  
      // The restore item is shown only when there is at least one port to restore.
      if (configPorts.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("RestorePorts", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
      item.Name = "dsRestorePorts";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "RestorePorts";
      item.Click += delegate (object s, EventArgs e)
      {
        arr.Add(WrapTypelessEnumerable<ISignalChainElement>.Create(configPorts));
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Gets the ports in the configuration.
    /// </summary>
    /// <param name="en">Enumerable of objects.</param>
    /// <param name="sC">SC.</param>
    /// <param name="arr">Arrangement.</param>
    /// <returns>Ports in configuration.</returns>
    private static ICollection<IPort> GetPortsInConfiguration(IEnumerable<object> en, ISystemConfiguration sC, IArrangement arr)
    {
      List<IPort> configPorts = new List<IPort>();
  
      foreach (object o in en)
      {
        if (o is ISubBlock sb)
        {
          foreach (IPort p in SystemConfigurationChanger.GetPortsOfBlock(sb))
          {
            // Only ports that belong to the configuration and are missing from the arrangement are
            // restored.
            if (sC.IsPartOfConfiguration(p) && !arr.Ports.Contains(p))
            {
              configPorts.Add(p);
            }
          }
        }
      }
  
      return configPorts;
    }
  
    /// <summary>
    /// Adds "createWorkingView" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">SystemConfiguration which is edited.</param>
    /// <param name="newNameFunctor">Lambda expression to define a new WorkingView name.</param>
    public static void AddCreateWorkingViewMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<string> newNameFunctor)
    {
      GeneralMenuItem item = new GeneralMenuItem("AddWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
      item.Name = "dsAddWorkingView";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "AddWorkingView";
      // The item stays disabled while no system configuration is available.
      item.EnabledFunctor = () => sC() != null;
      item.Click += delegate (object s, EventArgs e)
      {
        SystemConfigurationChanger.CreateWorkingView(sC(), newNameFunctor());
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the create working view menu item.
    /// </summary>
    /// <param name="menu">Menu element.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">System configuration.</param>
    /// <param name="newNameFunctor">Functor for new of name of  working view.</param>
    public void AddCreateWorkingViewMenuItemMethod(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<string> newNameFunctor)
    {
      AddCreateWorkingViewMenuItem(menu, dynEnv, sC, newNameFunctor);
    }
  
    /// <summary>
    /// Adds the clear working view menu item.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="wV">Working view.</param>
    public static void AddClearWorkingViewMenuItem(object menu, string dynEnv, IArrangement wV)
    {
      // Nothing is added for a missing view or a view without blocks.
      if (wV == null)
      {
        return;
      }
      else if (wV.Blocks.Count == 0)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("ClearWorkingView", "HCSAccess.AddClearWorkingViewMenuItem", dynEnv);
      item.Name = "dsClearWorkingView";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "ClearWorkingView";
      // The view's blocks are wrapped as signal chain elements and removed from the view.
      item.Click += (s, e) => wV.Remove(WrapTypelessEnumerable<ISignalChainElement>.Create(wV.Blocks));
      item.EnabledFunctor = () => wV.Blocks.Count > 0;
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the temporary working view item.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event parameter.</param>
    /// <param name="tWV">Temporary WorkingView.</param>
    /// <param name="items">Items.</param>
    /// <param name="sC">SystemConfiguration.</param>
    public static void AddTemporaryWorkingViewOperationsSubMenu(
      object menu,
      string dynEnv,
      object sender,
      ViewControllerEventArgs e,
      IArrangement tWV,
      IReadSet<object> items,
      ISystemConfiguration sC)
    {
      // A null view falls back to the shared temporary working view.
      if (tWV == null)
      {
        tWV = SystemConfigurationChanger.GetTemporaryWorkingView();
      }
  
      GeneralMenuItem gMI = new GeneralMenuItem("TemporaryWorkingView", "AddTemporaryWorkingViewOperationsSubMenu", dynEnv);
      gMI.Name = "dsTemporaryWorkingView";
      gMI.AccessibleName = gMI.Name;
      gMI.AccessibleDescription = "Add TemporaryWorkingView";
      gMI.DropDownItemsFunctor = (GeneralMenuItem item) => AddTemporaryWorkingViewDropDownItems(gMI, dynEnv, tWV, items, sC);
      // Enablement is decided by building the drop-down items into a throwaway item and counting
      // them. The submenu is enabled only if at least one of the temporary-working-view operations
      // would appear.
      gMI.EnabledFunctor = () =>
      {
        GeneralMenuItem emptyCheckItem = new GeneralMenuItem("Dummy", "AddTemporaryWorkingViewOperationsSubMenu", dynEnv);
  
        AddTemporaryWorkingViewDropDownItems(emptyCheckItem, dynEnv, tWV, items, sC);
  
        return emptyCheckItem.DropDownItems.Count > 0;
      };
  
      MenuHelper.AddMenuItem(menu, gMI);
    }
  
    /// <summary>
    /// These are the operations of the temporary working view. Each adds its item only when it
    /// applies, which is what the empty check above relies on.
    /// </summary>
    private static void AddTemporaryWorkingViewDropDownItems(object menu, string dynEnv, IArrangement tWV, IReadSet<object> items, ISystemConfiguration sC)
    {
      AddClearWorkingViewMenuItem(menu, dynEnv, tWV);
      AddPasteIntoWorkingViewMenuItem(menu, dynEnv, tWV, sC);
      AddConnectedItemsMenuItem(menu, dynEnv, () => tWV, () => items, () => sC);
      AddExtendSignalChainSubMenu(menu, dynEnv, items, tWV, sC, true);
      AddRestorePortsMenuItem(menu, dynEnv, () => tWV, () => items, () => sC);
    }
  
    /// <summary>
    /// Adds "removeWorkingView" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">SystemConfiguration which is edited.</param>
    /// <param name="arrangementList">WorkingView list to delete from.</param>
    public static void AddRemoveWorkingViewMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> arrangementList)
    {
      if (menu == null)
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("RemoveWorkingView", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
      item.Name = "dsRemoveWorkingView";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "RemoveWorkingView";
      item.Click += delegate (object s, EventArgs e)
      {
        IReadSet<object> arrangements = arrangementList();
  
        if (arrangements != null)
        {
          foreach (object o in arrangements)
          {
            // The global and temporary working views are never deleted, even when they are
            // selected.
            if (o is IArrangement a && sC() != null && a.Name != DataModel.GlobalWorkingViewName && a.Name != DataModel.TemporaryWorkingViewName)
            {
              SystemConfigurationChanger.DeleteWorkingView(sC(), a);
            }
          }
        }
      };
  
      MenuHelper.AddMenuItem(menu, item);
      item.Enabled = false;
  
      // The item is enabled only if at least one removable working view is in the list.
      foreach (object o in arrangementList())
      {
        if (o is IArrangement a && a.Name != DataModel.GlobalWorkingViewName && a.Name != DataModel.TemporaryWorkingViewName)
        {
          item.Enabled = true;
          break;
        }
      }
    }
  
    /// <summary>
    /// Adds the remove working view menu item.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">System configuration.</param>
    /// <param name="arrangementList">Arrangement list.</param>
    public void AddRemoveWorkingViewMenuItemMethod(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> arrangementList)
    {
      AddRemoveWorkingViewMenuItem(menu, dynEnv, sC, arrangementList);
    }
  
    /// <summary>
    /// Adds the fan cone to selection.
    /// </summary>
    /// <param name="fanIn">Flag indicating the direction.</param>
    /// <param name="startNodes">Start nodes.</param>
    /// <param name="changeSet">Change set.</param>
    public static void AddFanConeToSelection(bool fanIn, IEnumerable<object> startNodes, IChangeSet<object> changeSet)
    {
      IReadSet<object> sPs = null;
  
      if (fanIn)
      {
        sPs = DataModel.FanInCone(startNodes);
      }
      else
      {
        sPs = DataModel.FanOutCone(startNodes);
      }
  
      // Additions are wrapped in a transaction so that observers of the change set are notified
      // once.
      changeSet.BeginTransaction(false);
      changeSet.Add(sPs);
      changeSet.EndTransaction();
    }
  
    /// <summary>
    /// Determines the directions.
    /// </summary>
    /// <param name="fanin">Value indicating where to start to search for signal path.</param>
    /// <param name="fanout">Value indicating where to start to search for signal path.</param>
    /// <param name="obj">Object.</param>
    public static void DetermineDirections(out bool fanin, out bool fanout, object obj)
    {
      fanin = true;
      fanout = true;
  
      if (obj is IPort p)
      {
        // Inner ports are followed against the signal direction and outer ports with it. Non-ports
        // keep both directions.
        fanin = p.IsInnerPort;
        fanout = !p.IsInnerPort;
      }
    }
  
    /// <summary>
    /// Adds the fan cone to selection.
    /// </summary>
    /// <param name="startNodes">Start nodes.</param>
    /// <param name="changeSet">Change set.</param>
    public static void AddFanConeToSelection(IEnumerable<object> startNodes, IChangeSet<object> changeSet)
    {
      List<object> iFanInOject = new List<object>();
      List<object> iFanOutOject = new List<object>();
  
      foreach (object obj in startNodes)
      {
        DetermineDirections(out bool fanIn, out bool fanOut, obj);
  
        if (fanIn)
        {
          iFanInOject.Add(obj);
        }
  
        if (fanOut)
        {
          iFanOutOject.Add(obj);
        }
      }
  
      // Both cones are collected into a scratch set first, so the change set receives them in one
      // transaction.
      Set<object> result = new Set<object>();
      AddFanConeToSelection(true, iFanInOject, result);
      AddFanConeToSelection(false, iFanOutOject, result);
  
      changeSet.BeginTransaction(false);
      changeSet.Add(result);
      changeSet.EndTransaction();
    }
  
    /// <summary>
    /// Adds the "selectFan" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="startNodeFunctor">Functor to expand.</param>
    /// <param name="changeSetFunctor">Functor to be update.</param>
    public static void AddSelectFanMenuItem(object menu, string dynEnv, Functor<IReadSet<object>> startNodeFunctor, Functor<IChangeSet<object>> changeSetFunctor)
    {
      IReadSet<object> startNodes = startNodeFunctor();
  
      if (!CompareEnumerables.HasAtLeastCountValues(startNodes, 1))
      {
        return;
      }
  
      // The select-connected, create-link and model-port-block items are not offered in the
      // combine working area view.
      if (!ViewCombineWorkingAreaFunctor())
      {
        GeneralMenuItem item = new GeneralMenuItem("SelectConnected", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger.AddSelectFanMenuItem", dynEnv);
        item.Name = "dsSelectConnected";
        item.AccessibleName = item.Name;
        item.AccessibleDescription = "SelectConnected";
        item.Click += (s, e) => AddFanConeToSelection(startNodes, changeSetFunctor());
  
        MenuHelper.AddMenuItem(menu, item);
      }
    }
  
    /// <summary>
    /// Adds the "selectFanIn" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="startNodeFunctor">Functor to expand.</param>
    /// <param name="changeSetFunctor">Functor to be updated.</param>
    public static void AddSelectFanInMenuItem(object menu, string dynEnv, Functor<IReadSet<object>> startNodeFunctor, Functor<IChangeSet<object>> changeSetFunctor)
    {
      IReadSet<object> startNodes = startNodeFunctor();
  
      if (!CompareEnumerables.HasAtLeastCountValues(startNodes, 1))
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("SelectFanInCone", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger.AddSelectFanInMenuItem", dynEnv);
      item.Name = "dsSelectFanInCone";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "SelectFanInCone";
      item.Click += (s, e) => AddFanConeToSelection(true, startNodes, changeSetFunctor());
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the "selectFanOut" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="startNodeFunctor">Functor to expand.</param>
    /// <param name="changeSetFunctor">Functor to be updated.</param>
    public static void AddSelectFanOutMenuItem(object menu, string dynEnv, Functor<IReadSet<object>> startNodeFunctor, Functor<IChangeSet<object>> changeSetFunctor)
    {
      IReadSet<object> startNodes = startNodeFunctor();
  
      if (!CompareEnumerables.HasAtLeastCountValues(startNodes, 1))
      {
        return;
      }
  
      // Uses the fan-out direction.
      GeneralMenuItem item = new GeneralMenuItem("SelectFanOutCone", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger.AddSelectFanInMenuItem", dynEnv);
      item.Name = "dsSelectFanOutCone";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "SelectFanOutCone";
      item.Click += (s, e) => AddFanConeToSelection(false, startNodes, changeSetFunctor());
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the "selectFanInOut" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="startNodeFunctor">Functor to expand.</param>
    /// <param name="changeSetFunctor">Functor to be updated.</param>
    public static void AddSelectFanInOutMenuItems(object menu, string dynEnv, Functor<IReadSet<object>> startNodeFunctor, Functor<IChangeSet<object>> changeSetFunctor)
    {
      AddSelectFanMenuItem(menu, dynEnv, startNodeFunctor, changeSetFunctor);
    }
  
    /// <summary>
    /// Adds "createLink" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">SC.</param>
    /// <param name="wV">WV.</param>
    /// <param name="set">Set.</param>
    public static void AddCreateLinkMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IArrangement> wV, Functor<IReadSet<object>> set)
    {
      IReadSet<object> sets = set();
      bool onlyPorts = false;
  
      // onlyPorts becomes true only when at least one item exists. An empty selection returns as
      // well as any non-port item does.
      foreach (object o in sets)
      {
        onlyPorts = true;
  
        if (!(o is IPort))
        {
          return;
        }
      }
  
      if (!onlyPorts)
      {
        return;
      }
  
      if (!ViewCombineWorkingAreaFunctor())
      {
        GeneralMenuItem item = new GeneralMenuItem("CreateLink", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
        item.Name = "dsCreateLink";
        item.AccessibleName = item.Name;
        item.AccessibleDescription = "CreateLink";
        item.Click += delegate (object s, EventArgs e)
        {
          SystemConfigurationChanger.CreateLink(sC(), wV(), set());
        };
  
        MenuHelper.AddMenuItem(menu, item);
        item.Enabled = false;
  
        Bool3 hasToBeTrue = SystemConfigurationChanger.CanCreateLink(sC(), wV(), set());
  
        // An unknown answer still enables the item, so the final decision is left to CreateLink.
        if (hasToBeTrue.IsTrue || hasToBeTrue.IsUnknown)
        {
          item.Enabled = true;
        }
      }
    }
  
    /// <summary>
    /// Adds create link menu item.
    /// </summary>
    /// <param name="menu">Menu</param>
    /// <param name="dynEnv">Dyn env.</param>
    /// <param name="sC">System configuration.</param>
    /// <param name="wV">Working view.</param>
    /// <param name="set">Selection set.</param>
    public void AddCreateLinkMenuItemMethod(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IArrangement> wV, Functor<IReadSet<object>> set)
    {
      AddCreateLinkMenuItem(menu, dynEnv, sC, wV, set);
    }
  
    /// <summary>
    /// Is assignable to.
    /// </summary>
    /// <param name="sC">SC.</param>
    /// <param name="v">Item.</param>
    /// <returns>Flag indicating the object is assignable.</returns>
    public static bool IsAssignableTo(ISystemConfiguration sC, object v)
    {
      // Every object that is not a tree item counts as assignable.
      if (v is ITreeItem t)
      {
        return false;
      }
  
      return true;
    }
  
    /// <summary>
    /// Determines whether this instance is unassignable.
    /// </summary>
    /// <param name="sC">SC.</param>
    /// <param name="v">Object.</param>
    /// <returns>Flag indicating unassignable.</returns>
    public static bool IsUnassignable(ISystemConfiguration sC, object v)
    {
      // Assignable objects, which are non-tree items, are reported as unassignable too. Tree items
      // are unassignable if they are IO channels, or if they are systems or IO nodes with such a
      // descendant. This is found by recursing through the sub items.
      if (IsAssignableTo(sC, v))
      {
        return true;
      }
  
      if (v is ITreeItem t)
      {
        switch (t.TreeItemType)
        {
          case "System":
          case "IONode":
            foreach (object o in t.SubTreeItems)
            {
              if (IsUnassignable(sC, o))
              {
                return true;
              }
            }
            break;
  
          case "IOChannel":
            return true;
        }
  
        // Other tree item types, such as units, cannot be released.
        return false;
      }
  
      return true;
    }
  
    /// <summary>
    /// Adds "hardwareAssignmentSubMenu" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">SC.</param>
    /// <param name="set">WorkingView.</param>
    public static void AddHardwareAssignmentSubMenu(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> set)
    {
      IReadSet<object> workingView = set();
  
      if (workingView.Count == 0)
      {
        return;
      }
  
      bool modelBlockContained = false;
  
      foreach (object v in workingView)
      {
        // The submenu is offered only if the selection contains at least one function block.
        if (v is IBlock b && b.Component == ComponentType.FunctionManager)
        {
          modelBlockContained = true;
        }
      }
  
      if (!modelBlockContained)
      {
        return;
      }
  
      GeneralMenuItem gMI = new GeneralMenuItem("HardwareAssignment", "AddHardwareAssignmentSubMenu", dynEnv);
      gMI.Name = "dsHardwareAssignment";
      gMI.AccessibleName = gMI.Name;
      gMI.AccessibleDescription = "HardwareAssignment";
      gMI.DropDownItemsFunctor += (GeneralMenuItem item) => AddAssignHWMenuItems(gMI, dynEnv, sC, set);
      MenuHelper.AddMenuItem(menu, gMI);
    }
  
    /// <summary>
    /// Adds  "releaseHardwareAssignment" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">SystemConfiguration which is edited.</param>
    /// <param name="set">Selection set.</param>
    /// <param name="force">The parameter force interprets.</param>
    public static void AddReleaseHardwareAssignmentMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> set, bool force)
    {
      // With force, the item is added without checking for releasable objects. Its enablement
      // still depends on the unassign check.
      if (!force && !HasObjectWithProperty(IsUnassignable, sC(), set()))
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("ReleaseHardwareAssignment", "AddReleaseHardwareAssignmentMenuItem", dynEnv);
      item.Name = "dsReleaseHardwareAssignment";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "ReleaseHardwareAssignment";
      item.Click += delegate (object s, EventArgs e)
      {
        SystemConfigurationChanger.UnassignHWAssignment(sC(), set());
      };
  
      item.EnabledFunctor = () => SystemConfigurationChanger.CanUnassignHWAssignment(sC(), set());
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds "assignHardwareAutomatically" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">System configurations.</param>
    /// <param name="set">Selection set.</param>
    /// <param name="force">The parameter force interprets.</param>
    public static void AddAssignHardwareAutomaticallyMenuItem(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> set, bool force)
    {
      if (!force && !HasObjectWithProperty(IsAssignableTo, sC(), set()))
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("AssignHardwareAutomatically", "AddAssignHardwareAutomaticallyMenuItem", dynEnv);
      item.Name = "dsAssignHardwareAutomatically";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "AssignHardwareAutomatically";
      item.Click += delegate (object s, EventArgs e)
      {
        SystemConfigurationChanger.AssignHWAutomatically(sC(), set(), null);
      };
  
      item.EnabledFunctor = () => SystemConfigurationChanger.CanAssignHWAutomatically(sC(), set());
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds "AssignHWAutoMenuItems" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">System configuration interface.</param>
    /// <param name="set">Selected set.</param>
    /// <param name="force">Value add the menu item force.</param>
    public static void AddAssignHWAutoMenuItems(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> set, bool force)
    {
      // The release item is added before the assignability check, so it can appear even when
      // nothing can be assigned.
      AddReleaseHardwareAssignmentMenuItem(menu, dynEnv, sC, set, force);
  
      if (!force && !HasObjectWithProperty(IsAssignableTo, sC(), set()))
      {
        return;
      }
  
      // Force is true because assignability was already verified just above.
      AddAssignHardwareAutomaticallyMenuItem(menu, dynEnv, sC, set, true);
    }
  
    /// <summary>
    /// Adds "AssignHWMenuItems" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="sC">System configuration.</param>
    /// <param name="set">Selected set.</param>
    public static void AddAssignHWMenuItems(object menu, string dynEnv, Functor<ISystemConfiguration> sC, Functor<IReadSet<object>> set)
    {
      if (!HasObjectWithProperty(IsAssignableTo, sC(), set()))
      {
        return;
      }
  
      AddAssignHWAutoMenuItems(menu, dynEnv, sC, set, true);
  
      {
        ISystemConfiguration sCL = sC();
        // The board-assignable objects are computed once per submenu opening and shared by all
        // filter and enable callbacks.
        IEnumerable<object> boardAssignable = SystemConfigurationChanger.ToABoardAssignableObjects(sCL, set());
        FlattenedForest<object> forest = new FlattenedForest<object>(
          ForestCreator.TreeItemHierarchy<object>(sCL.GetComponent(ComponentType.Hardware), sCL),
          (hwItem) =>
          {
            // The hardware forest keeps units as grouping levels, and IO nodes unless the board
            // check says a definite no. Unknown answers still show the node.
            if (hwItem is not ITreeItem hw)
            {
              return false;
            }
  
            if (hw.TreeItemType == "Unit")
            {
              return true;
            }
  
            if (hw.TreeItemType == "IONode")
            {
              return !SystemConfigurationChanger.CanAssignToBoard(sCL, boardAssignable, hw).IsFalse;
            }
  
            return false;
          });
  
        MenuHelper.AddMenuItemsForForest<object>(
          menu,
          dynEnv,
          forest,
          hwItem =>
          {
            if (hwItem is not ITreeItem hw)
            {
              return hwItem.ToString();
            }
  
            if (hw.TreeItemType == "Unit")
            {
              return "Assign to: ";
            }
            else
            {
              return hw.Name;
            }
          },
          hwItem =>
          {
            if (hwItem is not ITreeItem hw)
            {
              return null;
            }
  
            if (hw.TreeItemType == "Unit")
            {
              return new string[] { hw.Name };
            }
            else
            {
              return new string[0];
            }
          },
          hwItem =>
          {
            // Only a definite yes enables the board item. A node kept because of an unknown answer
            // therefore appears disabled.
            return SystemConfigurationChanger.CanAssignToBoard(sCL, boardAssignable, hwItem as ITreeItem).IsTrue;
          },
          hwItem =>
          {
            // The chosen board is passed as the only candidate for the automatic assignment.
            IList<object> aItems = new List<object>();
            aItems.Add(hwItem);
            SystemConfigurationChanger.AssignHWAutomatically(sC(), set(), aItems);
          });
      }
    }
  
    /// <summary>
    /// Adds "showModelPortBlock" to the context menu of a tool.
    /// </summary>
    /// <param name="menu">Menu to be added.</param>
    /// <param name="dynEnv">Dynamic environment.</param>
    /// <param name="en">Items.</param>
    /// <param name="systemConfiguration">SystemConfiguration which is edited.</param>
    public static void AddShowModelPortBlockMenuItem(
      object menu,
      string dynEnv,
      Functor<IEnumerable<object>> en,
      Functor<ISystemConfiguration> systemConfiguration)
    {
      ISystemConfiguration sysConf = systemConfiguration();
      if (menu == null || sysConf == null)
      {
        return;
      }
  
      IEnumerable<object> iEC = en();
      string blockID = null;
      int blockNumber = 0;
  
      // Counting stops at the second model block. blockID keeps the first one, and the item is
      // shown but disabled when more than one is selected.
      foreach (object obj in iEC)
      {
        if (obj is IBlock b && b.Component == ComponentType.ModelManager)
        {
          blockNumber++;
  
          if (blockNumber > 1)
          {
            break;
          }
  
          blockID = b.Id;
        }
      }
  
      if (blockNumber < 1 || blockID == null)
      {
        return;
      }
  
      if (!ViewCombineWorkingAreaFunctor())
      {
        GeneralMenuItem item = new GeneralMenuItem("ShowModelPortBlock", "torneTec.ConfigurationDesk.HCSAccess.ChangeData.SystemConfigurationChanger", dynEnv);
        item.Name = "dsShowModelPortBlock";
        item.AccessibleName = item.Name;
        item.AccessibleDescription = "ShowModelPortBlock";
        item.Click += delegate (object s, EventArgs e)
        {
          if (!((ISystemConfigurationComponent)sysConf.GetComponent(ComponentType.ModelManager) is IModelActions mA))
          {
            return;
          }
  
          mA.ShowModelPortBlock(blockID);
        };
  
        item.Enabled = (blockNumber == 1);
  
        MenuHelper.AddMenuItem(menu, item);
      }
    }
  
    /// <summary>
    /// Adds "highlight" menu item.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="dynEnv">Dynamic Environment.</param>
    /// <param name="changeSet">Change set.</param>
    /// <param name="f">Functor.</param>
    /// <param name="items">Items set.</param>
    /// <param name="additionalTexts">additional texts.</param>
    public static void AddHighlightMenuItem(object menu, string dynEnv, IChangeSet<object> changeSet, VoidFunctor<IEnumerable<object>> f, Functor<IEnumerable<object>> items, ICollection<string> additionalTexts)
    {
      IEnumerable<object> eN = items();
      if (changeSet == null || eN == null || CompareEnumerables.HasAtMostCountValues(eN, 0))
      {
        return;
      }
  
      GeneralMenuItem item = new GeneralMenuItem("Highlight", "AddHighlightMenuItem", dynEnv, additionalTexts);
  
      item.Click += delegate (object s, EventArgs e)
      {
        // The items are re-read at click time, which can differ from the set used for the
        // visibility check.
        IEnumerable<object> eN = items();
  
        if (f != null)
        {
          f(eN);
        }
  
        // Clear and add share one transaction, so listeners see a single replacement of the
        // highlight rather than an empty intermediate state.
        changeSet.BeginTransaction(false);
        changeSet.Clear();
        changeSet.Add(eN);
        changeSet.EndTransaction();
      };
  
      MenuHelper.AddMenuItem(menu, item);
    }
  
    /// <summary>
    /// Adds the model analyze menu item.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="selectedObjects">Enum of selected items.</param>
    public static void AddAnalyzeModelMenuItem(object menu, Functor<IEnumerable<object>> selectedObjects)
    {
      IEnumerable<object> eN = selectedObjects();
  
      GeneralMenuItem item = new GeneralMenuItem(ResourceStringFunctor("AnalyzeModel"), "ModelController", "ModelController");
      item.Name = "dsAnalyzeModel";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "AnalyzeModel";
      item.Click += delegate (object s, EventArgs e)
      {
        AnalyzeModelMenuFunctor();
      };
  
      item.Enabled = false;
  
      // The item is added to the menu only when a model root is selected. Otherwise the method
      // returns without adding anything.
      foreach (object obj in eN)
      {
        if (obj is ITreeItem tI && tI.TreeItemType == "ModelRoot")
        {
          item.Enabled = true;
          MenuHelper.AddMenuItem(menu, item);
          return;
        }
      }
    }
  
    /// <summary>
    /// Adds the edit model command menu item.
    /// </summary>
    /// <param name="menu">Menu.</param>
    /// <param name="selectedObjects">Enum of selected items.</param>
    public static void AddOpenCmdMenuItem(object menu, Functor<IEnumerable<object>> selectedObjects)
    {
      IEnumerable<object> eN = selectedObjects();
  
      GeneralMenuItem item = new GeneralMenuItem(ResourceStringFunctor("EditModelCommand"), "ModelController", "ModelController");
      item.Name = "dsEditModelCommald";
      item.AccessibleName = item.Name;
      item.AccessibleDescription = "EditModelCommand";
      item.Click += delegate (object s, EventArgs e)
      {
        OpenCmdMenuFunctor();
      };
  
      item.Enabled = false;
  
      // Same rule as for the analyze item: the item is added only when a model root is selected.
      foreach (object obj in eN)
      {
        if (obj is ITreeItem tI && tI.TreeItemType == "ModelRoot")
        {
          item.Enabled = true;
          MenuHelper.AddMenuItem(menu, item);
          return;
        }
      }
    }
  
    /// <summary>
    /// Submits the error message for elements that could not be created.
    /// </summary>
    /// <param name="action">Action that failed.</param>
    /// <param name="created">Number of created elements.</param>
    /// <param name="all">Number of requested elements.</param>
    /// <param name="type">Element type.</param>
    private static void SubmitMessageForNewElementsDialog(string action, int created, int all, string type)
    {
      MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
      // The message is given the number of elements not created, all minus created.
      ErrorCreatingNewElements message = new ErrorCreatingNewElements(action, all - created, all, type);
      _ = messageWrapper.Submit(message);
      messageWrapper.Dispose();
    }
  
    /// <summary>
    /// Shows the dialog asking for the number of elements.
    /// </summary>
    /// <param name="caption">Dialog caption.</param>
    /// <param name="label">Label of the numeric input.</param>
    /// <param name="min">Minimum value.</param>
    /// <param name="max">Maximum value.</param>
    /// <param name="iniValue">Initial value.</param>
    /// <param name="helpId">Help ID.</param>
    /// <returns>Entered number or null when canceled.</returns>
    private static int? ShowNumberOfElementsDialog(string caption, string label, int min, int max, int iniValue, int helpId)
    {
      int? result = null;
      NewElementsDialog dialog = new NewElementsDialog();
      dialog.CurrentCulture = language;
      dialog.LabelAutoSizeNumericUpDown = true;
      dialog.Text = caption;
      dialog.NumericUpDownControlLabel = label;
      dialog.SetCurrentNumericUpDownMinimumFromInt32(min);
      dialog.SetCurrentNumericUpDownMaximumFromInt32(max);
      dialog.SetCurrentNumericUpDownValueFromInt32(iniValue);
      dialog.DisplayErrorMessageBox = false;
      dialog.HelpRequested += HelpRequestedForNewElementsDialog;
      dialog.ValueValidationFailed += ValueValidationFailed;
  
      // Only OK yields a number. Cancel or close returns null, and the callers then do nothing.
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        result = dialog.GetCurrentNumericUpDownValueAsNullableInt32();
      }
  
      // The handlers are detached because they are static, so the dialog does not keep references
      // to them after it closes.
      dialog.ValueValidationFailed -= ValueValidationFailed;
      dialog.HelpRequested -= HelpRequestedForNewElementsDialog;
  
      return result;
    }
  
    /// <summary>
    /// Reports a failed value validation of the new elements dialog.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Value check arguments.</param>
    private static void ValueValidationFailed(object sender, NewElementsDialog.ValueCheckEventArgs e)
    {
      MessageWrapper messageWrapper = new MessageWrapper(ChangeDataConstants.MessageMainModule, ChangeDataConstants.MessageSubModule, ChangeDataConstants.MessageModuleName);
      torneTec.Common.MessageHandler.BaseMessage message = null;
  
      // Any other check result leaves the message null when it is submitted.
      switch (e.ValueCheck)
      {
        case NewElementsDialog.ValueCheck.ValueExceedsMin:
          message = new ErrorNewElementsNumberExceedsMinimum(e.ValueText, e.MinValue);
          break;
  
        case NewElementsDialog.ValueCheck.ValueExceedsMax:
          message = new ErrorNewElementsNumberExceedsMaximum(e.ValueText, e.MaxValue);
          break;
  
        case NewElementsDialog.ValueCheck.ValueIsNaN:
          message = new ErrorNewElementsNumberNotValid(e.ValueText);
          break;
      }
  
      _ = messageWrapper.Submit(message);
      messageWrapper.Dispose();
    }
  
    /// <summary>
    /// Forwards a help request of the new elements dialog.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="hlpevent">Help event arguments.</param>
    private static void HelpRequestedForNewElementsDialog(object sender, HelpEventArgs hlpevent)
    {
      // Help uses the context last stored by the topology edit menu, or -1 and an empty file if
      // none was stored.
      HelpRequestEvent?.Invoke(sender, new HelpRequestedEventArgs(m_currentActiveHelpContext.First, m_currentActiveHelpContext.Second, hlpevent, IntPtr.Zero));
    }
  
    /// <summary>
    /// The multiple-create and paste dialogs accept 1 to 500 elements and start at 1.
    /// </summary>
    private static readonly int Minimum_Number_of_Elements = 1;
  
    private static readonly int Maximum_Number_of_Elements = 500;
  
    private static readonly int Initial_Number_of_Elements = 1;
  
    private static Pair<int, string> m_currentActiveHelpContext = new Pair<int, string>(-1, string.Empty);
  
    /// <summary>
    /// Dialog texts and resource lookups use en-US regardless of the UI culture.
    /// </summary>
    private static CultureInfo language = new CultureInfo("en-US");
  
    /// <summary>
    /// Gets or sets the topology translator.
    /// </summary>
    private static torneTec.HostCoreServer.Translation.ITranslator s_Translator;
  
    /// <summary>
    /// Gets or sets the translation context.
    /// </summary>
    private static torneTec.HostCoreServer.Translation.ITranslationContext s_TranslationContext;
  
    /// <summary>
    /// Function object checking if the configurator could be opened.
    /// </summary>
    private static Functor<object, Bool3> m_IsConfiguratorSupportedFunctor;
  
    /// <summary>
    /// Function object for configurator.
    /// </summary>
    private static Functor<object, bool> m_ConfiguratorFunctor;
  
    /// <summary>
    /// Functor object setting the menu item icon.
    /// </summary>
    private static VoidFunctor<GeneralMenuItem> m_SetPropertyMenuIconFunctor;
  
    /// <summary>
    /// Function object of resource string functor.
    /// </summary>
    private static Functor<string, string> m_ResourceStringFunctor;
  
    /// <summary>
    /// Model check functor.
    /// </summary>
    private static VoidFunctor m_AnalyzeModelMenuFunctor;
  
    /// <summary>
    /// Open command functor.
    /// </summary>
    private static VoidFunctor m_OpenCmdMenuFunctor;
  
    /// <summary>
    /// PSSC application functor object.
    /// </summary>
    private static Functor<bool> m_PsscApplicationFunctor = () => { return false; };
  
    /// <summary>
    /// HIL application functor object.
    /// </summary>
    private static Functor<bool> m_HilApplicationFunctor = () => { return false; };
  
    /// <summary>
    /// Combine working area view functor object.
    /// </summary>
    private static Functor<bool> m_ViewCombineWorkingAreaFunctor = () => { return false; };
  
    /// <summary>
    /// External cable harness functor.
    /// </summary>
    private static Functor<bool> m_ExtCableHarnessFunctor = () => { return false; };
  
    /// <summary>
    /// Configuration existing.
    /// </summary>
    private static Functor<bool> m_ConfigurationExistFunctor = () => { return false; };
  }
}
