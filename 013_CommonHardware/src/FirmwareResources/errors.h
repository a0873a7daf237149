/* Firmware error codes: priority in bits 28-31 (0 fatal, 1-3 not restartable, 4-6 restartable,
   8 warning), subsystem in bits 20-26, error id below. */
#ifndef ERRORS_H
#define ERRORS_H

#define ERROR_NONE (0)
#define ERROR_FATAL_CLIENT_PREEMPT (0x00000011)
#define ERROR_EMERGENCY_STOP (0x00000013)
#define ERROR_INVALID_PRINTER_STATE (0x1000000D)
#define ERROR_WET_WASTE_NOT_IN_PLACE (0x50100001)
#define ERROR_WET_WASTE_FULL (0x50100002)
#define ERROR_WET_WASTE_PUMP_TIMEOUT (0x50100003)

#endif
