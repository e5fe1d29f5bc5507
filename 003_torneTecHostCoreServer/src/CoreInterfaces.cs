using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer
{
  // Interfaces of the core object tree, as the core's type library declares them for COM
  // clients; the classes of this assembly implement them.

  public static class GlobalConstants
  {
    // object type of the root of a hierarchy
    public const int otRoot = 0;

    public enum ObjectAvailable
    {
      oaNo = 0,
      oaYes = 1,
    }
  }

  [ComVisible(true)]
  public interface ICoreBaseObject
  {
    ICoreBaseObject Parent { get; }
    ICoreBaseObject RootObject { get; }
    int Type { get; }
  }

  [ComVisible(true)]
  public interface ICoreBaseObjectInternal
  {
    object Parent { set; }
  }

  [ComVisible(true)]
  public interface ICoreNamedBaseObject : ICoreBaseObject
  {
    string Name { get; }
  }

  [ComVisible(true)]
  public interface ICoreNamedBaseObjectInternal
  {
    string Name { set; }
    object Parent { set; }
  }

  [ComVisible(true)]
  public interface ICoreLabeledBaseObject : ICoreNamedBaseObject
  {
    string Label { get; }
    string UserLabel { get; set; }
  }

  [ComVisible(true)]
  public interface ICoreLabeledBaseObjectInternal
  {
    string Label { set; }
  }

  [ComVisible(true)]
  public interface ICoreBaseCollection : ICoreBaseObject, IEnumerable
  {
    int Count { get; }
  }

  [ComVisible(true)]
  public interface ICoreNamedBaseCollection : ICoreBaseObject, IEnumerable
  {
    void Remove(object Index);
    int Count { get; }
    object Names { get; }
    int IsAvailable(string Name);
  }
}
