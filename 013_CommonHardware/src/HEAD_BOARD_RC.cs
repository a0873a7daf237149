/*
 * Return codes: 0 for success (with an alias), 1 for a general failure, and data-unit errors from
 * 0x101 to 0x10B lying between RC_DATA_UNIT_START (0x100) and RC_DATA_UNIT_END (0x10C).
 */
namespace Common.Hardware
{
    public enum HEAD_BOARD_RC
    {
        RC_OK = 0,
        HEAD_BOARD_SUCCESS = RC_OK,
        RC_FAIL = 1,
        RC_DATA_UNIT_START = 0x100,
        RC_INIT_IN_PROGRESS_ERROR = 0x101,
        RC_DMA_ALLOC_ERROR = 0x102,
        RC_OS_ERROR = 0x103,
        RC_DRIVER_INIT_ERROR = 0x104,
        RC_DEVICE_INIT_ERROR = 0x105,
        RC_DMA_RUNNING_ERROR = 0x106,
        RC_DMA_EMPTY_ERROR = 0x107,
        RC_INTERRUPT_TIMEOUT_ERROR = 0x108,
        RC_DMA_BUF_FULL_ERROR = 0x109,
        RC_DATA_SYNC_ERROR = 0x010A,
        RC_TPGN_VALIDATE_ERROR = 0x010B,
        RC_DATA_UNIT_END = 0x010C,
    }
}
