namespace torneTec.HostCoreServer.SystemConfiguration
{
  using torneTec.HostCoreServer.DataModelActions;

  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;

  /// <summary>
  /// This class wraps an event handler to make it remotable.
  /// </summary>
  /// <typeparam name="T">Type of the event args of the wrapped event handler.</typeparam>
  /// <example>
  /// Client-Side implementation of an event raising:
  /// <code>
  /// using System;
  /// using System.Collections.Generic;
  /// using System.Text;
  /// 
  /// namespace EventSample
  /// {
  ///     class Program
  ///     {
  ///         public delegate void SampleHandler(object sender, SampleEventArgs e);
  /// 
  ///         public class SampleEventArgs : EventArgs{}
  /// 
  ///         static void Main(string[] args)
  ///         {
  ///             new Program();
  ///         }
  /// 
  ///         public Program()
  ///         {
  ///             Program program = new Program();
  ///         }
  /// 
  ///         public void RegisterToEvents()
  ///         {
  ///             sampleProvider.Event += myHandler;
  ///         }
  /// 
  ///         private void myHandler(object sender, SampleEventArgs args)
  ///         { }
  ///     }
  /// }
  /// </code>
  /// Remote class publishing an event:
  /// <code>
  /// class SampleProvider
  /// {
  ///   public void RaiseEvent()
  ///   {
  ///     Event(this, new SampleEventArgs());
  ///   }
  /// 
  ///   public event SampleHandler Event;
  /// }
  /// </code>
  /// </example>
  [ComVisible(false)]
  [CLSCompliant(false)]
  public class EventWrapper<T> : MarshalByRefObject where T : EventArgs
  {
    /// <summary>
    /// Wrappers made through Wrap are cached by handler for as long as the process runs and are
    /// never removed, which keeps each handler and its target alive.
    /// </summary>
    private static Dictionary<object, EventWrapper<T>> handlers = new Dictionary<object, EventWrapper<T>>();

    /// <summary>
    /// This always holds the handler that every DoInvoke variant forwards to; it is set right after
    /// construction in both factory methods.
    /// </summary>
    private EventHandler<T> mtarget;

    private EventWrapper()
    { }

    /// <summary>
    /// This method invokes the encapsulated event handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    public void DoInvoke(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.CustomAction.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.CustomAction)]
    public void DoInvokeOnCustumAction(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.ValueChanged.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.ValueChanged)]
    public void DoInvokeOnValueChanged(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.ValueChecked.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.ValueChecked)]
    public void DoInvokeOnValueChecked(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.ValueCommitted.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.ValueCommitted)]
    public void DoInvokeOnValueCommitted(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.ValueRead.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.ValueRead)]
    public void DoInvokeOnValueRead(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.WorkingCreated.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.WorkingCreated)]
    public void DoInvokeOnWorkingCreated(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.WorkingDestroyed.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.WorkingDestroyed)]
    public void DoInvokeOnWorkingDestroyed(Object sender, T e)
    {
      mtarget(sender, e);
    }
    
    /// <summary>
    /// This method invokes the encapsulated event handler
    /// attaches with ActionAttributes.ActionTarget.ValueSet.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    [Action(ActionTarget.ValueSet)]
    public void DoInvokeOnValueSet(Object sender, T e)
    {
      mtarget(sender, e);
    }

    /// <summary>
    /// This method returns a remotable event handler object.
    /// </summary>
    /// <param name="handler">The current event handler.</param>
    /// <returns>The remotable current event handler.</returns>
    public static EventHandler<T> Wrap(EventHandler<T> handler)
    {
      // Each call returns a new delegate on the same cached wrapper, so wrapping one handler twice
      // gives delegates that compare equal, and an unsubscribe with a second Wrap result matches.
      if (handlers.ContainsKey(handler))
        return new EventHandler<T>(handlers[handler].DoInvoke);

      EventWrapper<T> w = new EventWrapper<T>();
      // The cache is a plain static Dictionary with no lock, so concurrent Wrap calls can race.
      handlers.Add(handler, w);
      w.mtarget = handler;
      return new EventHandler<T>(w.DoInvoke);
    }

    /// <summary>
    /// This method returns a remotable event handler object for DataModel events
    /// which uses the ActionAttribute in order to distinguish betweens ActionTargets
    /// on hosting side.
    /// </summary>
    /// <param name="handler">The current event handler.</param>
    /// <param name="actions">The ActionTarget to be attached.</param>
    /// <returns>The remotable current event handler.</returns>
    public static EventHandler<T> WrapDataModel(EventHandler<T> handler, ActionTarget actions)
    {
      // Unlike Wrap, nothing is cached here, so two calls give different targets and removing an
      // event with a fresh wrap will not match.
      EventWrapper<T> w = new EventWrapper<T>();
      w.mtarget = handler;
      switch (actions)
      {
        case ActionTarget.CustomAction:
          return new EventHandler<T>(w.DoInvokeOnCustumAction);
        case ActionTarget.ValueChanged:
          return new EventHandler<T>(w.DoInvokeOnValueChanged);
        case ActionTarget.ValueChecked:
          return new EventHandler<T>(w.DoInvokeOnValueChecked);
        case ActionTarget.ValueCommitted:
          return new EventHandler<T>(w.DoInvokeOnValueCommitted);
        case ActionTarget.ValueRead:
          return new EventHandler<T>(w.DoInvokeOnValueRead);
        case ActionTarget.WorkingCreated:
          return new EventHandler<T>(w.DoInvokeOnWorkingCreated);
        case ActionTarget.WorkingDestroyed:
          return new EventHandler<T>(w.DoInvokeOnWorkingDestroyed);
        case ActionTarget.ValueSet:
          return new EventHandler<T>(w.DoInvokeOnValueSet); 
        // An action that is not listed falls back to DoInvoke, which carries no Action attribute.
        default:
          return new EventHandler<T>(w.DoInvoke);
      }
    }
  }

  /// <summary>
  /// Event wrapper for an event handler provinding EventArgs.Empty only.
  /// </summary>
  public class FireEmptyEvent : MarshalByRefObject
  {
    /// <summary>
    /// Each handler's wrapper is kept in this static cache, which works the same way as the one in
    /// EventWrapper and is also never cleared.
    /// </summary>
    private static Dictionary<EventHandler, FireEmptyEvent> handlers = new Dictionary<EventHandler, FireEmptyEvent>();

    private EventHandler target;

    private FireEmptyEvent()
    {      
    }

    /// <summary>
    /// This method invokes the encapsulated event handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="args">The arguments of the event.</param>
    public void DoInvoke(object sender, EventArgs args)
    {
      target(sender, args);
    }

    /// <summary>
    /// This method returns a remotable event handler.
    /// </summary>
    /// <param name="handler">The current event handler.</param>
    /// <returns>The remotable current event handler.</returns>
    public static EventHandler Wrap(EventHandler handler)
    {
      if (handlers.ContainsKey(handler))
        return new EventHandler(handlers[handler].DoInvoke);

      FireEmptyEvent w = new FireEmptyEvent();
      handlers.Add(handler, w);
      w.target = handler;
      return new EventHandler(w.DoInvoke);
    }
  }
}
