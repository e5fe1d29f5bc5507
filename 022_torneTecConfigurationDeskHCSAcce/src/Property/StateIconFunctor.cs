/*
 * Two independent pieces supply a state icon for configuration elements. StateIconFunctor reads
 * the flags of an IBlock and returns a non-traceable image or null. It subscribes to the
 * configuration-wide BlockChanged event and turns block state changes into a property-changed
 * event for that block. StateIconProperty holds five dependent properties and forwards their
 * Changed events as its own. Its Apply starts from a default image and replaces it with the image
 * of the first dependent property, in a fixed order, whose value counts as significant.
 */
using System;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  /// <summary>
  /// Provides a state icon for blocks.
  /// </summary>
  public class StateIconFunctor<T> : FunctorBase<T>
  {
    /// <summary>
    /// Constructor. Invokes FunctorBase.
    /// </summary>
    public StateIconFunctor(SimpleProperty<T, object> sP)
      : base(sP)
    {
    }

    /// <summary>
    /// Implements 'IFunctor'. Provides the state image of a block, or null if there
    /// is nothing to show.
    /// </summary>
    public object Apply(T t)
    {
      // Exposure happens before the type check, so it runs for any 't', including ones that are
      // not blocks.
      Expose(t);
      IBlock block = t as IBlock;
      if (block != null)
      {
        BlockState state = block.BlockState;
        // The two flags give four cases: both set or only KernelAssociationConflict give the
        // non-traceable image, while only SemaphoreIsTaken or neither flag give null. So the image
        // appears exactly when the conflict flag is set, e.g. a state with both flags still shows
        // it.
        if ((state & BlockState.SemaphoreIsTaken) != 0 &&
            (state & BlockState.KernelAssociationConflict) != 0)
        {
          return Properties.Resources.Image_NonTraceable;
        }
        else if ((state & BlockState.SemaphoreIsTaken) != 0)
        {
          // all right
          return null;
        }
        else if ((state & BlockState.KernelAssociationConflict) != 0)
        {
          return Properties.Resources.Image_NonTraceable;
        }
      }
      return null;
    }

    /// <summary>
    /// Implemented. Should be used to register as callback for some element
    /// events like the event 'Changed' of the element 't'.
    /// Subscribes callback handle from 'ElementChanged'.
    /// </summary>
    public override void RegisterWithElementEvents(T t)
    {
      // Subscribes to the single relevant configuration, not to 't', so the handler sees changes
      // of every block. ElementChanged filters by event type and modification. Each registration
      // must be paired with one unregistration, or the handler keeps receiving events.
      DataModel.RelevantSingleSystemConfiguration.BlockChanged += ElementChanged;
    }

    /// <summary>
    /// Implemented. Should be used to unregister as callback for some element
    /// events like the event 'Changed' of the element 't'.
    /// Unsubscribes callback handle from 'ElementChanged'.
    /// </summary>
    public override void UnregisterWithElementEvents(T t)
    {
      // Removes the same handler that registration added; it reads the configuration again, so it
      // must be the same instance that was subscribed to.
      DataModel.RelevantSingleSystemConfiguration.BlockChanged -= ElementChanged;
    }

    /// <summary>
    /// Implemented. Handles block state changes and raises a corresponding
    /// data changed event for the changed block.
    /// </summary>
    public override void ElementChanged(object sender, EventArgs e)
    {
      // Events of other argument types are ignored silently.
      BlockChangedEventArgs be = e as BlockChangedEventArgs;
      if (be == null)
        return;
      // This is an equality test, so an event is raised only when the reported modification equals
      // State.
      if (be.BlockModifications == BlockModifications.State)
      {
        SimplePropertyChangedEventArgs<T, object> args = new SimplePropertyChangedEventArgs<T, object>();
        // The dictionary marks just the changed block as changed. The cast to T throws if the
        // block is not a T.
        ExtendedDictionaryBiDir<T, bool> res = new ExtendedDictionaryBiDir<T, bool>();
        res[(T)be.Block] = true;
        args.SetChanged(res);
        RaiseEvent(args);
      }
    }
  } // class StateIconFunctor 

  //===========================================================

  public class StateIconProperty<T> : SimpleProperty<T, object>
  {
    // the simple property's delegates are overridden to use states of
    // dependent properties 

    private IProperty<T, object> m_Traceable;
    /// <summary>
    /// Each dependent property supplies one input for the icon choice in Apply; a null property
    /// counts as not significant.
    /// </summary>
    private IProperty<T, object> m_PluginInstalled;
    private IProperty<T, object> m_BlockUsed;
    private IProperty<T, object> m_BlockLinked;
    private IProperty<T, object> m_HWMapping;

    public IProperty<T, object> Traceable
    {
      get
      {
        return m_Traceable;
      }
      set
      {
        // The old subscription is dropped before the replacement and the new one added afterwards.
        // This keeps PropertyEventHandler attached to exactly one instance, and the lock on this
        // serialises concurrent setters.
        lock (this)
        {// notify the removing observer
          if (m_Traceable != null)
          {
            m_Traceable.Changed -= PropertyEventHandler;
          }
          // delete properties with notification, if last reference is gone                   
          DisposableBase.ReplaceAndReferenceCount<IProperty<T, object>>(ref m_Traceable, value);

          // subscribe traceable property notification
          if (m_Traceable != null)
          {
            // notifies on value changes                   
            m_Traceable.Changed += PropertyEventHandler;
          }
        }
      }
    }

    public IProperty<T, object> PluginInstalled
    {
      get
      {
        return m_PluginInstalled;
      }
      set
      {
        if (m_PluginInstalled != null)
        {
          m_PluginInstalled.Changed -= PropertyEventHandler;
        }
        // Same unsubscribe, replace, subscribe sequence as the other setters. The
        // reference-counting helper manages the lifetime of the replaced and the new property.
        DisposableBase.ReplaceAndReferenceCount<IProperty<T, object>>(ref m_PluginInstalled, value);
        if (m_PluginInstalled != null)
        {
          m_PluginInstalled.Changed += PropertyEventHandler;
        }
      }
    }

    public IProperty<T, object> BlockUsed
    {
      get
      {
        return m_BlockUsed;
      }
      set
      {
        lock (this)
        {
          if (m_BlockUsed != null)
          {
            m_BlockUsed.Changed -= PropertyEventHandler;
          }
          DisposableBase.ReplaceAndReferenceCount<IProperty<T, object>>(ref m_BlockUsed, value);
          if (m_BlockUsed != null)
          {
            m_BlockUsed.Changed += PropertyEventHandler;
          }
        }
      }
    }

    public IProperty<T, object> BlockLinked
    {
      get
      {
        return m_BlockLinked;
      }
      set
      {
        lock (this)
        {
          if (m_BlockLinked != null)
          {
            m_BlockLinked.Changed -= PropertyEventHandler;
          }
          DisposableBase.ReplaceAndReferenceCount<IProperty<T, object>>(ref m_BlockLinked, value);
          if (m_BlockLinked != null)
          {
            m_BlockLinked.Changed += PropertyEventHandler;
          }
        }
      }
    }

    public IProperty<T, object> HWMapping
    {
      get
      {
        return m_HWMapping;
      }
      set
      {
        lock (this)
        {
          if (m_HWMapping != null)
          {
            m_HWMapping.Changed -= PropertyEventHandler;
          }
          DisposableBase.ReplaceAndReferenceCount<IProperty<T, object>>(ref m_HWMapping, value);
          if (m_HWMapping != null)
          {
            m_HWMapping.Changed += PropertyEventHandler;
          }
        }
      }
    }

    void PropertyEventHandler(object sender,
  PropertyChangedEventArgs<T, object> e)
    {
      // A change in any dependent property is re-raised unchanged as a change of this property,
      // since the icon may depend on it.
      RaiseEvent(e);
    }

    public StateIconProperty()
    {
    }

    /// <summary>
    /// Static, so one map is shared by all instances of the same closed generic type. It is filled
    /// lazily on the first Apply and never rebuilt.
    /// </summary>
    static ExtendedDictionary<string, object> m_StringImageMap;

    private void InitStringImageMap()
    {
      if (m_StringImageMap == null)
      {
        m_StringImageMap = new ExtendedDictionary<string, object>();
        m_StringImageMap["NoTraceable"] = WrapImage(Properties.Resources.icoObjectUnresolved);
        m_StringImageMap["NoPlugin"] = WrapImage(Properties.Resources.Image_NoPlugin);
        // This entry is filled but not read by Apply.
        m_StringImageMap["NoTraceable_NoPlugin"] = WrapImage(Properties.Resources.ModelItem);
        m_StringImageMap["BlockUsed"] = WrapImage(Properties.Resources.icoObjectUsed);
        m_StringImageMap["BlockLinked"] = WrapImage(Properties.Resources.Image_Unit);
        m_StringImageMap["HWMapping"] = WrapImage(Properties.Resources.defaultImage);
        m_StringImageMap["Default"] = WrapImage(Properties.Resources.Image_None);
      }
    }

    private object WrapImage(System.Drawing.Image img)
    {
      // Every map entry is a SimpleAttributedImage paired with Color.Magenta, which lets the casts
      // in Apply and CountSignificantValues succeed.
      return new torneTec.Common.Foundation.GUIDataStructures.Images.SimpleAttributedImage(img, System.Drawing.Color.Magenta);
    }

    // is a false return value significant for icon? (return false if problem)
    private bool CalculateIfSignificant(IProperty<T, object> prop, T t)
    {
      // A missing property, a missing getter or a null value all count as not significant.
      if (prop == null)
      {
        return false;
      }
      IFunction<T, object> getter = prop.GetterFunction;
      if (getter == null)
      {
        return false;
      }
      object o = getter.Apply(t);
      if (o == null)
      {
        return false;
      }
      // Strings are excluded before the type-name checks.
      if (o is string)
      {
        // all properties that deliver strings should currently be attributes
        return false;
      }
      try
      {
        // Booleans are matched by type name. A value is significant when it is false, e.g.
        // Traceable returning false selects the NoTraceable image.
        if (o.GetType().Name == "Boolean")
        {
          return !((bool)o);
        }
      }
      catch
      {
      }
      try
      {
        // Any value of this category type is significant, whatever its contents.
        if (o.GetType().Name == "HwCompatibiltiyCategory")
        {
          var cat = (torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement.HwCompatibiltiyCategory)o;
          return true;
        }

      }
      catch
      {
      }
      return false;
    }

    private void CountSignificantValues(ref object icon, ref int count, bool significant, object propertyImage)
    {
      // 'count' tallies significant properties, but only the first one sets 'icon'; later ones
      // just increment the count.
      if (!significant)
        return;
      ++count;
      if (count == 1)
      {
        // If the map entry were not a SimpleAttributedImage, the icon would become null rather
        // than keep the default.
        torneTec.Common.Foundation.GUIDataStructures.Images.SimpleAttributedImage img = propertyImage as torneTec.Common.Foundation.GUIDataStructures.Images.SimpleAttributedImage;
        icon = img;
      }
    }

    /// <summary>
    /// Implements 'IFunctor'. Provides the image based on some  properties
    /// </summary>
    public object Apply(T t)
    {
      // The map must exist before the lookups below.
      InitStringImageMap();
      object icon = null;
      // The default image is kept when no dependent property is significant.
      torneTec.Common.Foundation.GUIDataStructures.Images.SimpleAttributedImage defaultImage = m_StringImageMap["Default"] as torneTec.Common.Foundation.GUIDataStructures.Images.SimpleAttributedImage;
      if (defaultImage != null)
      {
        icon = defaultImage;
      }
      int count = 0;
      // The call order sets the priority. For example, if both PluginInstalled and BlockLinked
      // yield false, the NoPlugin image wins, because it is the first significant one reached, and
      // the count ends at 2.
      CountSignificantValues(ref icon, ref count, CalculateIfSignificant(Traceable, t), m_StringImageMap["NoTraceable"]);
      CountSignificantValues(ref icon, ref count, CalculateIfSignificant(PluginInstalled, t), m_StringImageMap["NoPlugin"]);
      CountSignificantValues(ref icon, ref count, CalculateIfSignificant(BlockUsed, t), m_StringImageMap["BlockUsed"]);
      CountSignificantValues(ref icon, ref count, CalculateIfSignificant(BlockLinked, t), m_StringImageMap["BlockLinked"]);
      CountSignificantValues(ref icon, ref count, CalculateIfSignificant(HWMapping, t), m_StringImageMap["HWMapping"]);
      return icon;
    }

    /// <summary>
    /// Returns the type 'image'.
    /// </summary>
    public IType ValueType(T t)
    {
      // The type is fixed, independent of 't'.
      return ITypeServicePoint.imageType;
    }
  } // class StateIconProperty
}
