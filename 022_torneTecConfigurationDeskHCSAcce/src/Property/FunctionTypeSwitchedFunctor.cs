/*
 * Builds a property whose getter, setter and value type depend on an object's function type, which
 * is the name of the "FunctionBlockType" tree item reached from the object. For that tree item
 * itself, Apply returns a per-type value. For blocks, sub blocks and ports, the call is forwarded
 * to a property chosen per function type. Change events of mapped properties and of the named
 * switch property are re-raised as this property's change event.
 */
using System;
using System.Linq;

using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.MessageLogger;
using torneTec.Common.MessageHandlerInterfaces;
using System.Diagnostics.Contracts;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  public class FunctionTypeSwitchedFunctor<T> : FunctorBase<T>, IFunctor<T, Object>
  {
    #region Construction
    private ExtendedDictionary<string, IProperty<T, object>> m_FuncTypePropMap;
    private IProperty<T, object> m_DefaultFuncTypeProp;
    private ExtendedDictionary<string, Object> m_FuncTypeValueMap;
    private Object m_DefaultFuncTypeValue;
    private string m_SwitchPropertyName;

    /// <summary>
    /// f copies the out parameter because C# lambdas cannot capture out parameters; disposing the
    /// functor then detaches it from every mapped property.
    /// </summary>
    public static IProperty<T, Object> Create(out FunctionTypeSwitchedFunctor<T> functor)
    {
      SimpleProperty<T, Object> p = SimpleProperty<T, Object>.CreateWithDictionary();
      functor = new FunctionTypeSwitchedFunctor<T>(p);
      FunctionTypeSwitchedFunctor<T> f = functor;
      functor.DisposeEvent += (e, o) =>
      {
        f.UnregisterWithAllProperties();
      };
      functor.DecrementRefCounterNoFree();
      p.SetGetterFunction(functor.Apply);
      p.SetSetterFunction(functor.SetValue);
      p.SetValueTypeFunction(functor.ValueType);
      return p;
    }
    /// <summary>
    /// Lookup order is the local map, then DataModel's switch property for m_SwitchPropertyName,
    /// then m_DefaultFuncTypeProp. A switch property that cannot be cast to IProperty&lt;T,
    /// object&gt; returns null without falling back to the default.
    /// </summary>
    private IProperty<T,Object> PropertyForFunctionType(string fT)
    {
      if (fT == null) return null;
      if (m_FuncTypePropMap.ContainsKey(fT)) {
        return m_FuncTypePropMap[fT];
      }
      if (m_SwitchPropertyName != null)
      {
        IProperty<object, object> switchProp = DataModel.GetSwitchProperty(m_SwitchPropertyName, fT);
        if (switchProp != null)
          return switchProp as IProperty<T, object>;
      }
      return m_DefaultFuncTypeProp;
    }
    private IProperty<T, Object> PropertyForFunctionType(object obj)
    {
      ITreeItem fT;
      string funcType = GetFuncType(out fT, obj);
      // The function-type tree item itself gets no delegated property, so SetValue and ValueType
      // return false or null for it; Apply serves that case from the value map instead.
      if (funcType == null || fT == obj)
        return null;
      return PropertyForFunctionType(funcType);
    }
    private ITreeItem GetFuncTypeTreeItem(object obj)
    {
      ITreeItem tI = obj as ITreeItem;
      if (tI != null)
      {
        // Only tree items of type "FunctionBlockType" resolve; any other tree item returns null
        // without further search.
        if (tI.TreeItemType != "FunctionBlockType")
          return null;
        return tI;
      }
      IPort p = obj as IPort;
      if (p != null)
      {
        obj = p.MainBlock;
      }
      // Climbs ParentBlock to the topmost sub block. For example, a port whose main block is sub
      // block S2 under root S1 resolves through S1 to S1's TreeItem, provided S1 is an IBlock.
      ISubBlock sB = obj as ISubBlock;
      if (sB != null)
      {
        ISubBlock parent = sB.ParentBlock;
        while (parent != null)
        {
          sB = parent;
          parent = sB.ParentBlock;
        }
        obj = sB;
      }
      IBlock b = obj as IBlock;
      if (b != null)
      {
        return b.TreeItem;
      }
      return null;
    }
    private string GetFuncType(object obj)
    {
      ITreeItem tI = GetFuncTypeTreeItem(obj);
      if (tI == null)
        return null;
      return tI.Name;
    }
    private string GetFuncType(out ITreeItem tI, object obj)
    {
      tI = GetFuncTypeTreeItem(obj);
      if (tI == null)
        return null;
      return tI.Name;
    }

    /// <summary>
    /// The previously mapped property is unsubscribed before it is replaced, so only the current
    /// one re-raises change events; UnRegisterWithProperty ignores null.
    /// </summary>
    public void AddPropertyForFuncType(string funcType, IProperty<T, object> prop)
    {
      UnRegisterWithProperty(m_FuncTypePropMap[funcType]);
      m_FuncTypePropMap[funcType] = prop;
      RegisterWithProperty(prop);
    }
    /// <summary>
    /// Unlike AddPropertyForFuncType, this does not subscribe to the property's Changed event.
    /// </summary>
    public void SetDefaultFuncTypeProperty(IProperty<T, object> prop)
    {
      m_DefaultFuncTypeProp = prop;
    }
    public void AddValueForFuncType(string funcType, Object value)
    {
      m_FuncTypeValueMap[funcType] = value;
    }
    public void SetDefaultFuncTypeValue(Object value)
    {
      m_DefaultFuncTypeValue = value;
    }
    public string SwitchPropertyName
    {
      get
      {
        return m_SwitchPropertyName;
      }
      // Moves the handler from the old switch property name to the new one; Dispose sets null here
      // so the handler leaves the current name.
      set
      {
        DataModel.UnregisterSwitchPropertyEventHandler(m_SwitchPropertyName, RaiseEvent);
        m_SwitchPropertyName = value;
        DataModel.RegisterSwitchPropertyEventHandler(m_SwitchPropertyName, RaiseEvent);
      }
    }
    public FunctionTypeSwitchedFunctor(SimpleProperty<T, Object> sP): base(sP)
    {
      m_FuncTypePropMap = new ExtendedDictionary<string, IProperty<T,Object>>();
      m_FuncTypeValueMap = new ExtendedDictionary<string, object>();
    }
    #endregion

    #region Interface
    public Object Apply(T t)
    {
      ITreeItem fT;
      string funcType = GetFuncType(out fT, t);
      if (funcType == null)
        return null;
      // For the function-type item itself, the value comes from the value map, then the DataModel
      // switch caption, then m_DefaultFuncTypeValue.
      if (fT == (Object)t)
      {
        if (m_FuncTypeValueMap.ContainsKey(funcType))
          return m_FuncTypeValueMap[funcType];
        if (m_SwitchPropertyName != null)
        {
          string val = DataModel.GetSwitchCaption(m_SwitchPropertyName, funcType);
          if (val != null)
            return (Object)val;
        }
        return m_DefaultFuncTypeValue;
      }

      IProperty<T, Object> prop = PropertyForFunctionType(funcType);
      if (prop == null) return null;
      IFunction<T, Object> getter = prop.GetterFunction;
      if (getter == null) return null;
      return getter.Apply(t);
    }
    /// <summary>
    /// Returns false when no property or setter resolves for p.First, leaving the value unset.
    /// </summary>
    public bool SetValue(Pair<T, Object> p)
    {
      IProperty<T, Object> prop = PropertyForFunctionType(p.First);
      if (prop == null) return false;
      IFunction<Pair<T,Object>, bool> setter = prop.SetterFunction;
      if (setter == null) return false;
      return setter.Apply(p);
    }
    public bool CanSetValue(T t, Object v)
    {
      return false;
    }
    public IType ValueType(T t)
    {
      IProperty<T, Object> prop = PropertyForFunctionType(t);
      if (prop == null) return null;
      IFunction<T, IType> typer = prop.ValueTypeFunction;
      if (typer == null) return null;
      return typer.Apply(t);
    }

    public void RaiseEvent(object sender, PropertyChangedEventArgs<T, Object> eA)
    {
      RaiseEvent(eA);
    }
    public void RaiseEvent(object sender, DataModel.SwitchPropertyEventArgs eA)
    {
      RaiseEvent(null);
    }
    #endregion

    #region Registrations
    public void RegisterWithProperty(IProperty<T,Object> prop)
    {
      if (prop == null) return;
      prop.Changed += RaiseEvent;
    }
    public void UnRegisterWithProperty(IProperty<T,Object> prop)
    {
      if (prop == null) return;
      prop.Changed -= RaiseEvent;
    }
    /// <summary>
    /// Also clears the map, so later lookups fall through to the switch property or the default.
    /// </summary>
    public void UnregisterWithAllProperties()
    {
      foreach (string key in m_FuncTypePropMap.Keys)
      {
        IProperty<T, Object> p = m_FuncTypePropMap[key];
        UnRegisterWithProperty(p);
      }
      m_FuncTypePropMap.Clear();
    }
    #endregion

    /// <summary>
    /// Detaches from DataModel's switch events and from all mapped properties before the base class
    /// disposes.
    /// </summary>
    public override void Dispose()
    {
      SwitchPropertyName = null;
      UnregisterWithAllProperties();
      base.Dispose();
    }
  }
}
