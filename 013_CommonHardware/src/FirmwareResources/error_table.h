/* Descriptions of the firmware error codes of errors.h. */
#define CODE(name) name

static const error_entry_t error_table[] = {
    { CODE(ERROR_FATAL_CLIENT_PREEMPT), "Client preempted by another client" },
    { CODE(ERROR_EMERGENCY_STOP), "Emergency Stop Engaged" },
    { CODE(ERROR_INVALID_PRINTER_STATE), "Command not allowed in the current printer state" },
    { CODE(ERROR_WET_WASTE_NOT_IN_PLACE), "Wet waste not in place" },
    { CODE(ERROR_WET_WASTE_FULL), "Wet waste full" },
    { CODE(ERROR_WET_WASTE_PUMP_TIMEOUT), "Wet waste timeout waiting for pump" },
};
