/*
 * Exposes an alert's code, description and timestamp, with a settable popup flag.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IAlert
    {
        UInt32 Code { get; }
        String Description { get; }
        DateTime DateAndTime { get; }
        Boolean ErrorPopupable { get; set; }
    }
}
