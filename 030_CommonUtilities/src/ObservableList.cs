/*
 * Wraps a List<T> and raises INotifyCollectionChanged events for the changes made through its own
 * methods or by replacing the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Common.Utilities.Interfaces;

namespace Common.Utilities
{
    /// <summary>
    /// Raises Add or Remove for single-item changes and Reset when the whole list is replaced or
    /// cleared.
    /// </summary>
    public class ObservableList<T> : IObservableList<T>, IEnumerable<T>, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Changes made directly through the List getter's returned list raise no event.
        /// </summary>
        private List<T> _list = new List<T>();

        public void Add(T item)
        {
            List.Add(item);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item);
        }

        public bool Remove(T item)
        {
            bool result = List.Remove(item);
            if (result)
            {
                OnCollectionChanged(NotifyCollectionChangedAction.Remove, item);
            }

            return result;
        }

        /// <summary>
        /// The Add event carries no index, so listeners do not learn the insert position.
        /// </summary>
        public void InsertAt(int index, T item)
        {
            List.Insert(index, item);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item);
        }

        public void Clear()
        {
            List.Clear();
            OnCollectionChanged();
        }

        /// <summary>
        /// Replacing the list keeps the given reference, not a copy, and signals Reset.
        /// </summary>
        public List<T> List
        {
            get => _list;

            set
            {
                _list = value;
                OnCollectionChanged();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnCollectionChanged()
        {
            // The handler is copied first so an unsubscribe between the null check and the call
            // cannot leave it null.
            var handler = CollectionChanged;
            if (handler is not null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, T item)
        {
            var handler = CollectionChanged;
            if (handler is not null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(action, item));
            }
        }
    }
}
