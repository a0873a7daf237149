using System.Collections;
using System.Collections.Concurrent;

namespace Common.Utilities;

/// <summary>
/// A concurrent queue whose consumers can block in WaitDequeue until an item arrives or Clear
/// releases them.
/// </summary>
public class WaitQueue<T> : IProducerConsumerCollection<T>
{
    private ConcurrentQueue<T> _queue;
    AutoResetEvent _justEnqueued = new AutoResetEvent(false);
    AutoResetEvent _justCleared = new AutoResetEvent(false);
    int _waiters;             //threads blocked in WaitDequeue
    int _pendingClearWakes;   //waiters still to be released by the last Clear
    int _clearCount;

    public WaitQueue()
    {
        _queue = new();
    }

    public WaitQueue(IEnumerable<T> collection)
    {
        _queue = new(collection);
    }

    public int Count => _queue.Count;

    public bool IsEmpty => _queue.IsEmpty;

    public bool IsSynchronized => ((ICollection)_queue).IsSynchronized;

    public object SyncRoot => ((ICollection)_queue).SyncRoot;

    public void Clear()
    {
        lock (this)
        {
            _queue.Clear();
            _justEnqueued.Reset();
            // Each waiter released by _justCleared passes the signal on until all threads waiting at this point are released.
            _clearCount++;
            _pendingClearWakes = _waiters;
            _justCleared.Set();  //signal threads waiting for queue
            if (_pendingClearWakes == 0)
                _justCleared.Reset();
        }
    }

    public void CopyTo(T[] array, int index) => _queue.CopyTo(array, index);

    public void CopyTo(Array array, int index) => ((ICollection)_queue).CopyTo(array, index);

    //Add item to queue
    public void Enqueue(T item)
    {
        lock (this)
        {
            _queue.Enqueue(item);
            // An auto-reset event wakes one waiter per Set; several quick enqueues can collapse
            // into one signal, so a waiter that dequeues passes it on while items remain.
            _justEnqueued.Set();  //signal threads waiting for queue
        }
    }

    public IEnumerator<T> GetEnumerator() => _queue.GetEnumerator();

    public T[] ToArray() => _queue.ToArray();

    /// <summary>
    /// TryAdd and the Try* members bypass the events, so items added by TryAdd do not wake waiters.
    /// </summary>
    public bool TryAdd(T item) => ((IProducerConsumerCollection<T>)_queue).TryAdd(item);

    public bool TryDequeue([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out T result) => _queue.TryDequeue(out result);
    
    public bool TryPeek([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out T result) => _queue.TryPeek(out result);
    
    public bool TryTake([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out T item) => ((IProducerConsumerCollection<T>)_queue).TryTake(out item);

    IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)_queue).GetEnumerator();

    //wait for new item in queue
    public bool WaitDequeue(out T item)
    {
        WaitHandle[] handles = {
                _justCleared, _justEnqueued    //order is important as WaitAny reports the lowest signaled index first
        };

        bool output;
        for (; ; )
        {
            int clearCount;
            lock (this)
            {
                //try to get item from queue
                if (_queue.TryDequeue(out item))
                {
                    if (!_queue.IsEmpty)
                        _justEnqueued.Set();   //pass the signal on for the items still queued
                    output = true;
                    break;
                }
                clearCount = _clearCount;
                _waiters++;
            }

            //wait on signal events
            int signaled = WaitHandle.WaitAny(handles);   //check justCleared first
            lock (this)
            {
                _waiters--;
                if (clearCount != _clearCount)   //Clear ran while this thread was waiting
                {
                    _pendingClearWakes--;
                    if (signaled == 0 && _pendingClearWakes > 0)
                        _justCleared.Set();   //pass the clear signal on to the next waiter
                    else if (signaled != 0 && _pendingClearWakes == 0)
                        _justCleared.Reset();
                    if (signaled != 0 && !_queue.IsEmpty)
                        _justEnqueued.Set();   //pass the unused item signal on
                    output = false;
                    break;
                }
                if (signaled == 0 && _pendingClearWakes > 0)
                    _justCleared.Set();   //signal belongs to a thread waiting before the last Clear
            }
        }
        return output;
    }
}
