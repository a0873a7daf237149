using System;
using System.Collections.Generic;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>The batch of items that a <see cref="DataQueue{T}"/> hands to its consumer, oldest first.</summary>
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(IEnumerable<T> data)
        {
            Data = data;
        }

        public IEnumerable<T> Data { get; }
    }
}
