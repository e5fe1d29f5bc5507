using System.Diagnostics;

namespace torneTec.HostCoreServer
{
  //-------------------------------------------------------------------------------------


  // abstract class for functionality provided internally


  public abstract class CoreBaseObjectInternal : ICoreBaseObjectInternal
  {
    /// <summary>
    /// Both fields are written under CriticalSection in the Parent setter and read by
    /// CoreBaseObject under the same lock.
    /// </summary>
    internal object parent;
    internal object rootObject;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object criticalSection = new object();


    /// <summary>
    /// Runs before any derived constructor body, so parent and root are set before the type field
    /// is assigned.
    /// </summary>
    protected CoreBaseObjectInternal(ICoreBaseObject parent)
    {
      // set parent object
      Parent = parent;
    }



    // sets the parent object 
    // is used by the collection classes
    public object Parent
    {
      set
      {
        lock (CriticalSection)
        {
          // unset parent member
          if (value == null)
          {
            parent = null;
            // Clearing the parent also clears the cached root, so RootObject falls back to its own
            // type check afterwards.
            rootObject = null;
          }

            // set parent member
          else
          {
            parent = value;
            // The root is fetched from the new parent and cached, so a later change further up the
            // chain does not reach this object.
            rootObject = ((ICoreBaseObject)parent).RootObject;
          }
        }
      }
    }




    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected object CriticalSection
    {
      get
      {
        return criticalSection;
      }
    }
  }
}
