using System;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace torneTec.HostCoreServer
{
  //-------------------------------------------------------------------------------------

  // generic collection class providing common functionality for all derived collections of named objects

  // The collection actually holds reference to its items.
  // An item should not get removed and afterwards assigned to another collection! Each item
  // should NEVER be part of more than one collection!!!


  [DebuggerDisplay("Count = {Count}")]
  public abstract class CoreNamedBaseCollection<ItemType> : CoreBaseObject, ICoreNamedBaseCollection
      where ItemType : ICoreNamedBaseObject
  {
    /// <summary>
    /// Keys are item names taken at insert time, so renaming an item afterwards leaves it under its
    /// old key.
    /// </summary>
    private Dictionary<string, ItemType> collection = new Dictionary<string, ItemType>(); // dictionary of all items
    


    protected CoreNamedBaseCollection(ICoreBaseObject parent, int type)
      : base(parent, type)
    { }


    

    /// <summary>
    /// Walks the dictionary's values index steps; the order follows Dictionary internals, not
    /// insertion order once items have been removed.
    /// </summary>
    IEnumerator<ItemType> Find(int index)
    {      
      // find item in collection
      IEnumerator<ItemType> ppItem = collection.Values.GetEnumerator();

      // Ensure that the enumerator is positioned before the first element of the collection.
      ppItem.Reset();

      // MoveNext runs index + 1 times; index 2 gives three moves and lands on the third value. A
      // negative index counts down past zero, running until the enumerator is exhausted.
      do
      {
        if (!ppItem.MoveNext())
          break;
      }
      while (index-- != 0);

      // Past the end, Current holds the default value rather than throwing.
      return ppItem;
    }



    // finds the item with the name specified by a string or by an index
    public ItemType Item(object index)
    {
      lock (CriticalSection)
      {
        // find object by name
        if (index is string)
        {
          // An unknown name throws KeyNotFoundException.
          return collection[(string)index];
        }
        
        // find object by index
        else if (index is int)
        {
          return Find((int)index).Current;
        }

        else
        {
          // Only string and int are accepted; other key types, including long, throw.
          throw new ArgumentOutOfRangeException();
        }
      }
    }


    // alternative notation
    [IndexerName("Element")]
    public ItemType this[String name]
    {
      get
      {
        lock (CriticalSection)
        {
          return collection[name];
        }
      }
    }


    // removes the item from collection with a certain name or a certain index
    public void Remove(object index)
    {
      lock (CriticalSection)
      {
        if (index is string)
        {
          // The casts pick the string and int overloads; without them this method would call
          // itself endlessly.
          Remove((string)index);
        }
        else if (index is int)
        {
          Remove((int)index);
        }
        else
        {
          throw new ArgumentOutOfRangeException();
        }
      }
    }


    // removes the item from collection with a certain name
    public void Remove(string index)
    {
      lock (CriticalSection)
      {                
        // An unknown name is ignored without error.
        collection.Remove(index);        
      }
    }


    // removes the item from collection with a certain index
    public void Remove(int index)
    {      
      lock (CriticalSection)
      {
        IEnumerator<ItemType> pItem = Find(index);        
        // Removes the found item under the key it was stored with.
        RemoveObject(pItem.Current);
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
        string index = item.Name;
        // Uses the key the item was stored under; falls back to its current name.
        foreach (KeyValuePair<string, ItemType> entry in collection)
        {
          if (object.ReferenceEquals(entry.Value, item))
          {
            index = entry.Key;
            break;
          }
        }
        collection.Remove(index);        
      }
    }


    // adds a reference of an item to the collection
    public void AddReference(ItemType item)
    {
      lock (CriticalSection)
      {
        string key = item.Name;
        // Throws ArgumentException on a duplicate name and ArgumentNullException on a null name,
        // before the parent is set in Add.
        collection.Add(key, item);
      }
    }


    // adds the item to the collection
    public void Add(ItemType item)
    {
      lock (CriticalSection)
      {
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
      lock (CriticalSection)
      {
        // return enumerator
        return collection.Values.GetEnumerator();
      }
    }




    // function for browsing the collection
    public object Names
    {
      get
      {
        lock (CriticalSection)
        {
          // Count takes the same lock again, which is re-entrant here.
          string[] names = new string[Count];
          collection.Keys.CopyTo(names, 0);
            
          // return array with item names
          return names;
        }
      }
    }




    // returns whether an object with a certain name is available
    public int IsAvailable(string name)
    {
      lock (CriticalSection)
      {
        // Answers with GlobalConstants values rather than a bool.
        return collection.ContainsKey(name) ? (int)GlobalConstants.ObjectAvailable.oaYes : 
          (int)GlobalConstants.ObjectAvailable.oaNo;
      }
    }
  }
}
