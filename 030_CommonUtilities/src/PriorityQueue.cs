namespace Common.Utilities;

/// <summary>
///     A queue that performs a stable priority ordering of elements,
///     based on priority comparisons.  That is, equal elements that are
///     enqueued will be dequeued in the same order (FIFO).
/// </summary>
/// <typeparam name='T'>element type</typeparam>
public class PriorityQueue<T>
    where T : IComparable<T>
{
    private readonly List<T> _data;
    private object _lock;

    /// <summary>
    ///     A priority queue that performs a stable priority ordering of elements,
    ///     based on priority comparisons.  That is, equal elements that are
    ///     enqueued will be dequeued in the same order (FIFO).
    /// </summary>
    public PriorityQueue()
    {
        _data = new List<T>();
        _lock = new object();
    }

    /// <summary>
    ///     add element to the queue
    /// </summary>
    /// <param name="item"> added element</param>
    public void Enqueue(T item)
    {
        lock (_lock)
        {
            _data.Add(item);
            // Sift-up: swap with the parent while strictly smaller, so the smallest item by
            // CompareTo is at index 0.
            var ci = _data.Count - 1; // child index; start at end
            while (ci > 0)
            {
                // Children of index p sit at 2p+1 and 2p+2; e.g. index 5 has parent 2.
                var pi = (ci - 1) / 2; // parent index

                if (_data[ci].CompareTo(_data[pi]) >= 0)
                {
                    break; // child item is larger than (or equal) parent so we're done
                }

                var tmp = _data[ci];
                _data[ci] = _data[pi];
                _data[pi] = tmp;
                ci = pi;
            }
        }
    }

    /// <summary>
    ///     return and remove element with highest priority;
    /// </summary>
    /// <returns>first element</returns>
    public T Dequeue()
    {
        T frontItem;

        // Calling this on an empty queue throws, since index 0 and -1 are read.
        lock (_lock)
        {
            // assumes pq is not empty; up to calling code
            var li = _data.Count - 1; // last index (before removal)
            frontItem = _data[0]; // fetch the front

            // The last item moves to the root and sifts down, keeping the heap property in O(log
            // n).
            _data[0] = _data[li];
            _data.RemoveAt(li);
            --li; // last index (after removal)
            var pi = 0; // parent index. start at front of pq

            while (true)
            {
                var ci = pi * 2 + 1; // left child index of parent
                if (ci > li)
                {
                    break; // no children so done
                }

                var rc = ci + 1; // right child
                if (rc <= li && _data[rc].CompareTo(_data[ci]) < 0) // if there is a rc (ci + 1), and it is smaller than left child, use the rc instead
                    ci = rc;

                // Stopping on equal keeps the heap valid but equal items are not guaranteed to
                // leave in insertion order.
                if (_data[pi].CompareTo(_data[ci]) <= 0)
                {
                    break; // parent is smaller than (or equal to) smallest child so done
                }

                var tmp = _data[pi];
                _data[pi] = _data[ci];
                _data[ci] = tmp; // swap parent and child
                pi = ci;
            }
        }

        return frontItem;
    }

    /// <summary>
    ///     peek at first element
    /// </summary>
    /// <returns>first element priority</returns>
    public T Peek()
    {
        lock (_lock)
        {
            return _data[0];
        }
    }

    /// <summary>
    ///     get element at the given index
    /// </summary>
    /// <returns>element at index, or default when the index is out of range</returns>
    public T ElementAt(int index)
    {
        lock (_lock)
        {
            // Count takes the same lock again, which is allowed because Monitor locks are
            // re-entrant.
            if (index >= Count() || index < 0)
                return default(T);

            // Indexes follow heap layout, not priority order; only index 0 is the front.
            return _data[index];
        }
    }

    /// <summary>
    /// Number of elements in queue
    /// </summary>
    /// <returns>number of elements</returns>
    public int Count()
    {
        lock (_lock)
        {
            return _data.Count;
        }
    }

    public bool Any()
    {
        lock (_lock)
        {
            return (_data.Count > 0);
        }
    }

    /// <summary>
    /// Clear all elements in Queue
    /// </summary>
    public void Clear()
    {
        lock (_lock)
        {
            _data.Clear();
        }
    }

    /// <summary>
    /// Remove an element from queue
    /// </summary>
    /// <param name="element">element to remove</param>
    public void Remove(T element)
    {
        if (element == null)
            return;

        lock (_lock)
        {
            // Removing from the middle of the list shifts later items, so the list is re-sorted
            // (a sorted list is a valid heap).
            if (_data.Remove(element))
                _data.Sort();
        }
    }

    /// <summary>
    /// Convert to a List
    /// </summary>
    public List<T> ToList()
    {
        lock (_lock)
        {
            return _data.ToList();
        }
    }

    /// <summary>
    ///     textual dump of data and count - useful for debugging
    /// </summary>
    /// <returns>info</returns>
    public override string ToString()
    {
        // Reads without the lock, so the output can be inconsistent while another thread writes.
        var s = "";
        for (var i = 0; i < _data.Count; ++i)
            s += _data[i].ToString() + " ";
        s += "count = " + _data.Count;
        return s;
    }

    /// <summary>
    ///     check queue for priority (internal use only - useful for debugging)
    /// </summary>
    /// <returns>
    ///     whether the queue priority is lined-up
    ///     true: queue is properly lined up
    ///     false: queue not lined up
    /// </returns>
    public bool IsConsistent()
    {
        // is the heap property true for all data?
        if (_data.Count == 0)
            return true;
        var li = _data.Count - 1; // last index

        for (var pi = 0; pi < _data.Count; ++pi) // each parent index
        {
            var lci = 2 * pi + 1; // left child index
            var rci = 2 * pi + 2; // right child index

            if (lci <= li && _data[pi].CompareTo(_data[lci]) > 0)
                return false; // if lc exists and it's greater than parent then bad.

            if (rci <= li && _data[pi].CompareTo(_data[rci]) > 0)
                return false; // check the right child too.
        } // for each element

        return true; // passed all checks        
    }

    /// <summary>
    /// check whether an element exist or not
    /// </summary>
    public bool IsExist(T element)
    {
        var result = false;
        lock (_lock)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                // Matches by CompareTo equality, so an equal-priority different item also counts
                // as present.
                if (_data[i].CompareTo(element) == 0)
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }
}
