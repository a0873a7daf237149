using Common.Business.DataShares;
using Common.Business.Interfaces.Managers;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Pair of print id and best voltage
    /// </summary>
    internal struct VolIndexPair
    {
        #region Fields

        /// <summary>
        /// Primitive printId
        /// </summary>
        public int PrintId;

        /// <summary>
        /// Primitive best voltage
        /// </summary>
        public float BestVoltage;

        #endregion
    }
}
