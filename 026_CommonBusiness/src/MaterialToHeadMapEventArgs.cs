using System;

namespace Common.Business
{
    /// <summary>
    /// MaterialToHeadMapEventArgs
    /// </summary>
    public class MaterialToHeadMapEventArgs : EventArgs
    {
        /// <summary>
        /// Material to head map.
        /// </summary>
        public int[] MaterialToHeadMap { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MaterialToHeadMapEventArgs(int[] materialToHeadMap)
        {
            // The caller's array is kept by reference, not copied, so later changes by the caller
            // are visible to subscribers.
            MaterialToHeadMap = materialToHeadMap;
        }
    }
}
