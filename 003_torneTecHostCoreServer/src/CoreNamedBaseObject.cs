using System.Diagnostics;

namespace torneTec.HostCoreServer
{
  //-------------------------------------------------------------------------------------

  // abstract class for functionality provided for named objects



  [DebuggerDisplay("Name = {Name}")]
  public abstract class CoreNamedBaseObject : CoreBaseObject,
                                              ICoreNamedBaseObjectInternal
  {
    private string name;


    protected CoreNamedBaseObject(ICoreBaseObject parent, int type, string name)
      : base(parent, type)
    {
      // Setting Name later does not rekey any named collection the object is already in.
      this.name = name;
    }


    //
    // ICoreNamedBaseObject - methods
    //

    // returns the name of the object 
    public string Name
    {
      get
      {
        lock (CriticalSection)
        {
          return name;
        }
      }

      // sets the name of the object 
      set
      {
        lock (CriticalSection)
        {
          name = value;          
        }
      }
    }
  }
}
