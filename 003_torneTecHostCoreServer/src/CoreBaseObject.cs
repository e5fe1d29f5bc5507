namespace torneTec.HostCoreServer
{
  //-------------------------------------------------------------------------------------


  // abstract base class providing common behavior for other classes in the bus object hierarchy

  // important: all locking actions have to work recursive! Some functions are based on recursive calls
  // to RootObject!



  public abstract class CoreBaseObject : CoreBaseObjectInternal,
                                         ICoreBaseObject
  {
    private int type;


    protected CoreBaseObject(ICoreBaseObject parent, int type)
      : base(parent)
    {
      this.type = type;
    }


    //
    // ICoreBaseObject - methods
    //

    // returns the parent object of the object
    public ICoreBaseObject Parent
    {
      get
      {
        lock (CriticalSection)
        {
          return (ICoreBaseObject)parent;
        }
      }
    }


    // returns the root object of the hierarchy
    public ICoreBaseObject RootObject
    {
      get
      {
        lock (CriticalSection)
        {
          // Stays null when there is no cached root, no parent and the type is not otRoot.
          ICoreBaseObject rootObject = null;


          //
          // try to use temporarily cached information first
          //

          if (this.rootObject != null)
          {
            rootObject = (ICoreBaseObject)this.rootObject;
          }

            //
            // if caching is not available try to get information from parent
            //

          else if (this.parent != null)
          {
            // The result is returned but not cached, so each call repeats the walk until the
            // Parent setter stores a root.
            rootObject = ((ICoreBaseObject)this.parent).RootObject;
          }

            //
            // use own object if it is the root object so far
            //

          else if (Type == GlobalConstants.otRoot)
          {
            // A root object caches itself, so later calls return it directly.
            this.rootObject = this;
            rootObject = this;
          }

          return rootObject;
        }
      }
    }


    // returns the type of the object
    public int Type
    {
      get
      {
        return type;
      }
    }
    
  }
}
