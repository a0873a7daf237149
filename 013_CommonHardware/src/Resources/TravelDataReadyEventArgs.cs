/*
 * Event arguments pairing a travel id with its raw data bytes. The array is stored by reference,
 * not copied, so a handler that changes it changes the data every other handler sees.
 */
using System;

namespace Common.Hardware.Resources
{
    public class TravelDataReadyEventArgs : EventArgs
    {
        #region Constructors  

        public TravelDataReadyEventArgs(int travelId, byte[] travelData)
        {
            TravelId = travelId;
            TravelData = travelData;
        }
        #endregion Constructors

        #region Methods

        #region Properties

        public int TravelId { get; private set; }

        public byte[] TravelData { get; private set; }

        #endregion Properties

        #endregion Methods
    }
}
