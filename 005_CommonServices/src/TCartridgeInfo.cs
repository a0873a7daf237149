/*
 * Immutable value-type description of one cartridge: its index, state, material, current and
 * nominal weights, expiry, batch, serial and title, all fixed by the single constructor.
 */
namespace Common.Services
{
    public struct TCartridgeInfo
    {
        /// <summary>
        /// Get-only, so in default(TCartridgeInfo) the ints are zero and the strings are null.
        /// </summary>
        public int CartridgeIndex { get; }
        public string State { get; }
        public string MaterialName { get; }
        /// <summary>
        /// Weights are plain ints with no unit or range check, and nothing keeps CurrentWeight at
        /// or below NominalWeight.
        /// </summary>
        public int CurrentWeight { get; }
        public int NominalWeight { get; }
        /// <summary>
        /// The expiration date is kept as text, so no date parsing or comparison happens here.
        /// </summary>
        public string ExpirationDate { get; }
        public string BatchNumber { get; }
        public string SerialNumber { get; }
        public string CartridgeTitle { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cartridgeIndex"></param>
        /// <param name="state"></param>
        /// <param name="materialName"></param>
        /// <param name="currentWeight"></param>
        /// <param name="nominalWeight"></param>
        /// <param name="expirationDate"></param>
        /// <param name="batchNumber"></param>
        /// <param name="serialNumber"></param>
        /// <param name="cartridgeTitle"></param>
        public TCartridgeInfo(int cartridgeIndex,
                              string state, 
                              string materialName, 
                              int currentWeight, 
                              int nominalWeight, 
                              string expirationDate, 
                              string batchNumber, 
                              string serialNumber,
                              string cartridgeTitle)
        {
            // Every property is get-only, so this constructor is the only place any value is set.
            this.CartridgeIndex = cartridgeIndex;
            this.State = state;
            this.MaterialName = materialName;
            this.CurrentWeight = currentWeight;
            this.NominalWeight = nominalWeight;
            this.ExpirationDate = expirationDate;
            this.BatchNumber = batchNumber;
            this.SerialNumber = serialNumber;
            this.CartridgeTitle = cartridgeTitle;
        }
    }
}
