using System;
using Common.Business.Interfaces.Models;

namespace Common.Business
{
    /// <summary>
    /// Raised when a cartridge changes, carrying the material now loaded.
    /// </summary>
    public class CartridgeChangedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// get or set Material
        /// </summary>
        public IMaterial Material { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="material"></param>
        public CartridgeChangedEventArgs(IMaterial material)
        {
            // Stored as passed; a null material reaches subscribers unchanged.
            Material = material;
        }

        #endregion
    }
}
