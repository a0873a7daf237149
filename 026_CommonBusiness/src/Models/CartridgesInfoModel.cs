/*
 * An immutable snapshot of a waste tank level and an array of cartridge infos. The constructor
 * rejects a null array but keeps the given array reference, so later changes to its elements show
 * through.
 */
using System;

using Jaldetia.Common.Utilities.MVVM;

using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class CartridgesInfoModel : ModelBase, ICartridgesInfo
    {
        #region Constructor(s)
        public CartridgesInfoModel(int wasteTankLevel, ICartridgeInfo[] cartridges)
        {
            if (cartridges == null) throw new ArgumentNullException(nameof(cartridges));

            WasteTankLevel = wasteTankLevel;
            Cartridges = cartridges;
        }
        #endregion

        #region Public Members
        public int WasteTankLevel { get; }
        public ICartridgeInfo[] Cartridges { get; }
        #endregion
    }
}
