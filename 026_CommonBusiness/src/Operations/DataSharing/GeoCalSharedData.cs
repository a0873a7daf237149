/*
 * Shared state holding two flags, whether the input path is valid and whether data was saved in
 * the database; both start as false.
 */
using Common.Business.Interfaces.DataSharing;

namespace Common.Business.Operations.DataSharing
{
    public class GeoCalSharedData : IGeoCalSharedData
    {
        public GeoCalSharedData()
        {
            InputPathValid = false;
            DataSavedInDb = false;
        }

        public bool InputPathValid { get; set; }

        public bool DataSavedInDb { get; set; }
    }
}
