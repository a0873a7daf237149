namespace Common.Business.Interfaces.DataSharing
{
    /// <summary>
    /// Interface of the shared properties passed between the *GeoCal* operations.
    /// </summary>
    public interface IGeoCalSharedData
    {
        /// <summary>
        /// Indicates whether the selected path is valid or not.
        /// </summary>
        bool InputPathValid { get; set; }

        /// <summary>
        /// Indicates whether the GeoCal data is saved in Database Successfully or not.
        /// </summary>
        bool DataSavedInDb { get; set; }
    }
}
