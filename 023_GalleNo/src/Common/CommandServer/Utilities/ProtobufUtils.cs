using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;

namespace Common.CommandServer.Utilities
{
    /// <summary>
    /// Fills repeated protobuf fields, which refuse null, from values that may be null.
    /// </summary>
    public static class ProtobufUtils
    {
        /// <summary>
        /// Adds the item unless it is null.
        /// </summary>
        public static void SafeAdd<T>(RepeatedField<T> field, T item)
        {
            if (item != null)
                field.Add(item);
        }

        /// <summary>
        /// Adds the items that are not null; a null list adds nothing.
        /// </summary>
        public static void SafeAdd<T>(RepeatedField<T> field, IEnumerable<T> items)
        {
            if (items != null)
                field.Add(items.Where(item => item != null));
        }

        /// <summary>
        /// Adds each item converted, in order; a null list adds nothing.
        /// </summary>
        public static void ConvertAll<TSource, T>(RepeatedField<T> field, IEnumerable<TSource> items, Func<TSource, T> convert)
        {
            if (items != null)
                field.Add(items.Select(convert));
        }
    }
}
