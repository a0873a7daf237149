/*
 * Pairs a cartridge index, fixed at construction, with load-cell calibration wizard data that
 * starts null and is assigned later through its setter.
 */
using Jaldetia.Common.Utilities.MVVM;

using Common.Services.Interfaces;
using Common.Utilities;

namespace Common.Business.Models
{
    public class CartridgeLoadCellCalibWizardData : ModelBase, ICartridgeLoadCellCalibWizardData
    {
        #region Constructor(s)
        public CartridgeLoadCellCalibWizardData(int cartridge)
        {
            Cartridge = cartridge;
            LoadCellCalibWizardData = null;
        }
        #endregion

        #region Public Members
        public int Cartridge { get; }
        public ILoadCellCalibWizardData LoadCellCalibWizardData { get; set; }
        #endregion
    }
}
