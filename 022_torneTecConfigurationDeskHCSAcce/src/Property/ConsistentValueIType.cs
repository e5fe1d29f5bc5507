/*
 * Adapts an IConsistentValue to the IType contract so the property framework can treat it as a
 * value type whose values come from a translation context. Equality and hashing follow the wrapped
 * consistent value. The value list and its count are read from the dictionary the context returns
 * for the UIStyle translation, and display strings come from the Display translation. Every
 * translation is repeated on each access, and any exception it throws is swallowed and turned into
 * null. Arbitrary input, including data objects, is accepted without checking.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.Tools;
using torneTec.HostCoreServer.Translation;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.HostCoreServer.MainboardConfiguration.Core.SubArraufbau;
using torneTec.HostCoreServer.Configuration;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.HostCoreServer.MessageLogger;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  public class ConsistentValueIType : IType
  {
    #region Construction
    /// <summary>
    /// A null translation context is replaced by one from TranslatorFactory, so
    /// m_TranslationContext is non-null after construction; cV is stored as given.
    /// </summary>
    public ConsistentValueIType(IConsistentValue cV, ITranslationContext tC)
    {
      m_ConstistentValue = cV;
      if (tC == null)
        tC = TranslatorFactory.CreateTranslationContext();
      m_TranslationContext = tC;
    }
    #endregion
    #region Object Overrides and Interface Methods
    public override bool Equals(object obj)
    {
      var constValueType = obj as ConsistentValueIType;
      if (constValueType == null)
        return false;
      // Equality ignores the translation context: two wrappers are equal when their wrapped
      // consistent values compare equal with ==, and GetHashCode hashes that same value.
      return m_ConstistentValue == constValueType.m_ConstistentValue;
    }
    public override int GetHashCode()
    {
      return m_ConstistentValue.GetHashCode();
    }
    public double RateIsValue(object v)
    {
      throw new NotImplementedException();
    }
    /// <summary>
    /// Accepts any value unchanged, including null; FromValueContainer and RateFromValueContainer
    /// depend on this always returning true.
    /// </summary>
    public bool FromArbitraryValue(ref object v)
    {
      return true;
    }

    public bool FromArbitraryValue(ref object v, string staticEnv, string dynEnv)
    {
      throw new NotImplementedException();
    }
    /// <summary>
    /// Only IDataObject containers are read. The extracted data becomes v, and because
    /// FromArbitraryValue accepts everything, the call succeeds even when that data is null. Any
    /// other container leaves v null and returns false.
    /// </summary>
    public bool FromValueContainer(object container, out object v)
    {
      v = null;
      var dataObj = container as IDataObject;

      if (dataObj != null)
      {
        v = CopyPaste.GetDataFromDataObject(dataObj);
        if (FromArbitraryValue(ref v))
          return true;
      }
      return false;
    }
    /// <summary>
    /// Rating is binary: 1.0 for any IDataObject container and 0.0 otherwise, since the extracted
    /// value itself is never examined.
    /// </summary>
    public double RateFromValueContainer(object container)
    {
      object v;
      if (!FromValueContainer(container, out v))
        return 0.0;
      return 1.0;
    }
    public bool HasInRangeNumberOfValues(long min, long max)
    {
      throw new NotImplementedException();
    }
    public Bool3 SupportsStringToValue()
    {
      throw new NotImplementedException();
    }
    public Regex GetStringRepresentationRegex(string staticEnv, string dynEnv)
    {
      throw new NotImplementedException();
    }
    public bool IsSmaller(object v1, object v2)
    {
      throw new NotImplementedException();
    }
    public IEnumerable<object> NextBiggerValues(object v)
    {
      throw new NotImplementedException();
    }
    public IEnumerable<object> NextSmallerValues(object v)
    {
      throw new NotImplementedException();
    }
    public void VectorTypeCountRange(out int minCount, out int maxCount)
    {
      throw new NotImplementedException();
    }
    public IType VectorTypeGetElementType(int index)
    {
      throw new NotImplementedException();
    }
    public IType VectorTypeGetElementType(object v, int index)
    {
      throw new NotImplementedException();
    }
    public int VectorTypeGetCount(object v)
    {
      throw new NotImplementedException();
    }
    public object VectorTypeGetElementValue(object v, int index)
    {
      throw new NotImplementedException();
    }
    public IEnumerable<object> VectorTypeGetElementValues(object v)
    {
      throw new NotImplementedException();
    }
    public bool VectorTypeSetElementValue(ref object v, object elem, int index)
    {
      throw new NotImplementedException();
    }
    public bool VectorTypeCreateValue(out object v, IEnumerable<object> elems)
    {
      throw new NotImplementedException();
    }
    public bool SetTypeElementIsInSet(object v, object elem)
    {
      throw new NotImplementedException();
    }
    public object SetTypeAddElements(object v, IList elems)
    {
      throw new NotImplementedException();
    }
    public object SetTypeRemoveElements(object v, IList elems)
    {
      throw new NotImplementedException();
    }
    public object SetTypeAddRemoveElements(object v, IList addElems, IList removeElems)
    {
      throw new NotImplementedException();
    }
    public bool SetTypeCreate(ref object v, IList elems)
    {
      throw new NotImplementedException();
    }
    public IEnumerable<object> SetTypeElements(object v)
    {
      throw new NotImplementedException();
    }
    public string GetName(string staticEnv, string dynEnv)
    {
      throw new NotImplementedException();
    }
    public IEnumerable<object> GetValues(int maxNumber)
    {
      throw new NotImplementedException();
    }
    /// <summary>
    /// Every object, null included, counts as a value of this type.
    /// </summary>
    public bool IsValue(object v)
    {
      return true;
    }
    #endregion
    #region Private implementation details
    /// <summary>
    /// Asks the translation context for the UIStyle translation of the wrapped value and expects a
    /// Dictionary&lt;object, object&gt;; a result of another type and any thrown exception both
    /// yield null. Nothing is cached, so each caller triggers a fresh translation.
    /// </summary>
    private Dictionary<object, object> GetMapping()
    {
      Dictionary<object, object> mapping = null;
      
      try
      {
        mapping = m_TranslationContext.Translate(m_ConstistentValue, TranslatableProperty.UIStyle) as Dictionary<object, object>;
      }
      catch
      {
      }
      
      return mapping;
    }
    #endregion
    #region Public properties
    /// <summary>
    /// These get-only auto-properties are never assigned in this class and keep their defaults
    /// (null or false).
    /// </summary>
    public IEqualityComparer<object> EqualityComparer { get; }
    /// <summary>
    /// -1 stands for both a failed translation and an empty mapping; otherwise this is the entry
    /// count, e.g. a three-entry mapping gives 3.
    /// </summary>
    public int NumberOfValues
    {
      get
      {
        Dictionary<object, object> mapping = GetMapping();
        if (mapping == null || mapping.Count == 0) return -1;
        return mapping.Count;
      }
    }
    public string Unit { get; }
    public IReadSet<string> DefaultValueViewPointSet { get; }
    #endregion

    #region Interface implementation
    public event VoidFunctor<object, ITypeChangedEventArgs> Changed;
    public object StringToValue(string s)
    {
      throw new Exception("The method or operation is not implemented.");
    }
    public bool TryStringToValue(string s, out object v)
    {
      throw new NotImplementedException();
    }
    public bool TryStringToValue(string s, out object v, string staticEnv, string dynEnv)
    {
      throw new NotImplementedException();
    }
    public IType SetTypeElementType { get; }

    public IEnumerable<System.Type> Types
    {
      get
      {
        throw new Exception("The method or operation is not implemented.");
      }
    }

    /// <summary>
    /// Translates with TranslatableProperty.Display and returns ToString of the result; a null
    /// translation or any exception gives null rather than an empty string.
    /// </summary>
    public string ValueToString(object o)
    {
      try
      {
        object val;
        val = m_TranslationContext.Translate(o, TranslatableProperty.Display);
        if (val == null)
          return null;
        return val.ToString();
      }
      catch
      {
        return null;
      }
    }

    public string ValueToString(object o, string staticEnv, string dynEnv)
    {
      throw new NotImplementedException();
    }
    public bool TryGetDefaultValue(string viewName, out object defaultValue)
    {
      throw new NotImplementedException();
    }
    public void RegisterDisposer(VoidFunctor disposer)
    {
      throw new NotImplementedException();
    }
    public IEnumerable<IType> SuperTypes { get; }
    public bool IsRangeType { get; }
    public object RangeTypeLowerBound { get; }
    public bool RangeTypeUpperBoundIncluded { get; }
    public object RangeTypeUpperBound { get; }
    public bool RangeTypeLowerBoundIncluded { get; }
    public IEnumerable<object> MaximalValues { get; }
    public IEnumerable<object> MinimalValues { get; }
    public bool IsVectorType { get; }
    public bool IsSetType { get; }
    public bool SetTypeIsOrderDependent { get; }
    public bool SetTypeSupportsMultipleOccurrences { get; }
    /// <summary>
    /// Returns the mapping's values, not its keys, in the dictionary's key enumeration order, as a
    /// fresh list. It returns null, not an empty sequence, when the translation fails or yields no
    /// entries.
    /// </summary>
    public IEnumerable<object> Values
    {
      get
      {
        Dictionary<object, object> mapping = GetMapping();
        if (mapping == null || mapping.Count == 0) return null;
        List<object> listOfValues = new List<object>();
        foreach (object key in mapping.Keys)
        {
          // Looks each value up by its key, so for a mapping {A: "Alpha", B: "Beta"} the list
          // becomes ["Alpha", "Beta"].
          object value = mapping[key];
          listOfValues.Add(value);
        }
        return listOfValues;
      }
    }

    #endregion
    #region Fields
    /// <summary>
    /// Serves as the identity of this type for Equals and GetHashCode and as the input to every
    /// translation.
    /// </summary>
    private IConsistentValue m_ConstistentValue = null;
    private ITranslationContext m_TranslationContext = null;
    #endregion
  }
}
