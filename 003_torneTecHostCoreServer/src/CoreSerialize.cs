using System;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
  // Serialization tree of the core: a node has a name, attributes, value elements and child
  // nodes. Objects that can be stored implement ICoreSerialize.

  public interface ICoreSerialize
  {
    void Read(ICoreSerializeNode node);
    void Write(ICoreSerializeNode node);
  }

  public interface ICoreSerializeAttribute
  {
    string Name { get; }
    object Value { get; set; }
  }

  public interface ICoreSerializeAttributes : IEnumerable<ICoreSerializeAttribute>
  {
    int Count { get; }
    ICoreSerializeAttribute Create(string name);
    ICoreSerializeAttribute Item(string name);
  }

  public interface ICoreSerializeNodes : IEnumerable<ICoreSerializeNode>
  {
    int Count { get; }
    ICoreSerializeNode Create(string name);
  }

  public interface ICoreSerializeNode
  {
    string Name { get; }
    ICoreSerializeNode Parent { get; }
    ICoreSerializeAttributes Attributes { get; }
    ICoreSerializeAttributes Elements { get; }
    ICoreSerializeNodes Nodes { get; }
  }

  public class CoreSerializeNodeClass : ICoreSerializeNode
  {
    private readonly CoreSerializeAttributes attributes = new CoreSerializeAttributes();
    private readonly CoreSerializeAttributes elements = new CoreSerializeAttributes();
    private readonly CoreSerializeNodes nodes;

    public CoreSerializeNodeClass(string name)
      : this(name, null)
    {
    }

    private CoreSerializeNodeClass(string name, ICoreSerializeNode parent)
    {
      Name = name;
      Parent = parent;
      nodes = new CoreSerializeNodes(this);
    }

    public string Name { get; private set; }
    public ICoreSerializeNode Parent { get; private set; }
    public ICoreSerializeAttributes Attributes { get { return attributes; } }
    public ICoreSerializeAttributes Elements { get { return elements; } }
    public ICoreSerializeNodes Nodes { get { return nodes; } }

    private class CoreSerializeAttribute : ICoreSerializeAttribute
    {
      public string Name { get; set; }
      public object Value { get; set; }
    }

    private class CoreSerializeAttributes : ICoreSerializeAttributes
    {
      private readonly List<ICoreSerializeAttribute> items = new List<ICoreSerializeAttribute>();

      public int Count { get { return items.Count; } }

      public ICoreSerializeAttribute Create(string name)
      {
        ICoreSerializeAttribute item = new CoreSerializeAttribute { Name = name };
        items.Add(item);
        return item;
      }

      // An unknown name throws KeyNotFoundException.
      public ICoreSerializeAttribute Item(string name)
      {
        ICoreSerializeAttribute item = items.Find(a => a.Name == name);
        if (item == null)
        {
          throw new KeyNotFoundException(name);
        }
        return item;
      }

      public IEnumerator<ICoreSerializeAttribute> GetEnumerator() { return items.GetEnumerator(); }
      IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    private class CoreSerializeNodes : ICoreSerializeNodes
    {
      private readonly List<ICoreSerializeNode> items = new List<ICoreSerializeNode>();
      private readonly CoreSerializeNodeClass owner;

      public CoreSerializeNodes(CoreSerializeNodeClass owner)
      {
        this.owner = owner;
      }

      public int Count { get { return items.Count; } }

      public ICoreSerializeNode Create(string name)
      {
        ICoreSerializeNode node = new CoreSerializeNodeClass(name, owner);
        items.Add(node);
        return node;
      }

      public IEnumerator<ICoreSerializeNode> GetEnumerator() { return items.GetEnumerator(); }
      IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
  }
}
