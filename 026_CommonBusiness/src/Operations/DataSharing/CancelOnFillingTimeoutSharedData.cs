/*
 * Holds one settable channel number that the constructor sets to zero, read and written through
 * ICancelOnFillingTimeoutSharedData.
 */
using Common.Business.Interfaces.DataSharing;

namespace Common.Business.Operations.DataSharing
{
    public class CancelOnFillingTimeoutSharedData : ICancelOnFillingTimeoutSharedData
    {

        public CancelOnFillingTimeoutSharedData()
        {
            ChannelNumber = 0;
        }


        public int ChannelNumber { get; set; }
    }
}
