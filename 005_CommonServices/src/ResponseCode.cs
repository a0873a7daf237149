/*
 * Operation result codes: Success is 0 and every failure code is negative, so a test for less than
 * zero separates failures from success.
 */
namespace Common.Services
{
    public enum ResponseCode
    {
        Success = 0,
        NotValid = -1,
        Error = -2,
        InvalidInput = -3,
        ArgumentInvalid = -4,
        CommandCannotExecute = -5,
        DatabaseError = -6,
        DatabaseFailure = -7,
        Error_DatabaseError = -8,
        Error_FailedToSetParameter = -9,
        Exception = -10,
        Fail = -11,
        Failed = -12,
        Failure = -13,
        FileError = -14,
        GeneralFailure = -15,
        HaspInvalid = -16,
        HaspIsDisconnected = -17,
        InternalError = -18,
        /// <summary>
        /// OK, Ok, Succeeded, Successful and OperationComplete are all 0, so each compares equal to
        /// Success.
        /// </summary>
        OK = Success,
        ObjectDoesntExist = -20,
        Ok = Success,
        // What CommandManager.Cancel answers for a cancel that QuavaVioService reads as done.
        OperationComplete = Success,
        OperationFailed = -23,
        ParameterIsNull = -24,
        ParameterNotCorrect = -25,
        ParameterRepositoryFailure = -26,
        ParameterTypeIsIncorrect = -27,
        ParameterValueIncorrect = -28,
        Succeeded = Success,
        Successful = Success,
        Undefined = -31,
        UnknownError = -32,
        /// <summary>
        /// None is 0 as well, so an unset ResponseCode reads as success.
        /// </summary>
        None = Success
    }
}
