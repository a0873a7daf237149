/*
 * Mutable record for an alert action: a 64-bit code, a description text, and the GUI type and name
 * used to present it.
 */
using System;

using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class AlertActionData : IAlertActionData
    {
        public Int64 Code { get; set; }
        public string AlertDescription { get; set; }
        public AlertActionGuiType AlertActionGuiType { get; set; }
        public string AlertActionGuiName { get; set; }
    }
}
