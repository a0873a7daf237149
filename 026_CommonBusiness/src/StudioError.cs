/*
 * Studio error codes; every one is negative except NoErrorErrorId at 0.
 */
namespace Common.Business
{
    /// <summary>
    /// Enumeration of Studio errors
    /// </summary>
    public enum StudioError
    {
        NoErrorErrorId = 0,
        HostResponseErrorId = -10001,
        PrintAbortedByUserErrorId = -10009,
        HostTcpErrorErrorId = -10010,
        FatalErrorErrorId = -10062,
        CantPrintFromThisStateErrorId = -10188,
        TimeoutWaitingEndOfModelErrorId = -10195,
        ParamIllegalValueErrorId = -10200,
        HaspLicenseNotValidErrorId = -10201,
        /// <summary>
        /// The names from here on alias the codes above, so PrintJobCompleteFail and InternalError
        /// are both -10062 and StudioRestart is -10188; ToString on a shared value may return any
        /// of its names.
        /// </summary>
        NoError = NoErrorErrorId,
        PrintJobCompleteSuccess = NoErrorErrorId,
        PrintJobCompleteFail = FatalErrorErrorId,
        InternalError = FatalErrorErrorId,
        StopPrintCodeErrorId = PrintAbortedByUserErrorId,
        InvalidPrintJobData = ParamIllegalValueErrorId,
        UnlicensedModelType = HaspLicenseNotValidErrorId,
        StudioRestart = CantPrintFromThisStateErrorId
    }
}
