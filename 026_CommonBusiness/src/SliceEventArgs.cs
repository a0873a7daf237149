using System;

namespace Common.Business
{
    /// <summary>
    /// Contains information about a sliced image.
    /// </summary>
    public class SliceEventArgs : EventArgs
    {
        /// <summary>
        /// Returns the sliced image with relevant metadata.
        /// </summary>
        public Slice Slice { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="slice">The slice.</param>
        public SliceEventArgs(Slice slice)
        {
            // Slice is a struct, so its fields are copied, but Data still refers to the same byte
            // array as the caller's.
            Slice = slice;
        }
    }
}
