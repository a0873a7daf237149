/*
 * One settable flag, IsUpdateTypeBegin, for primitives that save MRW status snapshots.
 */
using Common.Services;

namespace Common.Business.Interfaces.Operations
{
    public interface ISaveMrwStatusSnapShot
    {
        #region //VariableAttributes
        public bool IsUpdateTypeBegin { get; set; }
        #endregion //VariableAttributes
    }
}
