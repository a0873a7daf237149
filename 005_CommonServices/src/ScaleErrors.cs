namespace Common.Services
{
    /// <summary>
    /// Scale status codes numbered 0 to 11 in declaration order; NoError (0), None (4) and
    /// ScaleError_OK (8) are separate values.
    /// </summary>
    public enum ScaleErrors
    {
        NoError,
        ConnectivityError,
        StabilizationError,
        CannotCalibrate,
        None,
        NotConnectedToScale,
        NotReadingData,
        OutOfRange,
        ScaleError_OK,
        TareError,
        Threshold1,
        Threshold2
    }
}
