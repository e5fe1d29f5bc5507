/*
 * Defines the interfaces of a name-keyed serialization tree and one in-memory implementation of
 * them. CoreSerializeNodeClass holds three list-backed collections. Attributes and elements keep
 * their insertion order and are found by name through a linear search, while child nodes are
 * indexed by position. A node built with the public constructor starts as a root with a null
 * Parent. Children made by Nodes.Create, or CoreSerializeNodeClass instances passed to Nodes.Add,
 * get the owning node as Parent. Nothing checks names for uniqueness, so lookups return the first
 * match or throw KeyNotFoundException.
 */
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
    string Value { get; set; }
  }

  public interface ICoreSerializeAttributes : IEnumerable<ICoreSerializeAttribute>
  {
    int Count { get; }
    ICoreSerializeAttribute Create(string name);
    ICoreSerializeAttribute Item(object name);
  }

  // A value element: a named value of any type that has attributes of its own.
  public interface ICoreSerializeElement
  {
    string Name { get; }
    object Value { get; set; }
    ICoreSerializeAttributes Attributes { get; }
  }

  public interface ICoreSerializeElements : IEnumerable<ICoreSerializeElement>
  {
    int Count { get; }
    ICoreSerializeElement Create(string name);
    ICoreSerializeElement Item(string name);
  }

  public interface ICoreSerializeNodes : IEnumerable<ICoreSerializeNode>
  {
    int Count { get; }
    ICoreSerializeNode Create(string name);
    // Appends a node made elsewhere (e.g. with new CoreSerializeNodeClass(name)).
    void Add(ICoreSerializeNode node);
    // The child node at the given position; a wrong index throws ArgumentOutOfRangeException.
    ICoreSerializeNode Item(int index);
  }

  public interface ICoreSerializeNode
  {
    string Name { get; }
    ICoreSerializeNode Parent { get; }
    ICoreSerializeAttributes Attributes { get; }
    ICoreSerializeElements Elements { get; }
    ICoreSerializeNodes Nodes { get; }
    // The version the node's content was written in; 0 when none was set.
    int Version { get; set; }
  }

  public class CoreSerializeNodeClass : ICoreSerializeNode
  {
    private readonly CoreSerializeAttributes attributes = new CoreSerializeAttributes();
    private readonly CoreSerializeElements elements = new CoreSerializeElements();
    private readonly CoreSerializeNodes nodes;

    public CoreSerializeNodeClass(string name)
      : this(name, null)
    {
    }

    /// <summary>
    /// Only this constructor can set a parent, and CoreSerializeNodes.Create reaches it because the
    /// nested class has access to private members.
    /// </summary>
    private CoreSerializeNodeClass(string name, ICoreSerializeNode parent)
    {
      Name = name;
      Parent = parent;
      // The child collection is created with this node as its owner, so every child it creates or
      // adopts points back here. This is why it is assigned in the constructor rather than in a
      // field initializer.
      nodes = new CoreSerializeNodes(this);
    }

    public string Name { get; private set; }
    public ICoreSerializeNode Parent { get; private set; }
    public ICoreSerializeAttributes Attributes { get { return attributes; } }
    public ICoreSerializeElements Elements { get { return elements; } }
    public ICoreSerializeNodes Nodes { get { return nodes; } }
    public int Version { get; set; }

    private class CoreSerializeAttribute : ICoreSerializeAttribute
    {
      public string Name { get; set; }
      public string Value { get; set; }
    }

    private class CoreSerializeElement : ICoreSerializeElement
    {
      /// <summary>
      /// Each element has its own attribute list, separate from the attributes of the node that
      /// holds it.
      /// </summary>
      private readonly CoreSerializeAttributes attributes = new CoreSerializeAttributes();

      public string Name { get; set; }
      public object Value { get; set; }

      public ICoreSerializeAttributes Attributes { get { return attributes; } }
    }

    private class CoreSerializeElements : ICoreSerializeElements
    {
      private readonly List<ICoreSerializeElement> items = new List<ICoreSerializeElement>();

      public int Count { get { return items.Count; } }

      public ICoreSerializeElement Create(string name)
      {
        // Create does not reject a name that already exists, so duplicates are kept in order.
        // Item(name) only ever returns the first of them.
        ICoreSerializeElement item = new CoreSerializeElement { Name = name };
        items.Add(item);
        return item;
      }

      public ICoreSerializeElement Item(string name)
      {
        ICoreSerializeElement item = items.Find(e => e.Name == name);
        if (item == null)
        {
          throw new KeyNotFoundException(name);
        }
        return item;
      }

      public IEnumerator<ICoreSerializeElement> GetEnumerator() { return items.GetEnumerator(); }
      IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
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

      public ICoreSerializeAttribute Item(object name)
      {
        // The match uses object equality, so a key of another type never matches a string name.
        // For example, Item(1) does not find an attribute named "1". A null key matches an
        // attribute whose name is null.
        ICoreSerializeAttribute item = items.Find(a => Equals(a.Name, name));
        if (item == null)
        {
          // Convert.ToString turns a null key into an empty message.
          throw new KeyNotFoundException(Convert.ToString(name));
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

      public void Add(ICoreSerializeNode node)
      {
        // Only nodes of this class are re-parented. A node of another ICoreSerializeNode
        // implementation is added with its own Parent unchanged. A node added to two collections
        // reports the owner of the last Add as its Parent.
        CoreSerializeNodeClass child = node as CoreSerializeNodeClass;
        if (child != null)
        {
          child.Parent = owner;
        }
        items.Add(node);
      }

      public ICoreSerializeNode Item(int index)
      {
        return items[index];
      }

      public IEnumerator<ICoreSerializeNode> GetEnumerator() { return items.GetEnumerator(); }
      IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
  }
}
