/*
 * Describes a list whose changes can be watched through INotifyCollectionChanged, and which also
 * exposes its backing List.
 */
using System.Collections.Specialized;

namespace Common.Utilities.Interfaces;

public interface IObservableList<T> : IEnumerable<T>, INotifyCollectionChanged
{
    void Add(T item);

    bool Remove(T item);

    void InsertAt(int index, T item);

    void Clear();

    List<T> List { get; set; }
}
