using System;
using System.Collections.Generic;
using System.Linq;

namespace Jaldetia.Devices
{
    /// <summary>
    /// Keeps at most the number of strings given to the constructor, oldest first. Once full, each
    /// add drops the oldest item, so a buffer of 3 holding a, b, c becomes b, c, d after d is
    /// added.
    /// </summary>
    public class CircularStringBuffer : ICircularStringBuffer
    {
        private readonly int _maxNumberOfItems;
        private readonly IList<string> _strings;

        /// <summary>
        /// Create a CircularBuffer with the specified number of items.
        /// </summary>
        /// <param name="numberOfItems">number of items the circular buffer should store</param>
        /// <exception cref="ArgumentOutOfRangeException">if numberOfItems is less than or equal to zero</exception>
        public CircularStringBuffer(int numberOfItems)
        {
            if (numberOfItems <= 0) throw new ArgumentOutOfRangeException("numberOfItems");
            _strings = new List<string>();
            _maxNumberOfItems = numberOfItems;
        }

        /// <summary>
        /// Returns the number of items in the buffer
        /// </summary>
        public int NumberOfItems => _strings.Count;

        /// <summary>
        /// Returns an <see cref="IList{String}"/> of all of the items in the buffer
        /// </summary>
        /// <returns></returns>
        public IList<string> GetItems()
        {
            // Hands back the live list rather than a copy, so changes by the caller go straight
            // into the buffer and can push it past its limit.
            return _strings;
        }

        /// <summary>
        /// Return a range of items.
        /// </summary>
        /// <param name="index">index of the first item</param>
        /// <param name="count">number of items to return</param>
        /// <returns></returns>
        public IList<string> GetRange(int index, int count)
        {
            // Works on a copy, so the result does not follow later adds. An index or count outside
            // the buffer throws ArgumentOutOfRangeException.
            return _strings.ToList().GetRange(index, count);
        }

        /// <summary>
        /// Get the last n items that have been added to the buffer
        /// </summary>
        /// <param name="n">the number of items to get</param>
        /// <returns>and <see cref="IList{String}"/> of <see cref="string"/></returns>
        public IList<string> GetLastNItems(int n)
        {
            // The copy is reversed so the newest item comes first. With a, b, c stored, asking for
            // 2 gives c, b.
            var range = _strings.ToList();
            range.Reverse();

            // A request larger than the buffer is cut down to what is held. A negative n still
            // throws from GetRange.
            var numberOfItems = n > range.Count ? range.Count : n;
            return range.GetRange(0, numberOfItems);
        }

        /// <summary>
        /// Add a string to the circular buffer
        /// </summary>
        /// <param name="item">string you want to add to the buffer</param>
        public void AddItem(string item)
        {
            // Removing at index 0 shifts every remaining item, so each add on a full buffer costs
            // time in proportion to its size.
            if (_strings.Count >= _maxNumberOfItems)
                _strings.RemoveAt(0);

            _strings.Add(item);
        }
    }
}
