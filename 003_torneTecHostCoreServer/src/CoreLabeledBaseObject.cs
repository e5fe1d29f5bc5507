/*
 * Adds a label and a user label to a named object. Both strings are taken from the constructor and
 * can be replaced later. Every read and write takes the per-instance lock inherited from
 * CoreBaseObjectInternal, the same lock that guards Name and the parent fields.
 */
namespace torneTec.HostCoreServer
{
  //-------------------------------------------------------------------------------------

  // abstract class for functionality provided for labeled objects


  public abstract class CoreLabeledBaseObject : CoreNamedBaseObject,
                                                ICoreLabeledBaseObject,
                                                ICoreLabeledBaseObjectInternal
  {
    private string label;
    private string userLabel;


    //
    // constructors
    //

    protected CoreLabeledBaseObject(ICoreBaseObject parent, int type, string name, string label, string userLabel)
        : base(parent, type, name)
    {
      // Stored as given with no checks, so null or empty labels are accepted.
      this.label = label;
      this.userLabel = userLabel;
    }


    //
    // ICoreLabeledBaseObject - methods
    // 

    // returns the label
    public string Label
    {
      get
      {
        // Waits for any other locked call on this same object, such as a Parent change, to finish.
        lock (CriticalSection)
        {
          return label;
        }
      }

      // sets the label
      set
      {
        lock (CriticalSection)
        {
          label = value;
        }
      }
    }



    // returns the user label
    public string UserLabel
    {
      get
      {
        lock (CriticalSection)
        {
          return userLabel;
        }
      }

      // sets the user label
      set
      {
        // The user label is kept separately, so changing it leaves Label untouched.
        lock (CriticalSection)
        {
          userLabel = value;
        }
      }
    }
  }
}
