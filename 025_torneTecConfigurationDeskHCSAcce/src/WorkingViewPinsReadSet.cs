/*
 * Membership test over ports: a value belongs to the set when it is an IPort contained in any
 * collected arrangement. Arrangements arrive either directly or through finder callbacks, which
 * run lazily on the first query to fill the shared m_WorkingViews set and are then dropped.
 * Subscribing to Changed hooks this object into the relevant system configurations and their
 * arrangement-item changes, and any such change is re-raised with null arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.ReadSet;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.HostCoreServer.SystemConfiguration;
using BasicReadSet = torneTec.Common.Foundation.BasicDataStructures.ReadSet.BasicReadSet<torneTec.HostCoreServer.SystemConfiguration.IArrangement>;
using torneTec.Common.Foundation.BasicDataStructures.Misc;

namespace torneTec.ConfigurationDesk.HCSAccess.SignalChain
{
  public sealed class WorkingViewPinsReadSet<T> : DisposableBase, IReadSet<T>
  {
    /// <summary>
    /// Pending callbacks that each add arrangements into the set passed to them; null until a
    /// finder is added, and reset to null after they have run.
    /// </summary>
    private List<VoidFunctor<IChangeSet<IArrangement>>> m_WorkingViewFinders;
    private Set<IArrangement> m_WorkingViews;
    private EventWrapper<IReadSet<T>, ReadSetChangedEventArgs<T>> m_Changed;

    /// <summary>
    /// Runs any pending finders against m_WorkingViews before returning it, skipping null entries;
    /// finders added after a query run on the next query instead.
    /// </summary>
    private Set<IArrangement> GetWorkingViews()
    {
      if (m_WorkingViewFinders != null)
      {
        foreach (VoidFunctor<IChangeSet<IArrangement>> vF in m_WorkingViewFinders)
        {
          if (vF != null)
          {
            vF(m_WorkingViews);
          }
        }
        // Clearing the list here stops later calls from running the same finders a second time.
        m_WorkingViewFinders = null;
      }

      return m_WorkingViews;
    }

    public void AddWorkingView(IArrangement wV)
    {
      m_WorkingViews.Add(wV);
    }

    public void AddWorkingViewFinder(VoidFunctor<IChangeSet<IArrangement>> f)
    {
      if (m_WorkingViewFinders == null)
      {
        m_WorkingViewFinders = new List<VoidFunctor<IChangeSet<IArrangement>>>();
      }
      m_WorkingViewFinders.Add(f);
    }

    public WorkingViewPinsReadSet()
    {
      m_WorkingViews = new Set<IArrangement>();

      // Connecting subscribes to every current relevant configuration's item changes and to the
      // configuration collection; unconnecting removes the same handlers, walking the collection
      // as it is at that later moment.
      m_Changed.ConnectFunctor = (b) =>
      {
        RegisterArrangementItemsChangedEventHandler();
        DataModel.RelevantSystemConfigurations.Changed += RelevantSystemConfigurationEventHandler;
      };
      m_Changed.UnConnectFunctor = (b) =>
      {
        UnRegisterArrangementItemsChangedEventHandler();
        DataModel.RelevantSystemConfigurations.Changed -= RelevantSystemConfigurationEventHandler;
      };
    }

    public void RaiseEvent(ReadSetChangedEventArgs<T> e)
    {
      m_Changed.RaiseEvent(this, e);
    }

    /// <summary>
    /// A change to the set of relevant configurations is forwarded with null arguments, so
    /// listeners learn only that something changed.
    /// </summary>
    private void RelevantSystemConfigurationEventHandler(object sender, ReadSetChangedEventArgs<ISystemConfiguration> e)
    {
      RaiseEvent(null);
    }

    private void ArrangementItemsChangedEventHandler(object sender, ArrangementItemsChangedEventArgs e)
    {
      RaiseEvent(null);
    }

    private void RegisterArrangementItemsChangedEventHandler()
    {
      foreach (ISystemConfiguration sC in DataModel.RelevantSystemConfigurations)
      {
        sC.ArrangementItemsChanged += ArrangementItemsChangedEventHandler;
      }
    }

    private void UnRegisterArrangementItemsChangedEventHandler()
    {
      foreach (ISystemConfiguration sC in DataModel.RelevantSystemConfigurations)
      {
        sC.ArrangementItemsChanged -= ArrangementItemsChangedEventHandler;
      }
    }

    #region IReadSet<T> Members

    public long Count
    {
      get { throw new Exception("Not implemented"); }
    }

    public bool IsEmpty
    {
      get;
    }

    public event VoidFunctor<IReadSet<T>, ReadSetChangedEventArgs<T>> Changed
    {
      add { m_Changed.Event += value; }
      remove { m_Changed.Event -= value; }
    }

    /// <summary>
    /// Non-port values are never members; otherwise scans views in set order and stops at the first
    /// whose ports contain the value, e.g. a port held only by the second of three views returns
    /// true after two checks.
    /// </summary>
    public bool IsIn(T t)
    {
      if (!(t is IPort p))
      {
        return false;
      }
      foreach (IArrangement w in GetWorkingViews())
      {
        if (w.Ports.Contains(p))
        {
          return true;
        }
      }
      return false;
    }

    public bool IsNotIn(T t)
    {
      return !IsIn(t);
    }

    /// <summary>
    /// Lazily yields one membership flag per input, in input order.
    /// </summary>
    public IEnumerable<bool> Apply(IEnumerable<T> eN)
    {
      foreach (T t in eN)
      {
        yield return IsIn(t);
      }
    }

    public bool Apply(T t)
    {
      return IsIn(t);
    }

    public IEnumerable<T> GetRelatedBackward(bool t)
    {
      throw new System.Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Get the outputs related to arguments.
    /// </summary>
    /// <param name="t">non sense, only added for API compatibility.</param>
    /// <returns>Outputs.</returns>
    public IEnumerable<bool> GetRelatedForward(T t)
    {
      throw new System.Exception("The method or operation is not implemented.");
    }

    public IEnumerable<Bool3> IsIn(IEnumerable<Pair<T, bool>> eN)
    {
      foreach (Pair<T, bool> v in eN)
      {
        yield return IsIn(v);
      }
    }

    public Bool3 IsIn(Pair<T, bool> v)
    {
      return IsIn(v.First, v.Second);
    }

    /// <summary>
    /// True when actual membership matches the expected flag: a port in no view with t2 false gives
    /// Bool3(true).
    /// </summary>
    public Bool3 IsIn(T t1, bool t2)
    {
      return new Bool3(IsIn(t1) == t2);
    }

    public IEnumerable<bool> PostSet
    {
      get { throw new System.Exception("The method or operation is not implemented."); }
    }

    public IEnumerable<T> PreSet
    {
      get { throw new System.Exception("The method or operation is not implemented."); }
    }

    #endregion

    #region IEnumerable<T> Members

    /// <summary>
    /// Yields the ports of each view, skipping null views or null port lists; a port held by two
    /// views is yielded twice, and the cast through object requires T to accept IPort values.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
      foreach (IArrangement arr in GetWorkingViews())
      {
        if ((arr != null) && (arr.Ports != null))
        {
          foreach (IPort port in arr.Ports)
          {
            yield return (T)(object)port;
          }
        }
      }
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion
  }
}
