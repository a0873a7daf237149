/*
 * Subdivides counters: 0 to 5 name channels, 6 to 8 the three printheads, and -1 and -2 mark none
 * and unknown.
 */
namespace Common.Services
{
    /// <summary>
    /// Represents Counter Sub category
    /// </summary>
    public enum CountersSubCategory
    {
        Unknown = -2,
        None = -1,
        Channel0 = 0,
        Channel1 = 1,
        Channel2 = 2,
        Channel3 = 3,
        Channel4 = 4,
        Channel5 = 5,
        /// <summary>
        /// Printhead values continue after the channels, so head n is 6 + n.
        /// </summary>
        PrintHeadFirst = 6,
        PrintHeadSecond = 7,
        PrintHeadThird = 8
    }
}
