using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace torneTec.HostCoreServer
{
  //-------------------------------------------------------------------------------------

  // generic collection class providing common collection functionality for all derived classes

  // The collection actually holds reference to its items.
  // An item should not get removed and afterwards assigned to another collection! Each item
  // should NEVER be part of more than one collection!!!


  [DebuggerDisplay("Count = {Count}")]
  public abstract class CoreBaseCollection<ItemType> : CoreBaseObject, ICoreBaseCollection
      where ItemType : ICoreBaseObject
  {

    /// <summary>
    /// Items are kept in insertion order, so an item's index shifts down by one whenever an earlier
    /// item is removed.
    /// </summary>
    private List<ItemType> collection = new List<ItemType>(); // collection of all items


    protected CoreBaseCollection(ICoreBaseObject parent, int type)
      : base(parent, type)
    { }




    // finds the item with a certain index
    public ItemType Item(int index)
    {
      // The lock only guards this read; an index taken from Count before the call can already be
      // out of range, and List throws ArgumentOutOfRangeException then.
      lock (CriticalSection)
      {
        return collection[index];
      }
    }

    // alternative notation
    [IndexerName("Element")]
    public ItemType this[int index]
    {
      get
      {
        lock (CriticalSection)
        {
          return collection[index];
        }
      }
    }




    // removes the item from collection with a certain index
    public void Remove(int index)
    {
      lock (CriticalSection)
      {
        // Removing only drops the reference; the removed item keeps its Parent and cached root.
        collection.RemoveAt(index);
      }
    }


    // removes all items from the collection
    public void RemoveAll()
    {
      lock (CriticalSection)
      {
        collection.Clear();
      }
    }


    // removes the item from collection
    public void RemoveObject(ItemType item)
    {
      lock (CriticalSection)
      {
        // Removes only the first matching entry; an item with no match is ignored without error.
        collection.Remove(item);
      }
    }


    // adds a reference of an item to the collection
    public void AddReference(ItemType item)
    {
      lock (CriticalSection)
      {
        // add item to table
        collection.Add(item);
      }
    }


    // adds the item to the collection
    public void Add(ItemType item)
    {
      lock (CriticalSection)
      {
        // The lock is taken again inside AddReference; C# locks are re-entrant on the same thread,
        // so this nesting is allowed.
        AddReference(item);

        // inform item about new parent
        ((ICoreBaseObjectInternal)item).Parent = Parent;
      }
    }




    // returns the number of objects in the collection
    public int Count
    {
      get
      {
        lock (CriticalSection)
        {
          return collection.Count;
        }
      }
    }




    // gets enumerator of collection
    public IEnumerator GetEnumerator()
    {
      // The enumerator is returned after the lock is released, so adding or removing items while
      // it is in use makes the next MoveNext throw InvalidOperationException.
      lock (CriticalSection)
      {
        // return enumerator
        return collection.GetEnumerator();
      }
    }

  }
}
