/*
 * Settable alert code and description paired with a GUI action kind and name.
 */
using System;
using Common.Services;

namespace Common.Services.Interfaces
{
    public interface IAlertActionData
    {
        Int64 Code { get; set; }
        String AlertDescription { get; set; }
        AlertActionGuiType AlertActionGuiType { get; set; }
        String AlertActionGuiName { get; set; }
    }
}
