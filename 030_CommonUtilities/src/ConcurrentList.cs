/*
 * Wraps a List<TValue> so that every member except Count takes one private lock around its single
 * operation on the inner list. The indexer also accepts negative positions that count back from
 * the end. Enumeration is the exception: the caller must already hold Lock and keep holding it for
 * the whole loop. Check-then-act sequences over several calls need the same outer lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Common.Utilities
{
    public class ConcurrentList<TValue> : IList<TValue>
    {
        /// <summary>
        /// The single monitor shared by every guarded member, also exposed through Lock so callers
        /// can hold it across several calls.
        /// </summary>
        private readonly object _lock = new();

        private readonly List<TValue> _list = new();

        public TValue this[int index]
        {
            get
            {
                lock (_lock)
                {
                    // A negative index counts from the end: with 5 items, -1 becomes 4, while -6
                    // becomes -1 and the inner list throws ArgumentOutOfRangeException.
                    if (index < 0)
                    {
                        index = Count + index;
                    }

                    return _list[index];
                }
            }
            set
            {
                lock (_lock)
                {
                    if (index < 0)
                    {
                        index = Count + index;
                    }

                    _list[index] = value;
                }
            }
        }

        public void Sort()
        {
            lock (_lock)
            {
                _list.Sort();
            }
        }

        public int Count => _list.Count;

        /// <summary>
        /// Forwards to the inner List, which reports a writable collection.
        /// </summary>
        bool ICollection<TValue>.IsReadOnly => ((ICollection<TValue>)_list).IsReadOnly;

        public void Add(TValue item)
        {
            lock (_lock)
            {
                _list.Add(item);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _list.Clear();
            }
        }

        public bool Contains(TValue item)
        {
            lock (_lock)
            {
                return _list.Contains(item);
            }
        }

        public bool Exists(Predicate<TValue> match)
        {
            lock (_lock)
            {
                return _list.Exists(match);
            }
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            lock (_lock)
            {
                _list.CopyTo(array, arrayIndex);
            }
        }

        public int IndexOf(TValue item)
        {
            lock (_lock)
            {
                return _list.IndexOf(item);
            }
        }

        /// <summary>
        /// Unlike the indexer, Insert and RemoveAt pass a negative index straight to the inner
        /// list, which rejects it.
        /// </summary>
        public void Insert(int index, TValue item)
        {
            lock (_lock)
            {
                _list.Insert(index, item);
            }
        }

        public bool Remove(TValue item)
        {
            lock (_lock)
            {
                return _list.Remove(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (_lock)
            {
                _list.RemoveAt(index);
            }
        }
        
        // because IEnumerator can only be gotten from inside the lock but the
        // lock will unlock before the caller of GetEnumerator actually starts
        // enumerating, requires that the lock is taken before calling 
        // GetEnumerator and require that the IEnumerator is used from inside
        // the same lock (E.g. foreach loop)
        public IEnumerator<TValue> GetEnumerator()
        {
            // IsEntered is true only when the calling thread holds the monitor; the lock below
            // then just nests, since Monitor locks are re-entrant.
            if (!Monitor.IsEntered(_lock))
                throw new InvalidOperationException("Concurrent list must be locked before getting an enumerator");
            lock (_lock)
            {
                // The enumerator reads the live inner list, so changing the list before the loop
                // ends makes its next MoveNext throw.
                return _list.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public TValue[] ToArray()
        {
            lock (_lock)
            {
                return _list.ToArray();
            }
        }

        /// <summary>
        /// Each array element removes one first occurrence, so duplicates in the array remove that
        /// many matches, and absent items are ignored.
        /// </summary>
        public void RemoveMany(TValue[] array)
        {
            lock (_lock)
            {
                foreach (TValue v in array)
                {
                    _list.Remove(v);
                }
            }
        }

        /// <summary>
        /// Take this with lock (list.Lock) around a foreach or any multi-step sequence.
        /// </summary>
        public object Lock => _lock;
    }
}
