/*
 * Supplies computed, read-only property values and value types used with SimpleProperty objects.
 * Two functor classes compute per-element values: one returns a block's state, the other reports
 * whether a block, port, sub-block, channel request or I/O channel is currently unused. Both
 * functors raise change events by subscribing to events of the relevant system configuration and
 * its hardware resource management. Two IType implementations describe the values assignable in
 * the hardware mapping: ChannelIType accepts channel requests for a fixed channel tree item, while
 * ChannelRequestIType accepts channel tree items for a fixed channel request. Both types convert
 * dropped or pasted input by unwrapping single-element sets, clipboard data objects and string
 * wrappers, then leave the actual compatibility check to HWMappingFunctor.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property ;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructures.Containers ;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable ;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement ;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess ;
using System.Windows.Forms;
using torneTec.Common.Foundation.GUIInterfaces ;
using torneTec.Common.Foundation.BasicDataStructures.Misc ;
using System.Text.RegularExpressions ;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  //================== BlockStateFunctor ============

  /// <summary>
  /// Denotes the Propertyfunctor, which delivers the Information about the BlockState of a SubBlock.
  /// </summary>
  class BlockStateFunctor<T>:
    FunctorBase<T>,IFunctor<T,object>
  {
    public BlockStateFunctor(SimpleProperty<T,object> sP):
        base(sP)
    {
    }
    /// <summary>
    /// Returns the block's BlockState when the element is an IBlock and an empty string for any
    /// other element, so callers get a non-null value for non-blocks. Expose is called first for
    /// every element, including non-blocks.
    /// </summary>
    public object Apply(T t) 
    {
      Expose (t);
      IBlock block = t as IBlock;
      if (block!=null)
      {
        return block.BlockState ;
      }
      return "";
    }
    /// <summary>
    /// Always refuses the write because the block state is computed; CanSetValue and the
    /// unchangeable value type below report the same read-only status.
    /// </summary>
    public bool SetValue(Pair<T,object> p) 
    {
      return false;
    }
    public bool CanSetValue(T t,object v) 
    {
      return false;
    }
    public IType ValueType(T t) 
    {   
        return ITypeServicePoint.unchangeableType; 
    }

    /// <summary>
    /// Subscribes to BlockChanged on the relevant single system configuration. The element argument
    /// is not used, so every call adds another subscription of the same handler, and each one needs
    /// a matching UnregisterWithElementEvents call to avoid repeated notifications.
    /// </summary>
    public override void RegisterWithElementEvents(T t)
    {
        (DataModel.RelevantSingleSystemConfiguration as ISystemConfigurationEvents).BlockChanged += ElementChanged;
    }

    public override void UnregisterWithElementEvents(T t)
    {
        (DataModel.RelevantSingleSystemConfiguration as ISystemConfigurationEvents).BlockChanged -= ElementChanged;
    }
    /// <summary>
    /// Ignores events that do not carry BlockChangedEventArgs and any modification other than
    /// DisplayName. For a rename, the changed block is put into a one-entry set marked true, e.g.
    /// renaming block B yields {B: true}, which reaches listeners through RaiseEvent.
    /// </summary>
    public override void ElementChanged(object sender, EventArgs e)
    {
        BlockChangedEventArgs eConv = e as BlockChangedEventArgs;
        if (eConv == null)
        {
            return;
        }
        if (eConv.BlockModifications == BlockModifications.DisplayName)
        {
            SimplePropertyChangedEventArgs<T, object> ec = new SimplePropertyChangedEventArgs<T, object>();
            ExtendedDictionaryBiDir<T, bool> dic = new ExtendedDictionaryBiDir<T, bool>();
            // The cast requires the block in the event to be convertible to T; otherwise it throws
            // InvalidCastException.
            dic[(T)eConv.Block] = true;
            ec.SetChanged(dic);
            RaiseEvent(ec);
        }
    }
  }
  //================== ChannelIType ============

  public class ChannelIType:
      IType
  {
      public enum Kinds
      {
          Name,
          Address
      }
      Kinds m_Kind;
      /// <summary>
      /// The channel tree item whose compatible channel requests this type accepts;
      /// FromArbitraryValue checks every candidate request against it.
      /// </summary>
      ITreeItem m_Channel;
      IHwResourceManagement m_HwResourceManagement;

      public ChannelIType(Kinds kind, IHwResourceManagement rM, ITreeItem tI)
      {
       m_Kind = kind;
       m_HwResourceManagement = rM;
       m_Channel = tI;
      }

      /// <summary>
      /// Builds the display text as owning block name, a slash and the signal name, e.g. block
      /// "Ctrl" with signal "Out1" gives "Ctrl/Out1"; a null request gives an empty string. The
      /// owning block is looked up through the requirements of the resource management passed to
      /// the constructor.
      /// </summary>
      public string GetChannelRequestName(IChannelRequest cR)
      {
          if (cR == null)
          {
              return "";
          }
          return m_HwResourceManagement.Requirements.GetOwningBlock(cR).Name + "/" + cR.SignalName;
      }

      /// <summary>
      /// Two instances are equal when kind, channel and resource management match, with reference
      /// comparison for the two interface fields, so separately created types for the same channel
      /// and manager compare equal.
      /// </summary>
      public override bool Equals(object obj)
      {
          ChannelIType cO = obj as ChannelIType;
          if (cO == null)
          {
              return false;
          }
          return m_Kind == cO.m_Kind && m_Channel == cO.m_Channel && m_HwResourceManagement == cO.m_HwResourceManagement;
      }

      /// <summary>
      /// Sums the three field hashes so that instances equal under Equals get the same hash; both
      /// interface fields must be non-null here or the call throws NullReferenceException.
      /// </summary>
      public override int GetHashCode()
      {
          return m_Kind.GetHashCode() + m_Channel.GetHashCode() + m_HwResourceManagement.GetHashCode();
      }

  #region IType Members


      public double RateIsValue(object v)
      {
          throw new NotSupportedException();
      }

      /// <summary>
      /// Converts input to a channel request in a fixed order: a set with exactly one element is
      /// unwrapped and retried on that element, a channel request is accepted only if
      /// HWMappingFunctor reports it compatible with this channel, and anything else goes to
      /// FromValueContainer. On success v is replaced by the converted value.
      /// </summary>
      public bool FromArbitraryValue(ref object v)
      {
          IReadSet<object> col = v as IReadSet<object>;
          // Sets with zero or several elements are not unwrapped and fall through to the later
          // checks. For a one-element set holding an incompatible request the inner call fails,
          // the loop ends, and the set itself is then tried as a request and as a container.
          if (col != null && col.Count == 1)
          {
              foreach (object o in col)
              {
                  object arb = o;
                  if (FromArbitraryValue(ref arb))
                  {
                      v = arb;
                      return true;
                  }
              }
          }
          IChannelRequest iCR = v as IChannelRequest;
          if (iCR != null)
          {
              // v keeps the request itself; the result is the compatibility check alone, and a
              // rejected request returns false with v unchanged.
              return HWMappingFunctor<object>.CheckCompatibility(m_HwResourceManagement, m_Channel, iCR);
          }
          object obj;
          if (FromValueContainer(v, out obj))
          {
              v = obj;
              return true;
          }
          return false;
      }

      public bool FromArbitraryValue(ref object v, string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      /// <summary>
      /// Extracts a candidate from a clipboard or drag data object, or from a string wrapper around
      /// a channel request, and validates it by calling back into FromArbitraryValue, so the two
      /// methods recurse into each other until a plain value remains.
      /// </summary>
      public bool FromValueContainer(object container, out object v)
      {
          v = null;
          IDataObject iDataObject = container as IDataObject;
          if (iDataObject != null)
          {
              v = CopyPaste.GetDataFromDataObject(iDataObject);
              // The payload from CopyPaste is checked as a whole; on failure v is left holding
              // that payload, so callers should read v only on a true result.
              return FromArbitraryValue(ref v);
          }
          ToStringWrapper<IChannelRequest> cR = container as ToStringWrapper<IChannelRequest>;
          if (cR != null)
          {
              v = cR.Value;
              if (FromArbitraryValue(ref v))
              {
                  return true;
              }
          }
          return false;
      }

      /// <summary>
      /// Rates 1 for any container that converts and 0 otherwise; unlike ChannelRequestIType, no
      /// graded compatibility rating is computed.
      /// </summary>
      public double RateFromValueContainer(object container)
      {
          object obj = null;
          if (!FromValueContainer(container, out obj))
          {
              return 0;
          }
          return 1;
      }

      public bool HasInRangeNumberOfValues(long min, long max)
      {
          throw new NotSupportedException();
      }

      public Bool3 SupportsStringToValue()
      {
          throw new NotSupportedException();
      }

      public Regex GetStringRepresentationRegex(string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      public bool IsSmaller(object v1, object v2)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> NextBiggerValues(object v)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> NextSmallerValues(object v)
      {
          throw new NotSupportedException();
      }

      public void VectorTypeCountRange(out int minCount, out int maxCount)
      {
          throw new NotSupportedException();
      }

      public IType VectorTypeGetElementType(int index)
      {
          throw new NotSupportedException();
      }

      public IType VectorTypeGetElementType(object v, int index)
      {
          throw new NotSupportedException();
      }

      public int VectorTypeGetCount(object v)
      {
          throw new NotSupportedException();
      }

      public object VectorTypeGetElementValue(object v, int index)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> VectorTypeGetElementValues(object v)
      {
          throw new NotSupportedException();
      }

      public bool VectorTypeSetElementValue(ref object v, object elem, int index)
      {
          throw new NotSupportedException();
      }

      public bool VectorTypeCreateValue(out object v, IEnumerable<object> elems)
      {
          throw new NotSupportedException();
      }

      public bool SetTypeElementIsInSet(object v, object elem)
      {
          throw new NotSupportedException();
      }

      public object SetTypeAddElements(object v, System.Collections.IList elems)
      {
          throw new NotSupportedException();
      }

      public object SetTypeRemoveElements(object v, System.Collections.IList elems)
      {
          throw new NotSupportedException();
      }

      public object SetTypeAddRemoveElements(object v, System.Collections.IList addElems, System.Collections.IList removeElems)
      {
          throw new NotSupportedException();
      }

      public bool SetTypeCreate(ref object v, System.Collections.IList elems)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> SetTypeElements(object v)
      {
          throw new NotSupportedException();
      }

      public string GetName(string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> GetValues(int maxNumber)
      {
          throw new NotSupportedException();
      }

      /// <summary>
      /// Null counts as a valid value, so an empty assignment is accepted; any non-null value must
      /// be a channel request, with no compatibility check against the channel.
      /// </summary>
      public bool IsValue(object v)
      {
          if (v == null)
          {
              return true;
          }
          if (!(v is IChannelRequest))
          {
              return false;
          }
          return true;
      }

      public IEqualityComparer<object> EqualityComparer
      {
          get;
      }

      /// <summary>
      /// Reports -1 instead of counting candidate requests, unlike ChannelRequestIType, which
      /// counts available channels.
      /// </summary>
      public int NumberOfValues
      {
          get
          {
              return -1;
          }
      }

      public string Unit
      {
          get;
      }

      public IReadSet<string> DefaultValueViewPointSet
      {
          get;
      }

      public event VoidFunctor<object, ITypeChangedEventArgs> Changed;

      #endregion

      #region IValueConversionService Members

      public object StringToValue(string s)
      {
          throw new Exception("The method or operation is not implemented.");
      }

      public bool TryStringToValue(string s, out object v)
      {
          throw new NotSupportedException();
      }

      public bool TryStringToValue(string s, out object v, string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      public IType SetTypeElementType
      {
          get;
      }

      public IEnumerable<Type> Types
      {
          get
          {
              throw new Exception("The method or operation is not implemented.");
          }
      }

      /// <summary>
      /// Shows a channel request as its owning block and signal name; values that are not channel
      /// requests, null included, give an empty string.
      /// </summary>
      public string ValueToString(object o)
      {
          IChannelRequest cR = o as IChannelRequest;
          if (cR != null)
          {
              return GetChannelRequestName(cR);
          }
          return "";
      }

      public string ValueToString(object o, string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      #endregion

      #region ITypeDefaultValueService Members

      public bool TryGetDefaultValue(string viewName, out object defaultValue)
      {
          throw new NotSupportedException();
      }

      #endregion

      #region ITypeDisposerRegister Members

      public void RegisterDisposer(VoidFunctor disposer)
      {
          throw new NotSupportedException();
      }

      #endregion

      #region ITypeInformation Members


      public IEnumerable<IType> SuperTypes
      {
          get ;
      }

      #endregion

      #region ITypeRangeManagement Members

      public bool IsRangeType
      {
          get;
      }

      public object RangeTypeLowerBound
      {
          get;
      }

      public bool RangeTypeUpperBoundIncluded
      {
          get;
      }

      public object RangeTypeUpperBound
      {
          get;
      }

      public bool RangeTypeLowerBoundIncluded
      {
          get;
      }

      public IEnumerable<object> MaximalValues
      {
          get;
      }

      public IEnumerable<object> MinimalValues
      {
          get;
      }

      #endregion

      #region ITypeVectorManagement Members

      public bool IsVectorType
      {
          get;
      }

      #endregion

      #region ITypeSetManagement Members

      public bool IsSetType
      {
          get;
      }

      public bool SetTypeIsOrderDependent
      {
          get;
      }

      public bool SetTypeSupportsMultipleOccurrences
      {
          get;
      }

      #endregion

      #region IValueRange Members

      public IEnumerable<object> Values
      {
          get
          {
              return null;
          }
      }

      #endregion
  }
  //================== ChannelRequestIType ============

  public class ChannelRequestIType :
      IType
  {
      /// <summary>
      /// Chooses which text GetTreeItemName produces for a channel, and therefore which strings
      /// FromArbitraryValue matches against.
      /// </summary>
      public enum Kinds
      {
          Name,
          Address,
          Pins
      }
      Kinds m_Kind;
      /// <summary>
      /// The channel request whose possible channels this type accepts; it is the key for
      /// GetAvailableChannels and for every compatibility check.
      /// </summary>
      IChannelRequest m_ChannelRequest;
      IHwResourceManagement m_HwResourceManagement;

      public ChannelRequestIType(Kinds kind, IHwResourceManagement rM, IChannelRequest cR)
      {
          m_Kind = kind;
          m_HwResourceManagement = rM;
          m_ChannelRequest = cR;
      }

      /// <summary>
      /// Builds the channel's text by kind and returns null for a null item, for Address or Pins on
      /// an item that is not an IChannel, and for any other kind.
      /// </summary>
      public string GetTreeItemName(ITreeItem tI)
      {
          if (tI == null)
          {
              return null;
          }
          switch (m_Kind)
          {
              // Name gives the item's name, prefixed with its parent's name and a slash for
              // IOChannel items that have a parent, e.g. channel "Ch3" under "B1" gives "B1/Ch3";
              // other item types give their own name.
              case Kinds.Name:
                  string name = tI.Name;
                  if (tI.TreeItemType == "IOChannel")
                  {
                      ITreeItem parent = tI.Parent;
                      if (parent != null)
                      {
                          name = parent.Name + "/" + name;
                      }
                  }
                  return name;
              case Kinds.Address:
                  {
                      IChannel iC = tI as IChannel;
                      if (iC != null)
                      {
                          return iC.Address;
                      }
                      return null;
                  }
              // Pins joins all pins with the separator " ,", writing a named pin as name plus
              // local number in parentheses and an unnamed or empty-named pin as the local number
              // alone. For pins ("In", 1) and ("", 2) the result is "In(1) ,2"; a channel without
              // pins gives an empty string.
              case Kinds.Pins:
                  {
                      IChannel iC = tI as IChannel;
                      if (iC != null)
                      {
                          ICollection<IPin> pins = iC.Pins;
                          StringBuilder sB = new StringBuilder();
                          bool first = true;
                          foreach (IPin pin in pins)
                          {
                              if (first)
                              {
                                  first = false;
                              }
                              else
                              {
                                  sB.Append(" ,");
                              }
                              string s = pin.Name;
                              if (s != null && s != "")
                              {
                                  sB.Append(pin.Name);
                                  sB.Append("(");
                                  sB.Append(pin.LocalNumber);
                                  sB.Append(")");
                              }
                              else
                              {
                                  sB.Append(pin.LocalNumber);
                              }
                          }
                          return sB.ToString();
                      }
                      return null;
                  }
          }
          return null;
      }

      public override bool Equals(object obj)
      {
          ChannelRequestIType cO = obj as ChannelRequestIType;
          if (cO == null)
          {
              return false;
          }
          return m_Kind == cO.m_Kind && m_ChannelRequest == cO.m_ChannelRequest && m_HwResourceManagement == cO.m_HwResourceManagement;
      }

      public override int GetHashCode()
      {
          return m_Kind.GetHashCode() + m_ChannelRequest.GetHashCode() + m_HwResourceManagement.GetHashCode();
      }

  #region IType Members


      public double RateIsValue(object v)
      {
          throw new NotSupportedException();
      }

      /// <summary>
      /// Converts input to a channel tree item: unwraps a one-element set, accepts a compatible
      /// IOChannel, accepts IONode, Unit, Rack and System items without any check, resolves a
      /// string by its text, and otherwise tries a container. Tree items of other types are neither
      /// accepted nor rejected at once but fall through to the later steps.
      /// </summary>
      public bool FromArbitraryValue(ref object v)
      {
          IReadSet<object> col = v as IReadSet<object>;
          if (col != null && col.Count == 1)
          {
              foreach (object o in col)
              {
                  object arb = o;
                  if (FromArbitraryValue(ref arb))
                  {
                      v = arb;
                      return true;
                  }
              }
          }
          ITreeItem iTI = v as ITreeItem;
          if (iTI != null)
          {
              switch (iTI.TreeItemType)
              {
                  case "IOChannel":
                      return HWMappingFunctor<object>.CheckCompatibility(m_HwResourceManagement, iTI, m_ChannelRequest);
                  // These higher hierarchy levels return true with v unchanged, so the caller
                  // receives the node, unit, rack or system item itself rather than a channel.
                  case "IONode":
                  case "Unit":
                  case "Rack":
                  case "System":
                      return true;
              }
          }
          // A string is matched against GetTreeItemName of each channel available for the request,
          // so the current Kind decides whether names, addresses or pin lists are compared. The
          // first match replaces v; with Kinds.Name, "B1/Ch3" selects the IOChannel Ch3 under B1.
          // Items whose text is null never match.
          string name = v as string;
          if (name != null)
          {
              foreach (ITreeItem iTII in m_HwResourceManagement.GetAvailableChannels(m_ChannelRequest))
              {
                  if (GetTreeItemName(iTII) == name)
                  {
                      v = iTII;
                      return true;
                  }
              }
          }
          object obj;
          if (FromValueContainer(v, out obj))
          {
              v = obj;
              return true;
          }
          return false;
      }

      public bool FromArbitraryValue(ref object v, string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      /// <summary>
      /// Tries a clipboard or drag data object first and then a string wrapper around a tree item;
      /// either extracted value is validated by FromArbitraryValue, which may call back here for
      /// nested containers.
      /// </summary>
      public bool FromValueContainer(object container, out object v)
      {
          v = null;
          IDataObject iDataObject = container as IDataObject;
          if (iDataObject != null)
          {
              v = CopyPaste.GetDataFromDataObject(iDataObject);
              // When the payload fails, execution continues to the wrapper check instead of
              // returning, and v keeps the rejected payload, so v is meaningful only on a true
              // result.
              if (FromArbitraryValue(ref v))
              {
                  return true;
              }
          }
          ToStringWrapper<ITreeItem> tIW = container as ToStringWrapper<ITreeItem>;
          if (tIW != null)
          {
              v = tIW.Value;
              if (FromArbitraryValue(ref v))
              {
                  return true;
              }
              return false;
          }
          return false;
      }

      /// <summary>
      /// Rates how well a container fits: 0 when it does not convert, 1 when it converts to
      /// something other than an IOChannel tree item (for example a rack), and for an IOChannel the
      /// graded value from HWMappingFunctor.RateCompatibility against this request.
      /// </summary>
      public double RateFromValueContainer(object container)
      {
          object v = null;
          if (!FromValueContainer(container, out v))
          {
              return 0;
          }
          ITreeItem tI = v as ITreeItem;
          if (tI == null)
          {
              return 1;
          }
          if (tI.TreeItemType != "IOChannel")
          {
              return 1;
          }
          return HWMappingFunctor<object>.RateCompatibility(m_HwResourceManagement, tI, m_ChannelRequest);
      }

      public bool HasInRangeNumberOfValues(long min, long max)
      {
          throw new NotSupportedException();
      }

      public Bool3 SupportsStringToValue()
      {
          throw new NotSupportedException();
      }

      public Regex GetStringRepresentationRegex(string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      public bool IsSmaller(object v1, object v2)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> NextBiggerValues(object v)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> NextSmallerValues(object v)
      {
          throw new NotSupportedException();
      }

      public void VectorTypeCountRange(out int minCount, out int maxCount)
      {
          throw new NotSupportedException();
      }

      public IType VectorTypeGetElementType(int index)
      {
          throw new NotSupportedException();
      }

      public IType VectorTypeGetElementType(object v, int index)
      {
          throw new NotSupportedException();
      }

      public int VectorTypeGetCount(object v)
      {
          throw new NotSupportedException();
      }

      public object VectorTypeGetElementValue(object v, int index)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> VectorTypeGetElementValues(object v)
      {
          throw new NotSupportedException();
      }

      public bool VectorTypeSetElementValue(ref object v, object elem, int index)
      {
          throw new NotSupportedException();
      }

      public bool VectorTypeCreateValue(out object v, IEnumerable<object> elems)
      {
          throw new NotSupportedException();
      }

      public bool SetTypeElementIsInSet(object v, object elem)
      {
          throw new NotSupportedException();
      }

      public object SetTypeAddElements(object v, System.Collections.IList elems)
      {
          throw new NotSupportedException();
      }

      public object SetTypeRemoveElements(object v, System.Collections.IList elems)
      {
          throw new NotSupportedException();
      }

      public object SetTypeAddRemoveElements(object v, System.Collections.IList addElems, System.Collections.IList removeElems)
      {
          throw new NotSupportedException();
      }

      public bool SetTypeCreate(ref object v, System.Collections.IList elems)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> SetTypeElements(object v)
      {
          throw new NotSupportedException();
      }

      public string GetName(string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      public IEnumerable<object> GetValues(int maxNumber)
      {
          throw new NotSupportedException();
      }

      /// <summary>
      /// Null is valid, and any tree item is accepted here whatever its type or compatibility;
      /// compatibility is checked separately in FromArbitraryValue.
      /// </summary>
      public bool IsValue(object v)
      {
          if (v == null)
          {
              return true;
          }
          if (!(v is ITreeItem))
          {
              return false;
          }
          return true;
      }

      public IEqualityComparer<object> EqualityComparer
      {
          get;
      }

      /// <summary>
      /// Counts the channels currently available for the request, asking the resource management on
      /// every read, so the number follows mapping changes.
      /// </summary>
      public int NumberOfValues
      {
          get
          {
              return m_HwResourceManagement.GetAvailableChannels(m_ChannelRequest).Count;
          }
      }

      public string Unit
      {
          get;
      }

      public IReadSet<string> DefaultValueViewPointSet
      {
          get;
      }

      public event VoidFunctor<object, ITypeChangedEventArgs> Changed;

      #endregion

      #region IValueConversionService Members

      public object StringToValue(string s)
      {
          throw new Exception("The method or operation is not implemented.");
      }

      public bool TryStringToValue(string s, out object v)
      {
          throw new NotSupportedException();
      }

      public bool TryStringToValue(string s, out object v, string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      public IType SetTypeElementType
      {
          get;
      }

      public IEnumerable<Type> Types
      {
          get
          {
              throw new Exception("The method or operation is not implemented.");
          }
      }

      /// <summary>
      /// Displays a tree item through GetTreeItemName with the current Kind; this can return null
      /// for non-channel items under Address or Pins, while non-tree values give an empty string.
      /// </summary>
      public string ValueToString(object o)
      {
          ITreeItem tI = o as ITreeItem;
          if (tI != null)
          {
              return GetTreeItemName(tI);
          }
          return "";
      }

      public string ValueToString(object o, string staticEnv, string dynEnv)
      {
          throw new NotSupportedException();
      }

      #endregion

      #region ITypeDefaultValueService Members

      public bool TryGetDefaultValue(string viewName, out object defaultValue)
      {
          throw new NotSupportedException();
      }

      #endregion

      #region ITypeDisposerRegister Members

      public void RegisterDisposer(VoidFunctor disposer)
      {
          throw new NotSupportedException();
      }

      #endregion

      #region ITypeInformation Members


      public IEnumerable<IType> SuperTypes
      {
          get ;
      }

      #endregion

      #region ITypeRangeManagement Members

      public bool IsRangeType
      {
          get;
      }

      public object RangeTypeLowerBound
      {
          get;
      }

      public bool RangeTypeUpperBoundIncluded
      {
          get;
      }

      public object RangeTypeUpperBound
      {
          get;
      }

      public bool RangeTypeLowerBoundIncluded
      {
          get;
      }

      public IEnumerable<object> MaximalValues
      {
          get;
      }

      public IEnumerable<object> MinimalValues
      {
          get;
      }

      #endregion

      #region ITypeVectorManagement Members

      public bool IsVectorType
      {
          get;
      }

      #endregion

      #region ITypeSetManagement Members

      public bool IsSetType
      {
          get;
      }

      public bool SetTypeIsOrderDependent
      {
          get;
      }

      public bool SetTypeSupportsMultipleOccurrences
      {
          get;
      }

      #endregion

      #region IValueRange Members

      /// <summary>
      /// Wraps the available channels as an untyped enumeration; the list is fetched again on each
      /// read.
      /// </summary>
      public IEnumerable<object> Values
      {
          get
          {
              return WrapTypelessEnumerable<object>.Create(m_HwResourceManagement.GetAvailableChannels(m_ChannelRequest));
          }
      }

      #endregion
  }
//================== BlockUsedFunctor ============
  public class BlockUsedFunctor<T> :
    FunctorBase<T>,IFunctor<T,object>
  {
    /// <summary>
    /// Clears ExposedObjectsManager and hands the register and unregister callbacks to the base
    /// class, which applies them to the relevant system configurations so arrangement and mapping
    /// events reach this functor.
    /// </summary>
    public BlockUsedFunctor(SimpleProperty<T,object> sP):
      base(sP)
    {
       ExposedObjectsManager = null ;
       RegisterWithRelevantSystemConfigurations (this.RegisterHwResourceMappingChangedEventHandler , this.UnregisterHwResourceMappingChangedEventHandler); 
    }
    /// <summary>
    /// Marks every added and every removed port as changed in one shared dictionary, e.g. one port
    /// added and one removed yield {P1: true, P2: true}, and raises a single event. An empty
    /// additional-information dictionary is always attached; when both port lists are null the
    /// event carries no changed set. Each port object must be convertible to T.
    /// </summary>
    void ItemsChangedInArrangementEventHandler(object sender, ArrangementItemsChangedEventArgs e)
    {
        SimplePropertyChangedEventArgs<T, object> eArgs = new SimplePropertyChangedEventArgs<T, object>();
        eArgs.SetAdditionalInformationChanged(new ExtendedDictionaryBiDir<string, bool>());
        ExtendedDictionaryBiDir<T, bool> valChanged = new ExtendedDictionaryBiDir<T, bool>();
        System.Collections.IEnumerable addedPorts = e.AddedPorts;
        if (addedPorts != null)
        {
            foreach (object o in addedPorts)
            {
                valChanged[(T) o] = true;
            }
            eArgs.SetChanged(valChanged);
        }
        // The variable is reused for the removed ports, and SetChanged is called again with the
        // same dictionary, which by then also holds any added ports.
        addedPorts = e.RemovedPorts;
        if (addedPorts != null)
        {
            foreach (object o in addedPorts)
            {
                valChanged[(T)o] = true;
            }
            eArgs.SetChanged(valChanged);
        }
        RaiseEvent(eArgs);
    }
    /// <summary>
    /// Any mapping change raises the event with null arguments, so no individual element is named
    /// as changed.
    /// </summary>
    public void HwResourceMappingChangedEventHandler(object sender, EventArgs e) 
    {
      RaiseEvent (null);   
    }


    /// <summary>
    /// Returns true when the element is unused, false when used, and null when there is no relevant
    /// configuration, the element is null or its kind is not handled. Blocks, ports and sub-blocks
    /// count as used when part of the configuration, channel requests when their mapping state is
    /// Mapped, and IOChannel tree items when a request is mapped to them. The checks run in this
    /// order, so an object implementing several of these interfaces is judged by the first that
    /// matches.
    /// </summary>
    public object Apply(T t)
    {
       ISystemConfiguration sC = DataModel.RelevantSingleSystemConfiguration; 
       if (sC == null)
       {
           return null;
       }
       if (t == null)
       {
           return null;
       }         
       IBlock b = t as IBlock;
       if (b != null)
       {
           if (sC.IsPartOfConfiguration(b))
           {
               return false;
           }  
           return true;
       }
       IPort port = t as IPort;
       if (port != null)
       {
           if (sC.IsPartOfConfiguration(port))
           {
               return false;
           }
           return true;
       }
       ISubBlock sB = t as ISubBlock;
       if (sB != null)
       {
           if (sC.IsPartOfConfiguration(sB))
           {
               return false;
           }  
           return true;
       }
       IChannelRequest iChR = t as IChannelRequest;
       if (iChR != null)
       {
           if (sC.HwResourceManagement.GetMappingState(iChR) == HwMappingState.Mapped)
           {
               return false;
           }
           return true;
       }
       ITreeItem iT = t as ITreeItem;
       if (iT != null)
       {
           // Only IOChannel items are judged; other tree item types fall through to null.
           switch (iT.TreeItemType)
           {
               case "IOChannel":
                   return (sC.HwResourceManagement.GetMappedRequest(iT) == null);
           }
       }
       return null;
   }
   /// <summary>
   /// The used state is derived from the configuration, so writes are refused.
   /// </summary>
   public bool SetValue(Pair<T,object> p) 
    {
      return false;
    }
    public bool CanSetValue(T t,object v) 
    {
      return false;
    }
    public IType ValueType(T t) 
    {   
        return ITypeServicePoint.unchangeableType; 
    }

    /// <summary>
    /// Subscribes the arrangement handler on the configuration and the mapping handler on its
    /// resource management; the mapping subscription is skipped when the configuration has no
    /// resource management.
    /// </summary>
    private void RegisterHwResourceMappingChangedEventHandler(FunctorBase<T> THIS, ISystemConfiguration sC) 
    {
      (sC as ISystemConfigurationEvents).ArrangementItemsChanged +=new EventHandler<ArrangementItemsChangedEventArgs>(ItemsChangedInArrangementEventHandler) ;
      IHwResourceManagement hwResourceManagement = sC.HwResourceManagement ;
      if (hwResourceManagement != null)
      {
        hwResourceManagement.MappingChanged +=new EventHandler<HwMappingEventArgs>(HwResourceMappingChangedEventHandler); 
      }
    }
    /// <summary>
    /// Removes the same handlers; a newly created delegate for the same method and target compares
    /// equal to the one added, so the removal detaches the earlier subscription.
    /// </summary>
    private void UnregisterHwResourceMappingChangedEventHandler(FunctorBase<T> THIS, ISystemConfiguration sC) 
    {
      (sC as ISystemConfigurationEvents).ArrangementItemsChanged -= new EventHandler<ArrangementItemsChangedEventArgs>(ItemsChangedInArrangementEventHandler);

      IHwResourceManagement hwResourceManagement = sC.HwResourceManagement ;
      if (hwResourceManagement != null)
        {
          hwResourceManagement.MappingChanged -= new EventHandler<HwMappingEventArgs>(HwResourceMappingChangedEventHandler); 
        }
    }
}
}
