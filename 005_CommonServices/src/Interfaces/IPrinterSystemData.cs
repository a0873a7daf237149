/*
 * A read-only contract that exposes the printer's IP address as a string.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Printer network data.</summary>
    public interface IPrinterSystemData
    {
        String PrinterIP { get; }
    }
}
