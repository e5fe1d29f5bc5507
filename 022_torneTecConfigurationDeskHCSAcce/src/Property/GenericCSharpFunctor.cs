using System;
using System.Linq;
using System.Reflection; 
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  /// <summary>
  /// Functor that reads a value from an element by the name of one of its
  /// public C# properties or parameterless public methods, e.g.
  /// <example>
  ///  GenericCSharpFunctor&lt; Element &gt;.CreateProperty("AVeryComplexPropertyName");
  /// </example>
  /// </summary>
  public sealed class GenericCSharpFunctor<T> : FunctorBase<T>, IFunctor<T, object>
  {
    /// <summary>
    /// Factory method for CSharpFunctor and SimpleProperty. Will contain the setter and getter function for evaluating
    /// the set property name to the property that is to be read or set.
    /// </summary>
    public static SimpleProperty<T, object> CreateProperty(string propName)
    {
      // The property carries its own getter, setter and value-type delegates, all bound to one
      // functor instance that reads by name.
      SimpleProperty<T, object> sP = SimpleProperty<T, object>.CreateWithDictionary();
      GenericCSharpFunctor<T> cSharpFunctor = new GenericCSharpFunctor<T>(sP, propName);
      // The functor lives on through the delegates held by the property, so the creator's own
      // reference is dropped without freeing it.
      cSharpFunctor.DecrementRefCounterNoFree();
      sP.SetGetterFunction(new Functor<T, object>(cSharpFunctor.Apply));
      sP.SetSetterFunction(new Functor<Pair<T, object>, bool>(cSharpFunctor.SetValue));
      sP.SetValueTypeFunction(new Functor<T, IType>(cSharpFunctor.ValueType));
      return sP;
    }

    private string m_PropertyName;

    /// <summary>
    /// Constructor. Invokes FunctorBase.
    /// Use CreateProperty to construct this functor.
    /// </summary>
    public GenericCSharpFunctor(SimpleProperty<T, object> sP, string propName)
      : base(sP)
    {
      m_PropertyName = propName;
    }

    /// <summary>
    /// Returns the value of the public property named m_PropertyName of 't', or, if there is
    /// no such property, the result of invoking the public parameterless method of that name.
    /// Returns null if neither exists or reading fails.
    /// </summary>
    public object Apply(T t)
    {
      try
      {
        System.Type elementType = t.GetType();
        // GetProperty and GetMethod match public members only; an overloaded method of that name
        // throws, which the catch turns into null.
        PropertyInfo pro = elementType.GetProperty(m_PropertyName);
        if (pro != null)
        {
          // A property is preferred over a method of the same name.
          return pro.GetValue(t, null);
        }
        MethodInfo m = elementType.GetMethod(m_PropertyName);
        if (m != null)
        {
          object[] parameters = new object[0];
          // The empty argument array means only parameterless methods succeed; any other signature
          // throws and yields null.
          return m.Invoke(t, parameters);
        }
      }
      catch (Exception)
      {      

      }
      // A null t, a missing member or any exception while reading all end here, so callers cannot
      // tell "no member" from a null value.
      return null;
    }

    /// <summary>
    /// Writing is not supported.
    /// </summary>
    public bool SetValue(Pair<T, object> p)
    {
      //Returns a value that indicates whether writing works or not.
      return false;
    }

    /// <summary>
    /// Returns a value that indicates whether the property m_PropertyName can be written
    /// on target t. Writing is not supported.
    /// </summary>
    public bool CanSetValue(T t, object v)
    {
      return false;
    }

    /// <summary>
    /// Returns the type of the named property or the return type of the named method.
    /// </summary>
    public IType ValueType(T t)
    {
      try
      {
        System.Type elementType = t.GetType();
        PropertyInfo pro = elementType.GetProperty(m_PropertyName);
        if (pro != null)
        {
          //return the exact property type, see 'PropertyInfo pro = ...' above
          return ITypeServicePoint.TypeForType(pro.PropertyType);
        }
        // Same lookup order as Apply, so the reported type matches the value that Apply returns.
        MethodInfo m = elementType.GetMethod(m_PropertyName);
        if (m != null)
        {
          //return the exact return type, see 'MethodInfo m = ...' above
          return ITypeServicePoint.TypeForType(m.ReturnType);
        }
      }
      catch (Exception)
      {

      }
      // Null means no type could be determined, including when t is null.
      return null;
    }
  }
}
