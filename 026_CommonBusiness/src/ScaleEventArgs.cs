using System;

namespace Common.Business
{
    /// <summary>
    /// Reports a change in the scale's connection; true means connected.
    /// </summary>
    public class ScaleEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isConnect"></param>
        public ScaleEventArgs(bool isConnect)
        {
            IsConnect = isConnect;
        }

        /// <summary>
        /// Whether the scale is connected.
        /// </summary>
        public bool IsConnect { get; private set; }

    }
}
