namespace Common.Data.Enums
{
    /// <summary>
    /// Result of a file upload to the job manager.
    /// </summary>
    public enum eUploadFileError
    {
        NoError,
        GeneralError,
        InsufficientSpace,
        MetadataFileMissing,
        MetadataInvalidVersion,
        MetadataInvalidPrinter,
        BadRequstParameters
    }
}
