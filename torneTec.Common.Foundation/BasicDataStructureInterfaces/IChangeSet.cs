using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>
    /// A set that can be changed; changes between BeginTransaction and EndTransaction are reported
    /// in one Changed event at the end.
    /// </summary>
    public interface IChangeSet<T> : IReadSet<T>
    {
        void Add(T t);

        void Add(IEnumerable<T> eN);

        bool Remove(T t);

        void Remove(IEnumerable<T> eN);

        void Clear();

        void BeginTransaction(bool b);

        void EndTransaction();
    }
}
