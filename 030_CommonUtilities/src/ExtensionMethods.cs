/*
 * Small float helpers: an inclusive range test and a median over any sequence.
 */
namespace Common.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class ExtensionMethods
    {
        public static bool InRange(this float num, float min, float max)
        {
            // Inclusive at both ends; a NaN num fails both comparisons and returns false.
            return num >= min && num <= max;
        }

        public static float Median(this IEnumerable<float> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (source.Count() == 0)
            {
                throw new InvalidOperationException("Cannot compute median for an empty set.");
            }

            // The query is deferred, so each later Count and ElementAt re-sorts the source.
            var sortedList = from number in source
                             orderby number
                             select number;

            // With 4 items this is 2, and the median averages sorted items 2 and 1; with 5 items,
            // item 2 is the middle.
            int itemIndex = sortedList.Count() / 2;

            if (sortedList.Count() % 2 == 0)
            {
                // Even number of items.
                return (sortedList.ElementAt(itemIndex) + sortedList.ElementAt(itemIndex - 1)) / 2;
            }

            // Odd number of items.
            return sortedList.ElementAt(itemIndex);
        }
    }
}
