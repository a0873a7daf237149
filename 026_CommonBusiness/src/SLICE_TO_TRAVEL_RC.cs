/*
 * Slice-to-travel return codes: 0 success, 1 generic failure, 513 to 522 specific errors.
 */
namespace Common.Business
{
    public enum SLICE_TO_TRAVEL_RC
    {
        RC_OK = 0,
        SLICE_TO_TRAVEL_OP_SUCCESS = RC_OK,
        RC_FAIL = 1,
        /// <summary>
        /// START (512) and END (523) are bounds around the specific codes, not errors themselves.
        /// </summary>
        RC_SLICE_TO_TRAVEL_START = 512,
        RC_INIT_NOT_PERFORMED = 513,
        RC_INIT_JOB_NOT_PERFORMED = 514,
        RC_MEM_ALLOC_ERROR = 515,
        RC_BOUNDING_R_INVALID = 516,
        RC_TRAVEL_POSITIONS_INVALID = 517,
        RC_OPTIMAL_TRAVEL_NOZZLE_FAIL = 518,
        RC_DATA_OUT_OF_BOUNDS = 519,
        RC_INVALID_DATA = 520,
        RC_DATA_IN_DEAD_ZONE = 521,
        RC_INVALID_PARAMETERS = 522,
        RC_SLICE_TO_TRAVEL_END = 523
    }
}
