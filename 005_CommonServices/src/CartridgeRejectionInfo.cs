using System.Collections.Generic;
using System.Linq;

using Common.Services.Interfaces;

namespace Common.Services
{
    /// <summary>
    /// This class implements the CartridgeRejectionInfo.
    /// It stores not just a bool state for rejection, but the cause, so you can account for
    /// multiple.
    /// </summary>
    public class CartridgeRejectionInfo
    {
        /// <summary>
        /// Each cartridge keeps a combined set of cause flags, so several causes can be active at
        /// once.
        /// </summary>
        private Dictionary<CartridgeIndex, CartridgeRejectionCause> _rejectionData;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CartridgeRejectionInfo()
        {
            _rejectionData = new Dictionary<CartridgeIndex, CartridgeRejectionCause>();
        }

        /// <summary>
        /// Add a value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="flagValue"></param>
        /// <returns></returns>
        public CartridgeRejectionCause Set(CartridgeIndex key, CartridgeRejectionCause flagValue)
        {
            if (_rejectionData.TryGetValue(key, out CartridgeRejectionCause value))
            {
                _rejectionData[key] = value | flagValue;
                return value | flagValue;
            }
            else
            {
                _rejectionData.Add(key, flagValue);
                return flagValue;
            }
        }

        /// <summary>
        /// Clear a value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="flagValue"></param>
        /// <returns></returns>
        public CartridgeRejectionCause Clear(CartridgeIndex key, CartridgeRejectionCause flagValue)
        {
            if (_rejectionData.TryGetValue(key, out CartridgeRejectionCause value))
            {
                _rejectionData[key] = value & ~flagValue;
                return value & ~flagValue;
            }
            else
            {
                _rejectionData.Add(key, CartridgeRejectionCause.None);
                return CartridgeRejectionCause.None;
            }
        }

        /// <summary>
        /// ThinOut
        /// </summary>
        /// <param name="priorities"></param>
        public void ThinOut(CartridgeRejectionCause[] priorities=null)
        {
            // Iterates over a copy because entries are removed or replaced during the loop.
            foreach (var kvp in _rejectionData.ToArray())
            {
                // A removed entry falls through to the priority loop; None & pri is always None,
                // so it is never written back.
                if (kvp.Value == CartridgeRejectionCause.None) _rejectionData.Remove(kvp.Key);
                if (priorities == null) continue;
                foreach (var pri in priorities)
                {
                    // An entry whose causes match no priority keeps every flag.
                    var val = kvp.Value & pri;
                    if (val != CartridgeRejectionCause.None)
                    {
                        _rejectionData[kvp.Key] = val;
                        break;
                    } 
                }
            }
        }

        /// <summary>
        /// Gets the list
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<CartridgeIndex, CartridgeRejectionCause>[] GetList()
        {
            // Returns a copy, so callers cannot change the stored causes.
            return _rejectionData.ToArray();
        }
    }
}
