using System.Text;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  /// <summary>
  /// Provides a text description of an element or of the contents of a read set.
  /// </summary>
  public sealed class SelectionContentsFunctor<T> : FunctorBase<T>, IFunctor<T, object>
  {
    /// <summary>
    /// Limit of set elements. If the number exceeds this limit, the
    /// 'SimpleReadSetDescription' is displayed, otherwise the iteration over the
    /// 'ElementDescription' properties.
    /// </summary>
    public int MaxSetElements
    {
      get
      {
        return m_MaxSetElements;
      }
      set
      {
        m_MaxSetElements = value;
      }
    }

    /// <summary>
    /// Property that provides the list elements text representation to be used, if the read
    /// set has less than 'MaxSetElements' elements.
    /// </summary>
    public IProperty<object, object> ElementDescriptionProperty
    {
      get
      {
        return m_ElementDescriptionProperty;
      }
      set
      {
        // Null is never stored; it restores the default that reads the element's name.
        if (value != null)
        {
          m_ElementDescriptionProperty = value;
        }
        else
        {
          m_ElementDescriptionProperty = PropertyProvider<object>.NameProperty;
        }
      }
    }

    /// <summary>
    /// Property that provides the list text representation to be used, if the read
    /// set has more than 'MaxSetElements' elements.
    /// </summary>
    public IProperty<object, object> SimpleReadSetDescriptionProperty
    {
      get
      {
        return m_SimpleReadSetDescriptionProperty;
      }
      set
      {
        if (value != null)
        {
          m_SimpleReadSetDescriptionProperty = value;
        }
        else
        {
          // Null restores the default summary, which only reports the element count.
          SimpleProperty<object, object> sP = new SimpleProperty<object, object>();
          sP.SetGetterFunction(new Functor<object, object>(SimpleReadSetInfo));
          m_SimpleReadSetDescriptionProperty = sP;
        }
      }
    }

    private int m_MaxSetElements;
    private IProperty<object, object> m_ElementDescriptionProperty;
    private IProperty<object, object> m_SimpleReadSetDescriptionProperty;

    //-------------------------------------------------------------------------

    /// <summary>
    /// Constructor. Initializes 'MaxSetElements', 'SimpleReadSetDescriptionProperty' and
    /// 'ElementDescriptionProperty'.
    /// </summary>
    public SelectionContentsFunctor(SimpleProperty<T, object> sP)
      : base(sP)
    {
      // Up to three elements are listed one by one; a fourth switches to the count summary.
      MaxSetElements = 3;
      // The null assignments go through the setters so that both properties start with their
      // defaults.
      SimpleReadSetDescriptionProperty = null;
      ElementDescriptionProperty = null;
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Implements 'IFunctor'. Provides the 'Text' for the use e.g. in a single line text
    /// editor. 
    /// </summary>
    public object Apply(T rSO)
    {
      // check if it is a read set (also the protocol shall support vectors like behavior 
      // of simple types)
      IReadSet<object> readSet = rSO as IReadSet<object>;
      // Anything that is not a read set, including a single element, is described on its own.
      if (readSet == null)
      {
        object descr = m_ElementDescriptionProperty.GetterFunction.Apply(rSO);
        if (descr != null)
        {
          return descr.ToString();
        }
        else
        {
          // A missing description gives an empty string rather than null, so the text editor
          // always gets text.
          return "";
        }
      }
      // Counting stops one element past the limit, so large sets are not fully enumerated. With a
      // limit of 3, a set of 4 drives num to -1 and breaks.
      int num = MaxSetElements;
      foreach (object rO in readSet)
      {
        --num;
        if (num < 0)
        {
          break;
        }
      }
      // A negative num means the set has more than MaxSetElements elements; a set of exactly that
      // size is still listed.
      if (num < 0)
      {
        // in this case we have a lot of elements,
        // return summary text
        return m_SimpleReadSetDescriptionProperty.GetterFunction.Apply(readSet);
      }
      else
      {
        // otherwise display content
        StringBuilder sb = new StringBuilder();
        bool bFirst = true;
        foreach (object rO in readSet)
        {
          if (bFirst)
          {
            bFirst = false;
          }
          else
          {
            // The separator goes only between entries, never before the first one.
            sb.AppendLine("-------------------");
          }
          object txt = m_ElementDescriptionProperty.GetterFunction.Apply(rO);
          // Elements without a description add nothing, but the separator before them is still
          // written.
          if (txt != null)
          {
            sb.AppendLine(txt.ToString());
          }
        }
        return sb.ToString();
      }
    }

    // --------------------------------------------------------------


    /// <summary>
    /// Default getter of SimpleReadSetDescriptionProperty, used if the number
    /// of set elements exceeds the value of MaxSetElements. Returns a text with the
    /// number of elements.
    /// </summary>
    public object SimpleReadSetInfo(object rSO)
    {
      IReadSet<object> readSet = rSO as IReadSet<object>;
      if (readSet == null)
      {
        // Null for anything that is not a read set.
        return null;
      }
      // count the elements,
      // return simple text that contains the number of elements
      int cnt = 0;
      // The set is walked in full here, since only an enumeration gives the count.
      foreach (object rO in readSet)
      {
        ++cnt;
      }
      return "Number of elements: " + cnt.ToString();
    }

  } // SelectionContentsFunctor
}
